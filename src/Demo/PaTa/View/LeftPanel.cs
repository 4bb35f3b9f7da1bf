/*
 * Lets the player jump to a boss level from 15 to 20 with a button. It checks that the matching
 * ticket item is owned, then asks for confirmation before sending the start request and setting
 * the current level.
 */
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;
using Demo.PaTa.Model;
using Demo.PaTa.Network;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.PaTa.View
{
    public class LeftPanel : MonoBehaviour
    {
        public LeftPanel()
        {
            // Maps each boss level to the item id it consumes. Start ties button index i to level
            // 15 + i, so only six buttons have entries; a seventh button would make the lookup in
            // onBossEnter throw KeyNotFoundException.
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            dictionary.Add(15, 56);
            dictionary.Add(16, 57);
            dictionary.Add(17, 58);
            dictionary.Add(18, 59);
            dictionary.Add(19, 61);
            dictionary.Add(20, 62);
            this.needItemMap = dictionary;
        }

        private void Start()
        {
            for (int i = 0; i < this.ButtonBossEnter.Length; i++)
            {
                // Stores the button's index on its object so onBossEnter can read it back from the
                // clicked GameObject.
                GameObjectData.Get(this.ButtonBossEnter[i]).SetValue(i);
                UIEventListener.Get(this.ButtonBossEnter[i]).onClick = new UIEventListener.VoidDelegate(this.onBossEnter);
            }
        }

        private void onBossEnter(GameObject go)
        {
            // Clicks do nothing unless Director reports isBuYuing.
            if (Director.Instance.isBuYuing)
            {
                // Example: the third button carries index 2, giving level 17, which needs item 58.
                int level = 15 + (int)GameObjectData.Get(go).GetValue();
                // With no ticket, the player is offered a purchase of that item's GoodsId, and the
                // level does not change.
                if (UserItems.GetCountById(this.needItemMap[level]) <= 0)
                {
                    int goodsId = Items.getItemById(this.needItemMap[level]).GoodsId;
                    MessageBox.Show(string.Empty, "您当前拥有的挑战券不足，是否前往购买？", MessageBox.SHOW_MODE.CLOSE_BTN_SHOW, "放弃", null, null, "购买", delegate (GameObject aaa)
                    {
                        Window_Mall.OnBuy(goodsId, 1);
                    }, null, string.Empty, 0, 1);
                }
                else if (Singleton<PaTaGameModel>.Instance.GetCurrLevel() >= 15)
                {
                    // When the player is already on a boss level, confirming abandons it for the
                    // chosen one; no further ticket check happens on this branch.
                    MessageBox.Show(string.Empty, string.Format("您当前正在挑战首领，要放弃当前挑战前往{0}层吗？", level), MessageBox.SHOW_MODE.CLOSE_BTN_SHOW, "放弃",
                        null, null, "挑战", delegate (GameObject aaa)
                        {
                            // The condition is checked again because the dialog can be confirmed
                            // after the game state has changed.
                            if (Director.Instance.isBuYuing)
                            {
                                // The request is sent first, then the level is set locally without
                                // waiting for a reply.
                                Singleton<RequestSender>.Instance.Send_START_PATA_REQUEST(level);
                                Singleton<PaTaGameModel>.Instance.SetCurrLevel(level);
                            }
                        }, null, string.Empty, 0, 1);
                }
                else
                {
                    MessageBox.Show(string.Empty, string.Format("确定要消耗一个[FFEE00FF]{0}[-]进行挑战吗？", Items.getItemNameById(this.needItemMap[level])), MessageBox.SHOW_MODE.CLOSE_BTN_SHOW, "放弃", null, null, "挑战", delegate (GameObject aaa)
                    {
                        if (Director.Instance.isBuYuing)
                        {
                            Singleton<RequestSender>.Instance.Send_START_PATA_REQUEST(level);
                            Singleton<PaTaGameModel>.Instance.SetCurrLevel(level);
                        }
                    }, null, string.Empty, 0, 1);
                }
            }
        }

        public GameObject[] ButtonBossEnter;

        private Dictionary<int, int> needItemMap;
    }
}
