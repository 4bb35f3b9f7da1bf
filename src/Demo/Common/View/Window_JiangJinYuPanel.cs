/*
 * Shows the tiered panel for JiangJinYu. Tiers are entries of
 * JiangJinYuConfig.JiangJinYuConfigList, treated as ascending in needGold, and the user's
 * CaijinFishGold picks the current tier through GetCurrentChouJiangLevel. Start wires the buttons,
 * and SetInfo fills the tabs, the pool amount, and the progress and award widgets for that tier; a
 * tab click redraws the same widgets for another tier. The draw button either draws at once or,
 * below the top tier, first asks for confirmation, and drawing closes the panel. Static members
 * hold state shared with the egg window: the picked slot, and the callback that the egg window
 * runs on close.
 */
using Demo.Common.Model;
using Demo.Buyu.Model;
using Demo.Buyu.Network;
using Demo.Buyu.View;
using Demo.GameBuyu;
using Demo.Lib;
using Demo.Common.Network;
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine;
namespace Demo.Common.View
{
    public class Window_JiangJinYuPanel : MonoBehaviour
    {
        public static GameObject instance = null;
        public GameObject ButtonClose;
        public GameObject ButtonChoujiang;
        public GameObject ButtonChoujiangFinger;
        public UILabel labelJiangChi;
        public UILabel labelChouJiangType;
        public GameObject stateJinbi;
        public GameObject stateGaobeiTishi;
        public GameObject stateYu;
        public GameObject widgetJinduJinbi;
        public GameObject widgetJinduYu;
        public GameObject awardPrototype;
        public GameObject[] tabButtons;
        public GameObject[] awardItems;
        public GameObject buttonYuJian;
        public GameObject donghua;
        /// <summary>
        /// Set from the config entry of the clicked tab.
        /// </summary>
        public static int caiJinType = 0;
        /// <summary>
        /// Egg slot picked in the egg window, stored by SetUserSelected and used as the insert
        /// position for the won prize.
        /// </summary>
        public static int UserSelectedItemIndex = 0;
        /// <summary>
        /// Set by show(func); the egg window's OnClose invokes it once and then clears it.
        /// </summary>
        public static UIEventListener.VoidDelegate callbackFunc;
        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(buttonYuJian).onClick = OpenYuJian;
            UIEventListener.Get(ButtonClose).onClick = OnClose;
            UIEventListener.Get(ButtonChoujiang).onClick = OnChouJiang;
            SetInfo();
        }

        //预见功能
        private void OpenYuJian(GameObject go)
        {
            MessageToast.Show("暂未开放");
        }

        private void SetInfo()
        {

            for (int i = 0; i < tabButtons.Length; i++)
            {
                // Tab i takes its label from config entry i, so the config list must be at least
                // as long as tabButtons. The stored index lets tabShow find the tier.
                tabButtons[i].transform.Find("Label").GetComponent<UILabel>().text = JiangJinYuConfig.JiangJinYuConfigList[i].caijinName;
                GameObjectData.Get(tabButtons[i]).SetValue(i);
                UIEventListener.Get(tabButtons[i]).onClick = tabShow;
            }
            this.labelJiangChi.text = JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold.ToString();
            // GetCurrentChouJiangLevel returns -1 when even the first tier is not reached;
            // Math.Max turns that into tier 0 for display.
            int currLevel = Math.Max(GetCurrentChouJiangLevel(), 0);
            ShowTabIndex(currLevel);
            SetYuInfo(currLevel);
            SetAwardInfo(currLevel);
        }
        //标签页切换
        private void tabShow(GameObject button)
        {
            int index = (int)GameObjectData.Get(button).GetValue();
            caiJinType = (JiangJinYuConfig.JiangJinYuConfigList[index]).caijinType;
            ShowTabIndex(index);
            SetYuInfo(index);
            SetAwardInfo(index);
        }

        private void ShowTabIndex(int index)
        {
            for (int i = 0; i < tabButtons.Length; i++)
            {
                if (i == index)
                {
                    tabButtons[i].transform.Find("current").gameObject.SetActive(true);
                }
                else
                {
                    tabButtons[i].transform.Find("current").gameObject.SetActive(false);
                }
            }

        }

