/*
 * Lets the player jump to a boss level from the side buttons while a round runs. Each button
 * stores its index, and a click maps it to level 15 plus that index. The click checks the level's
 * required item and offers a purchase when none is owned; otherwise it asks for confirmation, then
 * sends the start request and stores the level.
 */
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.PaTa
{
    public class LeftPanel : MonoBehaviour
    {
        public GameObject[] ButtonBossEnter;
		
		// Use this for initialization
		void Start()
        {
            for (int i = 0; i < this.ButtonBossEnter.Length; i++)
            {
				GameObjectData.Get(ButtonBossEnter[i]).SetValue(i);
                UIEventListener.Get(ButtonBossEnter[i]).onClick = this.onBossEnter;
            }
        }

        void onBossEnter(GameObject go)
        {
            if (Director.Instance.isBuYuing)
            {
				// e.g. button index 2 gives level 17; the same level keys StartPanel.needItemMap
				// for the required item.
				var _level = 15 + (int)GameObjectData.Get(go).GetValue();

                if (Singleton<Bag.UserItemsModel>.Instance.GetCountById(StartPanel.needItemMap[_level]) <= 0)
                {
                    int _goodsId = Singleton<Common.CfgModel>.Instance.GetCfgItem(StartPanel.needItemMap[_level]).GoodsId;
					PaTaMessageBox.Show(string.Empty, "您当前拥有的挑战券不足，是否前往购买？", "取消", null, "购买",(aaa)=> {
                        Singleton<ShoppingMall.ShoppingMallController>.Instance.ToDoBuy(_goodsId, 1);
					});
					return;
                }

				// Already at a boss level, the dialog asks to abandon it; below that, it asks to
				// spend one item.
				if (Singleton<PaTaGameModel>.Instance.GetCurrLevel() >= 15)
                {
                    PaTaMessageBox.Show(string.Empty, YLanguage.Format("您当前正在挑战首领，要放弃当前挑战前往{0}层吗？", _level), "放弃", null, "挑战", (aaa) => {
                        // The round may have ended while the dialog was open, and then nothing is
                        // sent.
                        if (Director.Instance.isBuYuing==false)
                        {
                            return;
                        }
                        Singleton<PaTaNet>.Instance.Send_StartPataReqId(_level);
                        Singleton<PaTaGameModel>.Instance.SetCurrLevel(_level);
                    });
                }
                else
				{
				    PaTaMessageBox.Show(string.Empty, YLanguage.Format("确定要消耗一个[FFEE00FF]{0}[-]进行挑战吗？", Singleton<Common.CfgModel>.Instance.GetCfgItem(StartPanel.needItemMap[_level]).ItemName), "放弃", null, "挑战", (aaa) => {
                            if (Director.Instance.isBuYuing == false)
                            {
                                return;
                            }
                            Singleton<PaTaNet>.Instance.Send_StartPataReqId(_level);
                            Singleton<PaTaGameModel>.Instance.SetCurrLevel(_level);

                        });
                    }
            }
        }
    }

}
