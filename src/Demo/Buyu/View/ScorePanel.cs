/*
 * Shows one floating score panel per owner id, keeps it in a static dictionary and reuses it.
 * GetOne ignores calls that have no score and no item. On first use it creates the panel and sets
 * its fields directly, so Start applies them through SetScore; on later calls it calls SetScore on
 * the existing panel. It then positions the panel, tweens its scale from 2 down to 1, schedules
 * the effect and plays a sound. SetScore fills in the labels and the turntable style and restarts
 * killself, which parks the panel off-screen. ClearAll and ClearOne destroy panels and remove
 * their entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.Lib;
namespace Demo.Buyu.View
{
    public class ScorePanel : MonoBehaviour
    {
        private long score = 1000;
        private uint ownerId;
        private float currentScale = 0.1f,
                      maxScale = 1.5f;
        private bool movingBig = true
        ;
        /// <summary>
        /// The dictionary is static and keyed by owner id, so its entries outlive any one panel
        /// until ClearOne or ClearAll removes them.
        /// </summary>
        private static Dictionary<uint, GameObject> panels = new Dictionary<uint, GameObject>();
        public UISprite bgSprite;
        public UILabel labelNum;
        public UISprite spriteItemIcon;
        public UILabel labelFishName;
        public GameObject Fx;
        public GameObject daZhuanPan;
        public GameObject xiaoZhuanPan;
        public GameObject specialZhuanPan;
        private string fishName;
        private bool isSelf = false;
        private int itemId;
        public int lv = 0;
        void Start()
        {
            SetScore(score, fishName, lv, itemId);


        }

        void Update()
        {
        }
        bool onGoing = false;
        public void SetScore(long score, string fishName, int level = 0, int itemId = 0)
        {
            //如果还在进行中并且物品id不为0,则返回原方法体
            if (onGoing && this.itemId != 0)
            {
                // While a panel showing an item is on screen, new values are ignored. The guard
                // checks the previous call's itemId, because the new one is only stored below.
                return;
            }

            this.itemId = itemId;
            //初始化分数
            this.score = score;
            onGoing = true;
            // The number and the icon each hide on their own zero value, so a panel can show only
            // a number or only an icon.
            if (score == 0)
            {
                labelNum.gameObject.SetActive(false);
            }
            else {
                labelNum.gameObject.SetActive(true);
                labelNum.text = score + "";
            }
            if (itemId == 0)
            {
                spriteItemIcon.gameObject.SetActive(false);
            }
            else {
                spriteItemIcon.gameObject.SetActive(true);
                spriteItemIcon.spriteName = itemId + "";
            }
            //将传递过来的字段传进显示部分字段
            labelFishName.text = fishName;
            daZhuanPan.SetActive(false);
            xiaoZhuanPan.SetActive(false);
            specialZhuanPan.SetActive(false);
            // The special skin takes priority over level. A level other than 0 or 1 leaves every
            // turntable hidden and keeps the previous font and icon sizes.
            if (HaveZhuanPanByID())
            {
                specialZhuanPan.SetActive(true);
                specialZhuanPan.GetComponent<UISprite>().spriteName = "zpct_" + Pao.GetUserPao(ownerId).GetSkinId();
                specialZhuanPan.transform.Find("ZP").GetComponent<UISprite>().spriteName = "zp_" + Pao.GetUserPao(ownerId).GetSkinId();
                labelNum.fontSize = 28;
                spriteItemIcon.width = 200;
                spriteItemIcon.height = 200;
            }
            else if (level == 0)
            {
                xiaoZhuanPan.SetActive(true);
                labelNum.fontSize = 22;
                spriteItemIcon.width = 160;
                spriteItemIcon.height = 160;
            }
            else if (level == 1)
            {
                daZhuanPan.SetActive(true);
                labelNum.fontSize = 28;
                spriteItemIcon.width = 200;
                spriteItemIcon.height = 200;
            }
            // Each call restarts the timer, so the panel is parked 4.3 seconds after the latest call.
            StopAllCoroutines();
            movingBig = true;
            StartCoroutine(killself());
        }
        public bool HaveZhuanPanByID() {
            bool ret = false;
            // If the owner has no pao, the result stays false; only skin ids 90 and 91 return
            // true.
            if (Pao.GetUserPao(ownerId))
            {
                if (Pao.GetUserPao(ownerId).GetSkinId() == 90 || Pao.GetUserPao(ownerId).GetSkinId() == 91)
                {
                    ret = true;//暂时没有皮肤，如果皮肤不等于90，91就隐藏皮肤相关显示内容
                }
            }
           
            return ret;
        }
        /// <summary>
        /// Four seconds after starting, movingBig turns false. After 0.3 seconds more, the panel is
        /// moved to x 10000 rather than destroyed, so GetOne can reuse it.
        /// </summary>
        IEnumerator killself()
        {
            yield return new WaitForSeconds(4f);
            movingBig = false;
            yield return new WaitForSeconds(.3f);
            this.transform.localPosition = new Vector3(10000, 0, 0);
            onGoing = false;
            movingBig = true;
        }
        public static void GetOne(uint ownerId, Vector3 pos, long score, string fishName, int level, int itemId = 0)
        {
            if (itemId == 0 && score == 0)
            {
                return;
            }
            ScorePanel ret = null;
            if (panels.ContainsKey(ownerId))
            {
                ret = panels[ownerId].GetComponent<ScorePanel>();
                // Even when SetScore ignores the call, the position, scale tween and effect below
                // still run.
                ret.SetScore(score, fishName, level, itemId);
            }
            else
            {
                GameObject prefab = ResManager.getOne().Load(ResKey.Buyu_Common_ScorePanel, string.Empty) as GameObject;
                GameObject scorePanel = GameObject.Instantiate(prefab) as GameObject;
                scorePanel.transform.parent = GOManager.getOne().Get("3DGameObject/Water").transform;
                scorePanel.transform.localEulerAngles = Vector3.zero;
                ret = scorePanel.GetComponent<ScorePanel>();
                ret.score = score;
                ret.lv = level;
                ret.fishName = fishName;
                ret.itemId = itemId;
                ret.ownerId = ownerId;
                //将点击鱼的索引添加到单件里
                panels[ownerId] = scorePanel;
            }

            //进行偏移量赋值和缩放比例赋值
            panels[ownerId].transform.localPosition = pos;
            panels[ownerId].transform.localScale = Vector3.one * 2;
            //执行预制体方法 进入后2倍显示 显示完后一倍显示 0.8秒一次 无延时 单次播放
            TweenUtil.TweenScale(panels[ownerId], Vector3.one * 2, Vector3.one, 0.8f,0,UITweener.Style.Once, UITweener.Method.BounceIn);
            panels[ownerId].GetComponent<ScorePanel>().isSelf = true;
            // The panel is captured here so the delayed tasks act on this panel, not on whatever
            // the dictionary holds later.
            GameObject target = panels[ownerId];
            //0.2秒后运行
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                // The effect shows from 0.2 s to 1 s after the call; nothing happens if
                // ClearOne or ClearAll has destroyed this panel by then.
                if (target != null)
                {
                    target.GetComponent<ScorePanel>().Fx.SetActive(true);
                }
            }), .2f);
            //1秒后关闭
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                if (target != null)
                {
                    target.GetComponent<ScorePanel>().Fx.SetActive(false);
                }
            }), 1f);
            // The owner's own panels play the sound at any level; other players' panels play it
            // only at level 1.
            if (ownerId == UserInfo.Role.Id)
            {
                SoundCommon.PlayBingo(level);
            }
            else if (level == 1)
            {
                SoundCommon.PlayBingo(level);
            }
        }

        public static void ClearAll()
        {
            // Destroys every panel and empties the dictionary, so the next GetOne creates fresh
            // panels.
            foreach (GameObject panel in panels.Values)
            {
                GameObject.Destroy(panel);
            }
            panels.Clear();
        }

        public static void ClearOne(uint uid)
        {
            if (panels.ContainsKey(uid))
            {
                GameObject.Destroy(panels[uid]);
                panels.Remove(uid);
            }
        }
    }
}
