/*
 * Entry screen of the tower mode. On start it requests user info and the tower config, binds the
 * buttons and plays the main music. The start button enters level 1. Each boss button maps to
 * levels 15 to 20 and needs a matching ticket item, either to consume or to buy. The left and
 * right buttons page the scroll view by 960 units with a SpringPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Buyu.View;
using Demo.PaTa.Network;
using Demo.PaTa.Model;

namespace Demo.PaTa.View
{
	public class StartPanel : MonoBehaviour
	{
		public GameObject ButtonStart, ButtonClose, ButtonLeft, ButtonRight, ButtonRule;
        public GameObject scrollview;

        public GameObject[] ButtonBossEnter;

        /// <summary>
        /// Boss level to the item id of the ticket it consumes. Only levels 15 to 20 have entries.
        /// </summary>
        private Dictionary<int, int> needItemMap = new Dictionary<int, int>()
        {
            {15, 56},//荧光箭
            {16, 57},//激光弓箭
            {17, 58},//光电弓箭
            {18, 59},//烈焰飓风
            {19, 61},//电芒剑
            {20, 62},//神圣剑
        };

        void Start()
        {
            Singleton<RequestSender>.Instance.Send_GET_USER_INFO_REQUEST();
            Singleton<RequestSender>.Instance.Send_GET_PATA_CONFIG_ARRAY_REQUEST();

            UIEventListener.Get(ButtonStart).onClick = onStart;
			UIEventListener.Get(ButtonClose).onClick = onGetOut;
            UIEventListener.Get(ButtonLeft).onClick = onLeft;
            UIEventListener.Get(ButtonRight).onClick = onRight;
            UIEventListener.Get(ButtonRule).onClick = onRule;

            for(int i = 0; i < ButtonBossEnter.Length; i ++)
            {
                // Stores each button's array index on its GameObject so the shared onBossEnter
                // handler can tell them apart.
                GameObjectData.Get(ButtonBossEnter[i]).SetValue(i);
                UIEventListener.Get(ButtonBossEnter[i]).onClick = onBossEnter;
            }

            SoundPaTa.PlayMainBGM();
        }

        private    void    onBossEnter(GameObject go)
        {
            SoundPaTa.PlayBegin();
            // Level is 15 plus the button index, e.g. the third button (index 2) gives level 17,
            // which needs item 58. Indexes past 5 have no needItemMap entry and throw.
            int level = 15 + (int)GameObjectData.Get(go).GetValue();            

            // With no ticket owned, the dialog offers one purchase of that item's GoodsId.
            // Otherwise the player confirms spending one ticket, and the start request and current
            // level are set only on confirm.
            if (Demo.Common.Model.UserItems.GetCountById(needItemMap[level]) <= 0)
            {
                int useId = Demo.Common.Model.Items.getItemById(needItemMap[level]).GoodsId;
                Demo.Common.View.MessageBox.Show(string.Empty, string.Format("您当前拥有的挑战券不足，是否前往购买？"),
                    MessageBoxType.B1, "放弃", null, null, "购买", a =>
                    {
                        Common.View.Window_Mall.OnBuy(useId, 1);
                    });
            }
            else
            {
                Demo.Common.View.MessageBox.Show(string.Empty, string.Format("确定要消耗一个[FFEE00FF]{0}[-]进行挑战吗？",
                    Common.Model.Items.getItemNameById(needItemMap[level])), MessageBoxType.B1, "放弃", null, null, "挑战", a =>
                {
                    Singleton<RequestSender>.Instance.Send_START_PATA_REQUEST(level);
                    Singleton<PaTaGameModel>.Instance.SetCurrLevel(level);
                });
            }
        }

		private void onStart(GameObject go)
		{
            int level = 1;
            Singleton<RequestSender>.Instance.Send_START_PATA_REQUEST(level);
            Singleton<PaTaGameModel>.Instance.SetCurrLevel(level);
		}

		private    void    onGetOut(GameObject go)
		{
			Demo.Common.View.MessageBox.Show(string.Empty, "确定要退出挑战吗?", MessageBoxType.B1, "取消", null, null, "退出", (ins) =>
				{
					Singleton<RequestSender>.Instance.Send_LEAVE_GAME_TABLE_REQUEST();
				});
		}

        private void onLeft(GameObject go)
        { 
            float delta = 960;
            float currX = scrollview.transform.localPosition.x;
            // Each click moves the target by one 960-unit page. Clicks are ignored once x is
            // within 50 of 1920, or while the SpringPanel is still moving. Starting from 0, left
            // targets go 960, then 1920, then stop.
            if (currX >= delta * 2 - 50)
                return;
            if(scrollview.GetComponent<SpringPanel>().enabled)
                return;
            float tij = currX + delta;
            scrollview.GetComponent<SpringPanel>().target =
                new Vector3(tij, 0, 0);
            scrollview.GetComponent<SpringPanel>().enabled = true;
        }
        private void onRight(GameObject go)
        {
            // Mirror of onLeft: targets go -960, then -1920, and the button stops once x is at or
            // below -1870.
            float delta = -960;
            float currX = scrollview.transform.localPosition.x;
            if (currX <= delta * 2 + 50)
                return;
            if (scrollview.GetComponent<SpringPanel>().enabled)
                return;
            float tij = currX + delta;
            scrollview.GetComponent<SpringPanel>().target =
                new Vector3(tij, 0, 0);
            scrollview.GetComponent<SpringPanel>().enabled = true;
        }

        private    void onRule(GameObject go)
        {
            Director.Instance.panelRule.SetActive(true);
        }

    }


}
