/*
 * Lists the timed rewards and lets the player claim the one that is due. show rebuilds one row per
 * entry in the static timeRewardConfigs from a template and marks rows before the current target
 * as done. It enables the claim button only when the row for rewardGameTime.nextSec has been
 * reached, and keeps that row's goods icon in a static field. The static sendTimeRewardBack
 * animates that icon; when the animation ends, it closes the panel, refreshes user info and asks
 * for new game-time data. The static isOpen flag lets TimeReward refresh the panel while it is
 * shown.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using Demo.Common.Model;


namespace Demo.Buyu.View
{
    public class TimeRewardPanel : MonoBehaviour
    {

        /// <summary>
        /// Filled from outside; show lists no rows while it is null.
        /// </summary>
        static public List<TimeRewardConfig> timeRewardConfigs;
        public GameObject ButtonClose;
        public GameObject timeRewardConfig;
        public GameObject VIPTips;

        public GameObject timer;

        public GameObject ButtonSendTimeReward;
        /// <summary>
        /// Set in Start; the static callbacks reach the panel through it.
        /// </summary>
        static private GameObject instance = null;
        static public bool isOpen;
        /// <summary>
        /// Goods icon of the claimable row from the last show; sendTimeRewardBack animates it.
        /// </summary>
        static private GameObject reward;
        // Use this for initialization
        void Start()
        {
            instance = this.gameObject;
            UIEventListener.Get(this.ButtonClose).onClick = this.OnClose;
            UIEventListener.Get(this.ButtonSendTimeReward).onClick = this.sendTimeReward;

            // Levels 1 to 3 and 4 to 6 share a tip each. A level outside 0 to 7, or a missing
            // Role, leaves the label empty.
            string thisviptips = string.Empty;
            if (UserInfo.Role != null)
            {
                switch (UserInfo.Role.viplv)
                {
                    case 0:
                        thisviptips = "贵族领取时有额外奖励"; break;
                    case 1:
                        thisviptips = "贵族1~贵族3领取奖励*2"; break;
                    case 2:
                        thisviptips = "贵族1~贵族3领取奖励*2"; break;
                    case 3:
                        thisviptips = "贵族1~贵族3领取奖励*2"; break;
                    case 4:
                        thisviptips = "贵族4~贵族6领取奖励*3"; break;
                    case 5:
                        thisviptips = "贵族4~贵族6领取奖励*3"; break;
                    case 6:
                        thisviptips = "贵族4~贵族6领取奖励*3"; break;
                    case 7:
                        thisviptips = "贵族7领取奖励*4"; break;
                    default: break;
                }
            }
            VIPTips.GetComponent<UILabel>().text = thisviptips;
        }


        public void show()
        {
            this.gameObject.SetActive(true);
            this.gameObject.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            // Rows from the previous show are removed by tag. FindGameObjectsWithTag searches the
            // whole scene and returns only active objects.
            GameObject[] deleteth = GameObject.FindGameObjectsWithTag("GameObjectClone");
            foreach (GameObject a in deleteth)
            {
                Destroy(a);
            }
            // The claim button starts disabled and is re-enabled only by a due row below.
            ButtonSendTimeReward.GetComponent<UISprite>().spriteName = "anniu-weijihuo";
            ButtonSendTimeReward.GetComponent<BoxCollider>().enabled = false;
            int time = 0;
            if (timeRewardConfigs != null)
            {
                foreach (TimeRewardConfig t in timeRewardConfigs)
                {
                    // Clones start far off screen; the UIGrid reposition at the end places them.
                    Vector3 vector3 = new Vector3(4000, 2000, 0);
                    GameObject tmp;
                    tmp = GameObject.Instantiate(timeRewardConfig);
                    tmp.transform.parent = timeRewardConfig.transform.parent;
                    tmp.transform.localPosition = vector3;
                    tmp.transform.localEulerAngles = Vector3.zero;
                    tmp.transform.localScale = Vector3.one;

                    tmp.transform.Find("Sprite/Label").GetComponent<UILabel>().text = "x " + t.rewardGold;
                    // Minutes are shown by integer division, so 90 seconds shows 1.
                    tmp.transform.Find("Sprite/Label1").GetComponent<UILabel>().text = (t.rewardSec / 60) + "";
                    tmp.transform.tag = "GameObjectClone";
                    tmp.transform.Find("Sprite/guangquan").gameObject.SetActive(false);
                    tmp.transform.Find("Sprite/duihao").gameObject.SetActive(false);
                    // A row whose time equals the next target becomes claimable only once
                    // gameTimeSec has reached it. Rows with smaller times count as already
                    // claimed.
                    if (t.rewardSec == TimeReward.rewardGameTime.nextSec)
                    {
                        if (TimeReward.rewardGameTime.gameTimeSec == TimeReward.rewardGameTime.nextSec)
                        {
                            tmp.transform.Find("Sprite/guangquan").gameObject.SetActive(true);
                            ButtonSendTimeReward.GetComponent<UISprite>().spriteName = "anniu-huang";
                            ButtonSendTimeReward.GetComponent<BoxCollider>().enabled = true;
                            reward = tmp.transform.Find("Sprite/goods").gameObject;
                        }
                    }
                    else if (t.rewardSec < TimeReward.rewardGameTime.nextSec)
                    {
                        tmp.transform.Find("Sprite/duihao").gameObject.SetActive(true);
                    }
                    tmp.SetActive(true);
                    time++;
                }
            }
            // The template is hidden after cloning, so it is neither shown nor laid out as a row.
            timeRewardConfig.SetActive(false);
            timeRewardConfig.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            isOpen = true;
        }

        public void OnClose(GameObject go)
        {
            this.gameObject.SetActive(false);
            isOpen = false;
        }

        public void sendTimeReward(GameObject go)
        {
            PackSender.Send_CMD_REWARD_TIMEREWARD_GET_REQ();
        }

        static public void sendTimeRewardBack(TimeRewardResult result)
        {
            if (result.isSuccessed)
            {
                // On success, the stored icon flies toward (900, -500), and yidongwanle runs when
                // it lands.
                RewardMove.Show(reward, new Vector3(900, -500, 0), 1, 0, yidongwanle, true, 1.3f, 0.5f, -999);

            }
            else
            {
                MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
            }
        }
        /// <summary>
        /// Reaches the panel through instance, so it relies on Start having run. The new game-time
        /// request is sent last, after the panel is closed.
        /// </summary>
        static private void yidongwanle()
        {
            SoundCommon.PlayCoin0(0);
            PackSender.GetUserInfo(true);

            instance.GetComponent<TimeRewardPanel>().OnClose(null);
            MessageToast.Show("领取成功", MessageToast.speed.normal, "[73BDEE]");
            PackSender.Send_CMD_REWARD_GAMETIME_GET_REQ();
        }


    }
}