        /// <summary>
        /// The draw button shows only when gold reaches this tier's needGold. One state widget is
        /// then chosen in order: fish progress if the fish count is short; otherwise a higher-tier
        /// hint if a later tab (index below 5) is already affordable; otherwise a gold bar toward
        /// this tier if it is not reached; otherwise a gold bar toward the next tier. Example:
        /// tiers need 100 and 500, gold is 300, index 0 and fish are done. 300 &lt; 500 gives no
        /// hint and 300 &gt;= 100, so the last branch shows 300/500 with tier 1's name.
        /// </summary>
        private void SetYuInfo(int index)
        {
            stateGaobeiTishi.SetActive(false);
            stateJinbi.SetActive(false);
            stateYu.SetActive(false);
            if (JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold < JiangJinYuConfig.JiangJinYuConfigList[index].needGold)
            {
                ButtonChoujiang.SetActive(false);
            }
            else
            {
                ButtonChoujiang.SetActive(true);
            }
            if (JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum < JiangJinYuConfig.JiangJinYuUserInfo.needCaijinFishNum)
            {
                stateYu.SetActive(true);
                this.widgetJinduYu.GetComponent<Widget_JinDuTiao>().total = JiangJinYuConfig.JiangJinYuUserInfo.needCaijinFishNum;
                this.widgetJinduYu.GetComponent<Widget_JinDuTiao>().curr = JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum;
            }
            else if (index < 5 && JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold >= JiangJinYuConfig.JiangJinYuConfigList[index + 1].needGold)
            {
                stateGaobeiTishi.SetActive(true);
            }
            else if (JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold < JiangJinYuConfig.JiangJinYuConfigList[index].needGold)
            {
                stateJinbi.SetActive(true);
                this.widgetJinduJinbi.GetComponent<Widget_JinDuTiao>().total = JiangJinYuConfig.JiangJinYuConfigList[index].needGold;
                this.widgetJinduJinbi.GetComponent<Widget_JinDuTiao>().curr = JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold;
                this.labelChouJiangType.text = JiangJinYuConfig.JiangJinYuConfigList[index].caijinName;
            }
            else
            {
                // On the last tab the index stays 5, so the bar shows this tier's own target,
                // which is already met.
                if (index < 5)
                {
                    index++;
                }
                stateJinbi.SetActive(true);
                this.widgetJinduJinbi.GetComponent<Widget_JinDuTiao>().total = JiangJinYuConfig.JiangJinYuConfigList[index].needGold;
                this.widgetJinduJinbi.GetComponent<Widget_JinDuTiao>().curr = JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold;
                this.labelChouJiangType.text = JiangJinYuConfig.JiangJinYuConfigList[index].caijinName;
            }
        }

        /// <summary>
        /// One award widget per detail entry of the tier's type; awardItems must hold at least that
        /// many entries, and every itemId must resolve through Items.
        /// </summary>
        private void SetAwardInfo(int index)
        {
            List<CaijinDetail> cjy = JiangJinYuConfig.GetDetailByConfigType(JiangJinYuConfig.JiangJinYuConfigList[index].caijinType);
            for (int i = 0; i < cjy.Count; i++)
            {
                CaijinDetail cjd = cjy[i];
                string currItemName = Items.getItemById(cjd.itemId).Name;
                awardItems[i].GetComponent<WidgetJiangJinYuAwardItem>().SetInfo(currItemName, FormatOutput.GetItemShow(cjd.itemId, cjd.itemNum), cjd.iconId.ToString());
            }
        }

        /// <summary>
        /// Walks the tiers upward and returns the index just before the first tier whose needGold
        /// is above the user's gold; returns the last index if all are reached, -1 if none is, and
        /// 0 for an empty list. Example: needs of 100, 500 and 2000 with 600 gold give 1; 50 gold
        /// gives -1; 3000 gold gives 2.
        /// </summary>
        public static int GetCurrentChouJiangLevel()
        {
            for (int i = 0; i < JiangJinYuConfig.JiangJinYuConfigList.Count; i++)
            {
                if (JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold >= JiangJinYuConfig.JiangJinYuConfigList[i].needGold)
                {
                    if (i == JiangJinYuConfig.JiangJinYuConfigList.Count - 1)
                    {
                        return i;
                    }
                }
                else
                {
                    return (i - 1);
                }
            }
            return 0;
        }

        private static int GetCurrentCaiJinType()
        {
            int currIndex = GetCurrentChouJiangLevel();
            return JiangJinYuConfig.JiangJinYuConfigList[currIndex].caijinType;
        }

        /// <summary>
        /// Linear search of the detail list; returns 0 when no entry has the prizeId.
        /// </summary>
        private static int GetChouJiangTypeByPrizeId(int prizeId)
        {
            for (int i = 0; i < JiangJinYuConfig.JiangJinYuDetailList.Count; i++)
            {
                if (JiangJinYuConfig.JiangJinYuDetailList[i].prizeId == prizeId)
                {
                    return JiangJinYuConfig.JiangJinYuDetailList[i].caijinType;
                }
            }
            return 0;
        }

        /// <summary>
        /// Level 5 counts as the top tier, so it draws directly, as does the active newbie guide.
        /// Otherwise the prompt names the next tier and the gold gap to it: a next need of 2000
        /// with 600 gold shows 1400.
        /// </summary>
        private void OnChouJiang(GameObject go)
        {
            int currIndex = GetCurrentChouJiangLevel();
            if (currIndex == 5 || NewbieGuide.GetNewbieState())
            {
                choujiang(null);
                return;
            }
            string name = JiangJinYuConfig.JiangJinYuConfigList[currIndex + 1].caijinName;
            long needGold = JiangJinYuConfig.JiangJinYuConfigList[currIndex + 1].needGold;
            long moreNeedGold = needGold - JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold;
            string tishi = string.Format("你距离{0}仅差{1}金币了！你确定要继续抽奖吗？",name,moreNeedGold);
            // The effect is hidden while the box is open; cancel shows it again through
            // openTeXiao, and confirm runs choujiang.
            donghua.SetActive(false);
            MessageBox.Show("提示", tishi, 3, "取消", openTeXiao, null, "确定", choujiang, null);
        }


