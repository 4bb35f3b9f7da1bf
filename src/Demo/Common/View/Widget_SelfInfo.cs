/*
 * Keeps the player's header panel in step with UserInfo.Role: nickname, avatar sprite, VIP badge,
 * level number with an experience bar, and, for two channel IDs, a blue or yellow diamond badge.
 * Update rewrites all of these every frame while Role is set. The only change detection is in the
 * badge show and hide helpers. Clicking the VIP badge opens the VIP description window, and
 * clicking the panel itself opens the user info window.
 */
using System;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    public class Widget_SelfInfo : UnityEngine.MonoBehaviour
    {
        public UnityEngine.GameObject labelName;
        public UnityEngine.GameObject avatar;
        public UnityEngine.GameObject UserLevel;
        public UnityEngine.GameObject Vip;
        
        public UnityEngine.GameObject lanzuan;
        public UnityEngine.GameObject huangzhuan;
        public int vipLv;
        private bool isshowlanzuan;
        private bool isshowhuangzuan;
        public UnityEngine.GameObject RedPoint;

        void Start()
        {
            UIEventListener.Get(Vip).onClick = showVipDescription;
            UIEventListener.Get(this.gameObject).onClick = showUserInfo;
        }

        void Update()
        {
            if (UserInfo.Role == null) return;

            if (labelName != null)
            {
                labelName.GetComponent<UILabel>().text = UserInfo.Role.NickName;
            }

            if (Vip != null)
            {
                setVipLv(UserInfo.Role.viplv);
            }

            if (avatar != null)
            {
                avatar.GetComponent<UISprite>().spriteName = UserInfo.Role.Avatar + "";
            }

            if (UserLevel != null)
            {

                // Both lookups pass the same exp; the shown level comes from config, and the bar's
                // next-level threshold comes from lastexp.lvl + 1.
                ExpLevelConfig lastexp = UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp);
                UILabel level = UserLevel.GetComponent<UILabel>();
                ExpLevelConfig config = UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp);
                level.text = config.lvl + "";

                float percent = 0;

                // The fill ratio is total exp over the next level's exp threshold: exp 500 with
                // the next level at 1000 gives 0.5, a bar 157 px wide out of 314. At the top
                // level, with no next entry, the bar is full.
                if (UserInfo.GetExpLevelConfig().ContainsKey(lastexp.lvl + 1))
                {
                    percent = UserInfo.Role.exp * 1f / UserInfo.GetExpLevelConfig()[lastexp.lvl + 1].exp;
                }
                else
                {
                    percent = 1f;
                }

                // The bar is found by path from UserLevel's parent, so the prefab must keep
                // jingyantiao/Sprite beside the level label.
                UserLevel.transform.parent.Find("jingyantiao/Sprite").GetComponent<UISprite>().width = System.Convert.ToInt32(percent * 314);
            }
            // The blue badge applies only when getCpsID returns 22. Its sprite is "zuan-" plus the
            // level, so level 3 gives "zuan-3", and the child sprite marks yearly membership.
            if (SdkConnect.SdkOthers.getCpsID() == 22)
            {
                if (lanzuan != null)
                {
                    if (QQlanzuan.data.blue_level > 0)
                    {
                        lanzuan.GetComponent<UISprite>().spriteName = "zuan-" + QQlanzuan.data.blue_level;

                        if (QQlanzuan.data.is_year_blue == 1)
                        {
                            lanzuan.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "nianzuan";
                        }
                        else
                        {
                            lanzuan.transform.Find("Sprite").GetComponent<UISprite>().spriteName = string.Empty;
                        }
                        showlanzuan();
                    }
                    else
                    {
                        hidelanzuan();
                    }
                }
            }

            if (SdkConnect.SdkOthers.getCpsID() == 24)
            {
                if (huangzhuan != null)
                {
                    if (QQhuangzuan.data.yellow_level > 0)
                    {
                        // The yellow sprite repeats the level, so level 2 gives "zuan-2-2".
                        huangzhuan.GetComponent<UISprite>().spriteName = "zuan-" + QQhuangzuan.data.yellow_level + "-" + QQhuangzuan.data.yellow_level;
                        if (QQhuangzuan.data.is_year_yellow == 1)
                        {
                            huangzhuan.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "nianzuanhuang";
                        }
                        else
                        {
                            huangzhuan.transform.Find("Sprite").GetComponent<UISprite>().spriteName = string.Empty;
                        }
                        showhuangzuan();
                    }
                    else
                    {
                        hidehuangzuan();
                    }
                }
            }

        }

        /// <summary>
        /// The flag makes SetActive run only on a change. Because it starts false, hiding does
        /// nothing until the badge has been shown once, so the badge keeps its scene state until
        /// then.
        /// </summary>
        private void showlanzuan()
        {
            if (!isshowlanzuan)
            {
                lanzuan.SetActive(true);
                isshowlanzuan = true;
            }
        }

        private void hidelanzuan()
        {
            if (isshowlanzuan)
            {
                lanzuan.SetActive(false);
                isshowlanzuan = false;
            }
        }

        private void showhuangzuan()
        {
            if (!isshowhuangzuan)
            {
                huangzhuan.SetActive(true);
                isshowhuangzuan = true;
            }
        }

        private void hidehuangzuan()
        {
            if (isshowhuangzuan)
            {
                huangzhuan.SetActive(false);
                isshowhuangzuan = false;
            }
        }

        private void showVipDescription(UnityEngine.GameObject go)
        {
            Window_VipDescription.show();
        }

        private void showUserInfo(UnityEngine.GameObject go)
        {
            Window_UserInfo.show();
        }

        /// <summary>
        /// Called every frame from Update while Vip is set; the sprite name is "vip" plus the
        /// level, such as "vip5".
        /// </summary>
        public void setVipLv(int Lv)
        {
            vipLv = Lv;
            Vip.GetComponent<UISprite>().spriteName = "vip" + vipLv;
        }
    }
}
