/*
 * Runs the tower challenge lobby. Start requests user info and tower config, binds the buttons and
 * plays the lobby music. The normal start always enters level 1. Each boss button stands for
 * levels 15 to 20, which need a ticket item from needItemMap. PaTaMessageBox either offers to buy
 * the ticket or confirms the challenge before the start request is sent. The left and right
 * buttons page the scroll view by 960 units through its SpringPanel, and the close button asks
 * before leaving the table.
 */
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using SOLMEREN.ShoppingMall;
using SOLMEREN.UserInfo;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.PaTa
{
    public class StartPanel : MonoBehaviour
    {
        public GameObject ButtonStart;
        public GameObject ButtonClose;
        public GameObject ButtonLeft;
        public GameObject ButtonRight;
        public GameObject ButtonRule;
        public GameObject scrollview;
        public GameObject[] ButtonBossEnter;
        /// <summary>
        /// Maps each boss level to the item id that must be owned to enter. Keys 15 to 20 match
        /// boss buttons 0 to 5, so a seventh button would throw in onBossEnter.
        /// </summary>
        public static Dictionary<int, int> needItemMap = new Dictionary<int, int>{
            { 15,43},
            {16,44},
            {17,45},
            {18,46},
            {19,47},
            {20,48}
        };
        // Use this for initialization
        void Start()
        {
            Singleton<UserInfoNet>.Instance.Send();
            Singleton<PaTaNet>.Instance.Send_GetPataConfigArrayReqId();
            UIEventListener.Get(ButtonStart).onClick = onStart;
            UIEventListener.Get(ButtonClose).onClick = onGetOut;
            UIEventListener.Get(ButtonLeft).onClick = onLeft;
            UIEventListener.Get(ButtonRight).onClick = onRight;
            UIEventListener.Get(ButtonRule).onClick = onRule;


            for(int i = 0; i < this.ButtonBossEnter.Length; i++)
            {
                // Stores the button index on the object, so onBossEnter can work out which level
                // was clicked.
                GameObjectData.Get(ButtonBossEnter[i]).SetValue(i);
                UIEventListener.Get(ButtonBossEnter[i]).onClick = onBossEnter;
            }
            SoundPaTa.PlayMainBGM();
        }

        void onBossEnter(GameObject go)
        {
            SoundPaTa.PlayBegin();
            // For example, the third button (index 2) gives level 17, which needs item 45.
            int level = 15 + (int)GameObjectData.Get(go).GetValue();
            if (Singleton<UserItemsModel>.Instance.GetCountById(needItemMap[level])<=0)
            {
                // With no ticket owned, the confirm button buys one of that item's GoodsId.
                int goodsId = Singleton<CfgModel>.Instance.GetCfgItem(needItemMap[level]).GoodsId;
                PaTaMessageBox.Show(string.Empty, "您当前拥有的挑战券不足，是否前往购买？", "放弃", null, "购买",
                     (GameObject aaa) =>
                     {
                         Singleton<ShoppingMallController>.Instance.ToDoBuy(goodsId, 1);
                     }
                    );
            }
            else
            {
                PaTaMessageBox.Show(string.Empty, YLanguage.Format("确定要消耗一个[FFEE00FF]{0}[-]进行挑战吗？", Singleton<CfgModel>.Instance.GetCfgItem(needItemMap[level]).ItemName),"放弃", null, "挑战",
                    (GameObject aaa) =>
                    {
                        // The start request is sent and the level is recorded locally, in the same
                        // order as in onStart.
                        Singleton<PaTaNet>.Instance.Send_StartPataReqId(level);
                        Singleton<PaTaGameModel>.Instance.SetCurrLevel(level);
                    }
                    );
            }
        }

        void onStart(GameObject go)
        {
            int level = 1;
            Singleton<PaTaNet>.Instance.Send_StartPataReqId(level);
            Singleton<PaTaGameModel>.Instance.SetCurrLevel(level);
        }

        void onGetOut(GameObject go)
        {
            // On confirm, this leaves the table, tells the hall to open the small-game panel, and
            // empties the fish pool.
            PaTaMessageBox.Show(string.Empty, "确定要退出挑战吗？", "取消", null, "退出", 
                (GameObject aaa) =>
                {
                    //退出场景
                    Singleton<GamePuTongNet>.Instance.SendLeaveTable();
                    //传一个参数，决定显示的界面
                    HallController.needShowPanel = ShowPanel.SmallGame;
                    Singleton<FishManager>.Instance.fishPool.Clear();
                }
                );
        }


        void onLeft(GameObject go)
        {
            float width = 960;
            float x = this.scrollview.transform.localPosition.x;
            // Clicks are refused once x ≥ 1870, or while the spring is still moving. From x = 0,
            // two clicks reach 960 and then 1920, and a third is ignored.
            if (x >= 2 * width - 50)
            {
                return;
            }
            if (this.scrollview.GetComponent<SpringPanel>().enabled)
            {
                return;
            }
            float target = x + width;
            this.scrollview.GetComponent<SpringPanel>().target = new Vector3(target, 0, 0);
            this.scrollview.GetComponent<SpringPanel>().enabled = true;
        }
        void onRight(GameObject go)
        {
            float width = -960;
            float x = this.scrollview.transform.localPosition.x;
            if (x <= 2 * width + 50)
            {
                return;
            }
            // Same limit on the other side: the move stops once x reaches −1870 (2 × −960 + 50).
            if (this.scrollview.GetComponent<SpringPanel>().enabled)
            {
                return;
            }
            // Each page moves by -960. For example, 0 becomes -960, then -1920, after which x ≤
            // -1870 blocks further moves.
            float target = x + width;
            this.scrollview.GetComponent<SpringPanel>().target = new Vector3(target, 0, 0);
            this.scrollview.GetComponent<SpringPanel>().enabled = true;
        }

        void onRule(GameObject go)
        {
            // RulePanel hides this panel again from its own button.
            Director.Instance.panelRule.SetActive(true);
        }
    }
}