        private void openTeXiao(GameObject go)
        {
            donghua.SetActive(true);
        }

        /// <summary>
        /// Restores the effect, then closes the panel.
        /// </summary>
        private void choujiang(GameObject go)
        {
            openTeXiao(go);


            int currIndex = GetCurrentChouJiangLevel();
            var chouJiangConfig = Demo.Common.Model.JiangJinYuConfig.GetDetailByConfigType(
                Demo.Common.Model.JiangJinYuConfig.JiangJinYuConfigList[currIndex].caijinType);
            OnClose(null);
        }

        /// <summary>
        /// Clearing instance lets show() build a new panel later.
        /// </summary>
        private void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }

        /// <summary>
        /// Called by the egg window after a pick. It stores the slot, writes "false" under a
        /// storage key prefixed with the role id, and, if the launcher button exists, clears its
        /// cannotClose flag and toggles it.
        /// </summary>
        public static void SetUserSelected(int SelectedItemIndex)
        {
            UserSelectedItemIndex = SelectedItemIndex;
            int activiedCaijinType = GetCurrentCaiJinType();

            LocalStorage.SetString(Demo.Common.Model.UserInfo.Role.Id + "JiangJinYu_Cannont_Close", "false");

            if (Demo.Buyu.JiangJinYuButton.GetOne() != null)
            {
                Demo.Buyu.JiangJinYuButton.GetOne().cannotClose = false;
                Demo.Buyu.JiangJinYuButton.GetOne().OnToggle(null);
            }
        }

        //接收抽奖结果
        public static void CallResultDonghua(int prizeId)
        {
            int chouJiangType = GetChouJiangTypeByPrizeId(prizeId);
            List<CaijinDetail> chouJiangConfig = JiangJinYuConfig.GetDetailByConfigType(chouJiangType);
            List<CaijinDetail> newChouJiangConfig = SortZhongJiangJieGuo(chouJiangConfig, prizeId, UserSelectedItemIndex);
        }

        /// <summary>
        /// Draws random indices, skipping repeats, until every index has been seen once. This
        /// builds a shuffled list without the entry whose prizeId matches, and that entry is then
        /// inserted at ZhongJiangIndex. Example: 6 entries, a match at entry 2, ZhongJiangIndex 4:
        /// the other five are shuffled and the winner lands at position 4. With no match the result
        /// is the whole list shuffled. ZhongJiangIndex must not exceed the shuffled count, or
        /// List.Insert throws ArgumentOutOfRangeException.
        /// </summary>
        public static List<CaijinDetail> SortZhongJiangJieGuo(List<CaijinDetail> chouJiangConfig, int ZhongJiangId, int ZhongJiangIndex)
        {
            int n = -1;
            int size = chouJiangConfig.Count;

            List<int> k = new List<int>();
            List<CaijinDetail> newList = new List<CaijinDetail>();
            System.Random rad = new System.Random();
            while (k.Count < size)
            {
                int j = rad.Next(0, size);
                if (!k.Contains(j))
                {
                    k.Add(j);
                    if (ZhongJiangId == chouJiangConfig[j].prizeId)
                    {
                        n = j;
                    }
                    else
                    {
                        newList.Add(chouJiangConfig[j]);
                    }
                }
            }
            if (n != -1)
            {
                newList.Insert(ZhongJiangIndex, chouJiangConfig[n]);
            }

            return newList;
        }

        /// <summary>
        /// Only valid after show(), because it dereferences instance without a check.
        /// </summary>
        public static Window_JiangJinYuPanel GetOne()
        {
            return instance.GetComponent<Window_JiangJinYuPanel>();
        }

        /// <summary>
        /// The panel is created only once, but depth and sortingOrder are reassigned on every call,
        /// including when it already exists.
        /// </summary>
        public static void show()
        {
            if (instance == null)
            {
                GameObject obj = ResManager.getOne().Load(ResKey.Common_Window_JiangJinYuPanel, string.Empty) as GameObject;
                instance = Instantiate(obj) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
        }

        /// <summary>
        /// In this variant the panel cannot be closed by its button, and the finger hint points at
        /// the draw button; func runs later, from the egg window's close.
        /// </summary>
        public static void show(UIEventListener.VoidDelegate func)
        {
            show();
            callbackFunc = func;
            GetOne().ButtonClose.SetActive(false);
            GetOne().ButtonChoujiangFinger.SetActive(true);

        }
    }
}
