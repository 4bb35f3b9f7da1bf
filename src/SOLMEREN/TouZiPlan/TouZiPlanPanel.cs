/*
 * Builds and drives a three-tab investment panel for gold, diamond and cannon-multiple plans,
 * where the player first buys a plan and then claims its rewards one row at a time. Awake builds
 * the rows from the counts in TouZiPlanModel: gold rows are cloned from a prefab, the diamond tab
 * is a copy of the finished gold tab, and cannon rows come from a second prefab. Each row's child
 * objects are cached in parallel arrays indexed by row. Start wires the clicks, fills in the
 * numbers and texts, and shortly afterwards decides which tabs stay visible. Later,
 * SetInvestmentState and SetGetedTarg recolor rows, and a row's highlight object being active is
 * what lets a click send a claim request.
 */
using SOLMEREN.Common.View;
using SOLMEREN.Forge;
using SOLMEREN.Lib;
using SOLMEREN.Lobby;
using SOLMEREN.UserInfo;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.TouZiPlan
{
    /// <summary>
    /// 投资计划
    /// </summary>
    public class TouZiPlanPanel : BasePanel
    {
        /// <summary>
        /// Template row for the gold tab. Panel1Init clones it once per gold investment into the
        /// template's own parent, so that parent must be the container the diamond tab later
        /// searches as "Grid".
        /// </summary>
        public GameObject goldBtnPrefab;
        /// <summary>
        /// Template row for the cannon-multiple tab. InitCannonMultBtn clones it per entry in
        /// MultipleInvestments and reparents each clone under the template's parent.
        /// </summary>
        public GameObject cannonMultBtnPrefab;

        private UIGrid GoldBtnGrid;     //金币按钮的Grid
        private UIGrid diamondBtnGrid;    //钻石按钮的Grid
        public UIGrid cannonMultBtnGrid;       //炮倍的Grid

        
        public GameObject btnClose;           //关闭按钮
        public GameObject btnBuyGold;         //购买金币
        /// <summary>
        /// Not assigned in the inspector. Panel2Init finds it inside the cloned diamond panel, and
        /// Start then hooks its click handler.
        /// </summary>
        private GameObject btnBuyDiamond;       //购买钻石
        public GameObject btnBuyCannonMultiplying; //购买炮倍

        /// <summary>
        /// The text on these labels also serves as state: GetBtnState reports "buy" mode only while
        /// the text equals activeText.
        /// </summary>
        public UILabel btnLabelBuyGold;
        private UILabel btnLabelBuyDiamond;
        public UILabel btnLabelBuyCannonMultiplying;

        public UILabel GoldPanelBottomText;
        private UILabel DiamondPanelBottomText;
        public UILabel MultPanelBottomText;
        

        //分页
        public GameObject panel1;
        /// <summary>
        /// Created at runtime in Panel2Init as a copy of panel1, so anything under panel1 at that
        /// moment, including the gold rows, is duplicated into it.
        /// </summary>
        private GameObject panel2;
        public GameObject panel3;


        /// <summary>
        /// The three arrays for each tab are parallel and share one row index. The "Geted" object
        /// marks a reward as received. The highlight object marks it as claimable, and IsCanReceive
        /// reads that highlight.
        /// </summary>
        private GameObject[] goldGetedTarget;       //金币已领取的目标
        private GameObject[] goldHighlightTarget;    //金币可领取的目标
        private GameObject[] receiveGoldButton;     //可领取的按钮

        private GameObject[] diamondGetedTarget;       //钻石已领取的目标
        private GameObject[] diamondHighlightTarget;    //钻石可领取的目标
        private GameObject[] receiveDiamondButton;     //可领取的按钮

        /// <summary>
        /// On cannon rows the highlight object is the "RedDot" child rather than "huan_effect". The
        /// click target is the child renamed to the row index.
        /// </summary>
        private GameObject[] cannonMultiplyingGetedTarget;       //炮倍领取的目标
        private GameObject[] cannonMultiplyingHighlightTarget;    //炮倍领取的目标
        private GameObject[] receiveCannonMultiplyingButton;     //可领取的按钮


        public GameObject btnTagGold;  //金币标签
        public GameObject btnTagDiamond; //钻石标签
        public GameObject btnTagMultiply; //炮倍按钮
        /// <summary>
        /// Each toggle's UIToggledObjects lists are filled during Awake, so switching a tab shows
        /// its own panel and hides the other two.
        /// </summary>
        public UIToggle toggleTagGold;  //金币标签
        public UIToggle toggleTagDiamond; //钻石标签
        public UIToggle toggleTagMultiply; //炮倍按钮

        /// <summary>
        /// Red-dot markers on the gold, diamond and cannon tabs, in that order, as used by
        /// SetAllLabelRedDot and SetLabelRedDot.
        /// </summary>
        public GameObject Tips1;
        public GameObject Tips2;
        public GameObject Tips3;

        /// <summary>
        /// activeText ("invest now") marks a buy button that is not yet purchased. deactiveText
        /// ("claim now") marks one that has been bought. GetBtnState compares against activeText,
        /// so editing these strings changes what it reports.
        /// </summary>
        private string activeText = "马上投资";
        private string deactiveText = "立即领取";

        /// <summary>
        /// Filled per row index. The cannon arrays are filled in InitCannonMultBtn, and the gold
        /// and diamond arrays are filled later in GetLabel.
        /// </summary>
        private UILabel[] allCannonGoldCountLabel;
        private UILabel[] allCannonDiamondCountLabel;
        private UILabel[] allCannonMutiCountLabel;
        private UILabel[] allGoldLabel;
        private UILabel[] allDiamondLabel;
        

        public UISprite goldBtnSprite;
        private UISprite diamondBtnSprite;
        public UISprite mutiBtnSprite;

        /// <summary>
        /// Start overwrites all three colliders with the BoxCollider on the matching buy button, so
        /// any inspector value for goldBtnCollider or mutiBtnCollider is replaced.
        /// </summary>
        public BoxCollider goldBtnCollider;
        private BoxCollider diamondBtnCollider;
        public BoxCollider mutiBtnCollider;



        /// <summary>
        /// The order matters. Panel2Init copies panel1 only after Panel1Init has added the gold
        /// rows, and it relies on those rows already being named by index.
        /// </summary>
        private void Awake()
        {
            Panel1Init();
            Panel2Init();
            InitCannonMultBtn();
        }

        private void Panel1Init()
        {
            // All three gold arrays are sized from the model's count, so TouZiPlanModel must be
            // populated before this component wakes up.
            receiveGoldButton = new GameObject[Singleton<TouZiPlanModel>.Instance.GoldInvestments.Count];
            goldGetedTarget = new GameObject[Singleton<TouZiPlanModel>.Instance.GoldInvestments.Count];
            goldHighlightTarget = new GameObject[Singleton<TouZiPlanModel>.Instance.GoldInvestments.Count];
            
            for (int i = 0; i < Singleton<TouZiPlanModel>.Instance.GoldInvestments.Count; i++)
            {
                // The clone goes under the template's parent. The template keeps its original
                // name, and each clone is renamed below.
                GameObject btn = UnityEngine.Object.Instantiate(goldBtnPrefab, goldBtnPrefab.transform.parent) as GameObject;
                receiveGoldButton[i] = btn;
                btn.SetActive(true);
                // The index name lets GetButttonIndex recover the row from the clicked object. It
                // is also the name Panel2Init uses to find the copied rows in the diamond panel.
                btn.name = i.ToString();
                UISprite sprite = btn.transform.Find("Icon").GetComponent<UISprite>();
                // The icon sprite name comes straight from the model as the item id for gold row
                // i.
                sprite.spriteName = Singleton<TouZiPlanModel>.Instance.GetItemIdByTypeAndIndex(TouZiType.GoldTouZi, i);

                goldGetedTarget[i] = btn.transform.Find("Geted").gameObject;
                // Each row's "Geted" and "huan_effect" children are cached by row index for
                // SetSingleState and IsCanReceive.
                goldHighlightTarget[i] = btn.transform.Find("huan_effect").gameObject;

            }

            // The first two labels under "Bg" get the fixed texts "1" and "10". The diamond panel
            // uses "1" and "3" instead, matching the 10-fold and 3-fold figures in the bottom
            // texts.
            panel1.transform.Find("Bg").GetChild(0).GetComponent<UILabel>().text = 1.ToString();
            panel1.transform.Find("Bg").GetChild(1).GetComponent<UILabel>().text = 10.ToString();
            // The divisor, 100 or 10, is chosen by whether good 2's CostItemId equals 6, and the
            // amount is good 1's CostItemNum. For example, an amount of 3000 shows "¥ 30" with
            // divisor 100 and "¥ 300" with divisor 10.
            panel1.transform.Find("Bottom/Price").GetComponent<UILabel>().text = (Singleton<TouZiPlanModel>.Instance.getgood(2).CostItemId == 6 ? "¥ " + Singleton<TouZiPlanModel>.Instance.getgood(1).CostItemNum / 100 : "¥ " + Singleton<TouZiPlanModel>.Instance.getgood(1).CostItemNum / 10);

            // Registers panel1 so the gold toggle activates it and the diamond and multiply
            // toggles deactivate it.
            toggleTagGold.GetComponent<UIToggledObjects>().activate.Add(panel1);
            toggleTagDiamond.GetComponent<UIToggledObjects>().deactivate.Add(panel1);
            toggleTagMultiply.GetComponent<UIToggledObjects>().deactivate.Add(panel1);
        }

        private void Panel2Init()
        {
            // Copies the already-built gold panel. The diamond tab therefore reuses the gold rows,
            // labels and bottom bar, and only the texts, icons and cached references are changed
            // below.
            panel2 = GameObject.Instantiate(panel1, panel1.transform.parent) as GameObject;
            panel2.name = "Panel2";

            
            receiveDiamondButton = new GameObject[Singleton<TouZiPlanModel>.Instance.DiamondInvestments.Count];
            diamondGetedTarget = new GameObject[Singleton<TouZiPlanModel>.Instance.DiamondInvestments.Count];
            diamondHighlightTarget = new GameObject[Singleton<TouZiPlanModel>.Instance.DiamondInvestments.Count];
           
            Transform grid = panel2.transform.Find("Grid");

            for (int i = 0; i < Singleton<TouZiPlanModel>.Instance.DiamondInvestments.Count; i++)
            {
                // Looks up copied rows by the names "0", "1" and so on. DiamondInvestments.Count
                // must not exceed the number of gold rows, or Find returns null and reading
                // gameObject throws.
                GameObject btn = grid.Find(i.ToString()).gameObject;
                receiveDiamondButton[i] = btn;
                UISprite sprite = btn.transform.Find("Icon").GetComponent<UISprite>();
                // Relabels the copied row's type text to diamond ("钻石"), because the copy still
                // carries the gold row's label.
                btn.transform.Find("Type").GetComponent<UILabel>().text = "钻石";
                sprite.spriteName = Singleton<TouZiPlanModel>.Instance.GetItemIdByTypeAndIndex(TouZiType.DiamondTouZi, i);

                diamondGetedTarget[i] = btn.transform.Find("Geted").gameObject;
                diamondHighlightTarget[i] = btn.transform.Find("huan_effect").gameObject;
            }

            panel2.transform.Find("Bg").GetChild(0).GetComponent<UILabel>().text = 1.ToString();
            panel2.transform.Find("Bg").GetChild(1).GetComponent<UILabel>().text = 3.ToString();
            // Uses the same divisor rule as panel1, keyed on good 2's CostItemId, and shows good
            // 2's CostItemNum.
            panel2.transform.Find("Bottom/Price").GetComponent<UILabel>().text = (Singleton<TouZiPlanModel>.Instance.getgood(2).CostItemId == 6 ? "¥ " + Singleton<TouZiPlanModel>.Instance.getgood(2).CostItemNum / 100 : "¥ " + Singleton<TouZiPlanModel>.Instance.getgood(2).CostItemNum / 10);

            toggleTagDiamond.GetComponent<UIToggledObjects>().activate.Add(panel2);
            toggleTagGold.GetComponent<UIToggledObjects>().deactivate.Add(panel2);
            toggleTagMultiply.GetComponent<UIToggledObjects>().deactivate.Add(panel2);

         
            //UI按钮
            btnBuyDiamond = panel2.transform.Find("Bottom").Find("BtnBuy").gameObject;
            // These bottom-bar references point into the copy, so the diamond buy button, text and
            // sprite are separate objects from the gold ones.
            DiamondPanelBottomText = panel2.transform.Find("Bottom").Find("Label").GetComponent<UILabel>();
            diamondBtnSprite = panel2.transform.Find("Bottom").Find("BtnBuy").GetComponent<UISprite>();
            btnLabelBuyDiamond = diamondBtnSprite.transform.GetChild(0).GetComponent<UILabel>();

            // Start replaces this collider with the BoxCollider on btnBuyDiamond, which is the
            // same "Bottom/BtnBuy" object.
            diamondBtnCollider = diamondBtnSprite.GetComponent<BoxCollider>();
        }

        private void InitCannonMultBtn()
        {
            cannonMultiplyingGetedTarget = new GameObject[Singleton<TouZiPlanModel>.Instance.MultipleInvestments.Count];
            cannonMultiplyingHighlightTarget = new GameObject[Singleton<TouZiPlanModel>.Instance.MultipleInvestments.Count];
            receiveCannonMultiplyingButton = new GameObject[Singleton<TouZiPlanModel>.Instance.MultipleInvestments.Count];

            allCannonGoldCountLabel = new UILabel[Singleton<TouZiPlanModel>.Instance.MultipleInvestments.Count];
            allCannonDiamondCountLabel = new UILabel[Singleton<TouZiPlanModel>.Instance.MultipleInvestments.Count];
            allCannonMutiCountLabel = new UILabel[Singleton<TouZiPlanModel>.Instance.MultipleInvestments.Count];

            for (int i = 0; i < Singleton<TouZiPlanModel>.Instance.MultipleInvestments.Count; i++)
            {
                // Instantiated with no parent, then reparented further down, so the local
                // position, rotation and scale are reset by hand after SetParent.
                GameObject btn = UnityEngine.Object.Instantiate(cannonMultBtnPrefab) as GameObject;
                btn.SetActive(true);

                
                
                cannonMultiplyingGetedTarget[i] = btn.transform.Find("Geted").gameObject;
                cannonMultiplyingHighlightTarget[i] = btn.transform.Find("RedDot").gameObject;
                // The clickable part of a cannon row is its child "0", renamed to the row index
                // for GetButttonIndex. The row object itself is not stored.
                receiveCannonMultiplyingButton[i] = btn.transform.Find("0").gameObject;
                receiveCannonMultiplyingButton[i].name = i.ToString();
                // The "Coin" and "Gem" containers each hold their count label as their first
                // child. "GoodsName" shows the multiple text.
                allCannonGoldCountLabel[i] = btn.transform.Find("Coin").GetChild(0).GetComponent<UILabel>();
                allCannonDiamondCountLabel[i] = btn.transform.Find("Gem").GetChild(0).GetComponent<UILabel>();
                allCannonMutiCountLabel[i] = btn.transform.Find("GoodsName").GetComponent<UILabel>();
                
                // SetParent here keeps the world position, which is why the local transform is
                // overwritten on the next lines.
                btn.transform.SetParent(cannonMultBtnPrefab.transform.parent);
                btn.transform.localPosition = Vector3.one;
                btn.transform.localEulerAngles = Vector3.zero;
                btn.transform.localScale = Vector3.one;
            }
            // The grid is enabled only after every row has been parented, so any layout it does
            // when enabled covers all of the rows.
            cannonMultBtnGrid.enabled = true;
            

            // Uses the same divisor rule keyed on good 2's CostItemId, and shows good 3's
            // CostItemNum.
            panel3.transform.Find("Bottom/Price").GetComponent<UILabel>().text = (Singleton<TouZiPlanModel>.Instance.getgood(2).CostItemId == 6 ? "¥ " + Singleton<TouZiPlanModel>.Instance.getgood(3).CostItemNum / 100 : "¥ " + Singleton<TouZiPlanModel>.Instance.getgood(3).CostItemNum / 10);

            toggleTagMultiply.GetComponent<UIToggledObjects>().activate.Add(panel3);
            toggleTagGold.GetComponent<UIToggledObjects>().deactivate.Add(panel3);
            toggleTagDiamond.GetComponent<UIToggledObjects>().deactivate.Add(panel3);
        }

        /// <summary>
        /// Runs after Awake, so all rows, panel2 and the diamond bottom-bar references already
        /// exist when the click handlers are attached here.
        /// </summary>
        public void Start()
        {
            UIEventListener.Get(btnClose).onClick = OnClose;                                   //退出界面
            // The buy buttons go straight to the controller singleton. The same buttons switch
            // between buy and claim text through SetBtnActive, and the controller can check which
            // mode applies through GetBtnState.
            UIEventListener.Get(btnBuyGold).onClick = Singleton<TouZiPlanController>.Instance.OnBuyGold;
            UIEventListener.Get(btnBuyDiamond).onClick = Singleton<TouZiPlanController>.Instance.OnBuyDiamond;
            UIEventListener.Get(btnBuyCannonMultiplying).onClick = Singleton<TouZiPlanController>.Instance.OnBuyCannonMultiplying;

            // GetLabel must run before SetInfo, because SetAllItemCountInfo writes into the label
            // arrays that GetLabel fills.
            GetLabel();
            SetInfo();
            // SetLabel is called by name through Invoke 0.1 seconds later, so renaming the method
            // would silently stop the tab visibility logic.
            this.Invoke("SetLabel", 0.1f);

            // A tab shows its red dot when the model reports that its type has something to
            // receive.
            SetAllLabelRedDot(!Singleton<TouZiPlanModel>.Instance.IsThisTypeNothingCanReceive(TouZiType.GoldTouZi),
                !Singleton<TouZiPlanModel>.Instance.IsThisTypeNothingCanReceive(TouZiType.DiamondTouZi),
                !Singleton<TouZiPlanModel>.Instance.IsThisTypeNothingCanReceive(TouZiType.CannonMultiplyingTouZi));

            // The same handler serves every row. It tells the rows apart by the object name, which
            // the click delivers as its argument.
            foreach (GameObject btn in receiveGoldButton)
            {
                UIEventListener.Get(btn).onClick = OnReceiveGold;
            }

            foreach (GameObject btn in receiveDiamondButton)
            {
                UIEventListener.Get(btn).onClick = OnReceiveDiamond;
            }

            foreach (GameObject btn in receiveCannonMultiplyingButton)
            {
                UIEventListener.Get(btn).onClick = OnReceiveCannonMultiplying;
            }

            // Reads the colliders from the buy buttons themselves, so SetBtnActive enables and
            // disables clicks on exactly those buttons.
            goldBtnCollider = btnBuyGold.GetComponent<BoxCollider>();
            diamondBtnCollider = btnBuyDiamond.GetComponent<BoxCollider>();
            mutiBtnCollider = btnBuyCannonMultiplying.GetComponent<BoxCollider>();
        }

        

        private void Update()
        {
           
        }

        /// <summary>
        /// Clears the controller's panel reference so it does not keep pointing at a destroyed
        /// panel. This also runs when OnClose destroys the object.
        /// </summary>
        private void OnDestroy()
        {
            Singleton<TouZiPlanController>.Instance.TouZiPanel = null;
            // Asks the scene manager to release UI assets once the panel goes away.
            SceneManager.UIUnusedAssets();
        }
       

        /// <summary>
        /// Caches the "Num" label of every gold and diamond row. The diamond rows are copies of the
        /// gold rows, so both kinds have the same child path.
        /// </summary>
        private void GetLabel()
        {
            allGoldLabel = new UILabel[receiveGoldButton.Length];
            for (int i = 0; i < allGoldLabel.Length; i++)
            {
                allGoldLabel[i] = receiveGoldButton[i].transform.Find("Num").GetComponent<UILabel>();
            }
            allDiamondLabel = new UILabel[receiveDiamondButton.Length];
            for (int i = 0; i < allDiamondLabel.Length; i++)
            {
                allDiamondLabel[i] = receiveDiamondButton[i].transform.Find("Num").GetComponent<UILabel>();
            }
        }



        /*****填充内容*****/
        private void SetInfo()
        {
            // Fills the per-row counts first and then the three summary texts at the bottom of the
            // tabs.
            SetAllItemCountInfo();
            SetAllBottomTextInfo();
        }

        /// <summary>
        /// Each row i shows the model's amount for day index i. The arrays are as long as the row
        /// counts, so the model must answer for every such index.
        /// </summary>
        private void SetAllItemCountInfo()
        {
            for (int i = 0; i < allGoldLabel.Length; i++)
            {
                allGoldLabel[i].text = Singleton<TouZiPlanModel>.Instance.GetGoldCountByDayIndex(i).ToString();
            }

            for (int i = 0; i < allDiamondLabel.Length; i++)
            {
                allDiamondLabel[i].text = Singleton<TouZiPlanModel>.Instance.GetDiamondCountByDayIndex(i).ToString();
            }

            //炮倍计划
            for (int i = 0; i < allCannonMutiCountLabel.Length; i++)
            {
                // The last argument picks which figure to return: 0 gives the cannon multiple,
                // shown with the "炮倍" suffix; 1 gives the coin count; 2 gives the gem count.
                allCannonMutiCountLabel[i].text = Singleton<TouZiPlanModel>.Instance.GetMultCountByDayIndex(i, 0) + YLanguage.Format("炮倍");
                allCannonGoldCountLabel[i].text = Singleton<TouZiPlanModel>.Instance.GetMultCountByDayIndex(i, 1).ToString();
                allCannonDiamondCountLabel[i].text = Singleton<TouZiPlanModel>.Instance.GetMultCountByDayIndex(i, 2).ToString();
            }
        }

        /// <summary>
        /// The strings use NGUI color tags such as [FD461EFF]…[-] around the highlighted numbers,
        /// and YLanguage.Format fills {0}, {1} and {2}. The multiple text reads
        /// MultipleInvestments[0], so that list must not be empty.
        /// </summary>
        private void SetAllBottomTextInfo()
        {
            //金币投资文字填充
            GoldPanelBottomText.text = YLanguage.Format("[215591FF]一次投资，可获得 [FD461EFF]10[-]倍收益\n立得[FD461EFF]{0}[-]金币，7天总计获得[FD461EFF]{1}[-]金币",
                Singleton<TouZiPlanModel>.Instance.GetGoldCountByDayIndex(0), Singleton<TouZiPlanModel>.Instance.GetTotalGoldCount());

            //钻石投资文字填充
            DiamondPanelBottomText.text = YLanguage.Format("[215591FF]一次投资，可获得 [FD461EFF]3[-]倍收益\n立得[FD461EFF]{0}[-]钻石，7天总计获得[FD461EFF]{1}[-]钻石",
                Singleton<TouZiPlanModel>.Instance.GetDiamondCountByDayIndex(0), Singleton<TouZiPlanModel>.Instance.GetTotalDiamondCount());

            //炮倍投资文字填充
            MultPanelBottomText.text = YLanguage.Format("[215591FF]一次投资，可获得[FD461EFF]10[-]倍收益\n{0}炮倍可立得[FD461EFF]{1}[-]金币，升炮总计获得[FD461EFF]{2}[-]金币",
                Singleton<TouZiPlanModel>.Instance.MultipleInvestments[0].Position, Singleton<TouZiPlanModel>.Instance.GetMultCountByDayIndex(0, 1), Singleton<TouZiPlanModel>.Instance.GetTotalMultPlanGoldCount());
        }



        /*****UI状态*****/
        public void SetLabel()
        {
            // A tab counts as shown only when its server switch is on and the model does not
            // report that investment type as complete.
            SetUILabel(
                Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SwitchType.GoldIn) && !Singleton<TouZiPlanModel>.Instance.IsTouZiComplete(TouZiType.GoldTouZi),
                Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SwitchType.ZuanShiIn) && !Singleton<TouZiPlanModel>.Instance.IsTouZiComplete(TouZiType.DiamondTouZi),
                Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SwitchType.MultipleIn) && !Singleton<TouZiPlanModel>.Instance.IsTouZiComplete(TouZiType.CannonMultiplyingTouZi)
                );
        }

        /// <summary>
        /// 设置UI显示
        /// </summary>
        /// <param name="isGoldShow"></param>
        /// <param name="isDiamondShow"></param>
        /// <param name="isMultipleShow"></param>
        private void SetUILabel(bool isGoldShow, bool isDiamondShow, bool isMultipleShow)
        {
            // With nothing to show, the window is closed, but the method keeps running and still
            // adjusts the tabs and panels below.
            if (isGoldShow == false && isDiamondShow == false && isMultipleShow == false)
            {
                UIManager.GetInstance.CloseWin(this);
            }

            
            // Vertical slots for the tab buttons. A tab moves up into a slot only when a tab above
            // it is hidden.
            float[] pisotion = new float[] { 0f, -235f, -470f };

            // Hides the gold tab. The diamond tab then moves to the top slot, as the next block
            // shows.
            if (isGoldShow == false)
            {
                btnTagGold.SetActive(false);
            }

            if (isDiamondShow)
            {
                if (isGoldShow == false)
                {
                    btnTagDiamond.transform.localPosition = new Vector3(0, pisotion[0], 0);
                }
            }
            else
            {
                btnTagDiamond.SetActive(false);
            }

            if (isMultipleShow)
            {
                // Exactly one of gold or diamond shown puts the multiply tab in the second slot.
                // Neither shown puts it in the first slot. Both shown leaves it in place.
                if (isDiamondShow ^ isGoldShow)
                {
                    btnTagMultiply.transform.localPosition = new Vector3(0, pisotion[1], 0);
                }
                else if (isGoldShow == false && isDiamondShow == false)
                {
                    btnTagMultiply.transform.localPosition = new Vector3(0, pisotion[0], 0);
                }
            }
            else
            {
                btnTagMultiply.SetActive(false);
            }


            // Gold hidden and multiply tab not selected: the diamond panel is selected if it is
            // shown, otherwise the multiple panel. For example, with gold off, diamond on and
            // multiple on, panel2 is shown and panel3 is hidden.
            if (isGoldShow == false)
            {
                //金币没有开启，多倍钻石没有开启
                if (toggleTagMultiply.value == false)
                {
                    panel1.SetActive(false);
                    panel2.SetActive(isDiamondShow);
                    toggleTagDiamond.value = isDiamondShow;
                    panel3.SetActive(!isDiamondShow);
                    toggleTagMultiply.value = !isDiamondShow;
                }
            }
            else
            {
                //金币开启时，由于默认会先打开界面1，所以这2个界面需要关闭
                if (toggleTagGold.value)
                {
                    // Gold is the default tab, so while it is selected the other two panels are
                    // forced off.
                    panel2.SetActive(false);
                    panel3.SetActive(false);
                }
            }

            // Diamond hidden: its panel is forced off, and unless the multiply tab is selected,
            // the selection falls to gold if gold is shown, otherwise to multiple.
            if (isDiamondShow == false)
            {
                panel2.SetActive(false);
                //金币开启，多倍没有开启
                if (toggleTagMultiply.value == false)
                {
                    panel1.SetActive(isGoldShow);
                    toggleTagGold.value = isGoldShow;
                    panel3.SetActive(!isGoldShow);
                    toggleTagMultiply.value = !isGoldShow;

                }
            }

            // Multiple hidden: if the multiply tab is still selected, the selection moves to gold
            // or else diamond. If diamond is also hidden, the gold panel and tab are forced on at
            // the end.
            if (isMultipleShow == false)
            {
                panel3.SetActive(false);
                if (toggleTagMultiply.value && toggleTagDiamond.value == false)
                {
                    //金币开启，多倍和钻石没有开启
                    panel1.SetActive(isGoldShow);
                    toggleTagGold.value = isGoldShow;
                    panel2.SetActive(!isGoldShow);
                    toggleTagDiamond.value = !isGoldShow;
                }

                //都没有开启的话
                if (isDiamondShow == false)
                {
                    // This runs last, so it overrides any earlier panel choice whenever both
                    // diamond and multiple are hidden.
                    panel1.SetActive(true);
                    toggleTagGold.value = true;
                }
            }
        }

        /// <summary>
        /// isActive true means not yet bought: the button is orange, clickable and labeled "invest
        /// now". false means bought: the button is labeled "claim now", and it stays orange and
        /// clickable only while the model still has a receivable position; otherwise it turns gray
        /// and its collider is disabled.
        /// </summary>
        private void SetBtnActive(TouZiType type, bool isActive)
        {
            string spriteActiveName = "btn_orange";
            string spriteNonActiveName = "btn_gray";

            if (isActive)
            {
                switch (type)
                {
                    case TouZiType.GoldTouZi:
                        goldBtnSprite.spriteName = spriteActiveName;
                        goldBtnCollider.enabled = true;
                        btnLabelBuyGold.text = activeText;
                        break;
                    case TouZiType.DiamondTouZi:
                        diamondBtnSprite.spriteName = spriteActiveName;
                        diamondBtnCollider.enabled = true;
                        btnLabelBuyDiamond.text = activeText;
                        break;
                    case TouZiType.CannonMultiplyingTouZi:
                        mutiBtnSprite.spriteName = spriteActiveName;
                        mutiBtnCollider.enabled = true;
                        btnLabelBuyCannonMultiplying.text = activeText;
                        break;
                }
            }
            else
            {
                switch (type)
                {
                    case TouZiType.GoldTouZi:
                        // The model returns -1 when it finds no receivable position for the type.
                        if (Singleton<TouZiPlanModel>.Instance.GetFirstCanReceiveItenPosition(TouZiType.GoldTouZi) == -1)
                        {
                            goldBtnSprite.spriteName = spriteNonActiveName;
                            goldBtnCollider.enabled = false;
                        }
                        else
                        {
                            goldBtnSprite.spriteName = spriteActiveName;
                            goldBtnCollider.enabled = true;
                        }
                        btnLabelBuyGold.text = deactiveText;
                        break;
                    case TouZiType.DiamondTouZi:
                        if (Singleton<TouZiPlanModel>.Instance.GetFirstCanReceiveItenPosition(TouZiType.DiamondTouZi) == -1)
                        {
                            diamondBtnSprite.spriteName = spriteNonActiveName;
                            diamondBtnCollider.enabled = false;
                        }
                        else
                        {
                            diamondBtnSprite.spriteName = spriteActiveName;
                            diamondBtnCollider.enabled = true;
                        }
                        btnLabelBuyDiamond.text = deactiveText;
                        break;
                    case TouZiType.CannonMultiplyingTouZi:
                        if (Singleton<TouZiPlanModel>.Instance.GetFirstCanReceiveItenPosition(TouZiType.CannonMultiplyingTouZi) == -1)
                        {
                            mutiBtnSprite.spriteName = spriteNonActiveName;
                            mutiBtnCollider.enabled = false;
                        }
                        else
                        {
                            mutiBtnSprite.spriteName = spriteActiveName;
                            mutiBtnCollider.enabled = true;
                        }
                        btnLabelBuyCannonMultiplying.text = deactiveText;
                        break;
                }
            }
        }

        /// <summary>
        /// Derives the state from the label text rather than a field, so it reflects the last
        /// SetBtnActive call. Unknown types give false.
        /// </summary>
        public bool GetBtnState(TouZiType type)
        {
            switch (type)
            {
                case TouZiType.GoldTouZi:
                    return (btnLabelBuyGold.text == activeText);
                case TouZiType.DiamondTouZi:
                    return  (btnLabelBuyDiamond.text == activeText);
                case TouZiType.CannonMultiplyingTouZi:
                    return (btnLabelBuyCannonMultiplying.text == activeText);
                default:
                    return false;
            }
        }

        /// <summary>
        /// 设置领取状态
        /// </summary>
        /// <param name="investmentStates"></param>
        public void SetInvestmentState(List<InvestmentState> investmentStates)
        {
            // Type 1 maps to gold, 2 to diamond and 3 to cannon multiple. State 0 resets every row
            // to normal and shows the buy button. Any other state highlights the reachable rows,
            // marks received ones and switches to claim mode.
            foreach (var item in investmentStates)
            {
                switch (item.Type)
                {
                    case 1:
                        if (item.State == 0)
                        {
                            // Passing 0 highlights and the full length as normal clears every
                            // row's highlight and received marker.
                            SetAllState(TouZiType.GoldTouZi, 0, receiveGoldButton.Length);
                            SetBtnActive(TouZiType.GoldTouZi, true);
                        }
                        else
                        {
                            // The number of days since buying, capped at the row count. For
                            // example, 7 rows and 3 days highlight rows 0 to 2 and leave rows 3 to
                            // 6 normal.
                            int goldCount = Singleton<TouZiPlanModel>.Instance.GetBuyDayCount(TouZiType.GoldTouZi);
                            goldCount = goldCount > receiveGoldButton.Length ? receiveGoldButton.Length : goldCount;
                            // SetGetedTarg runs afterwards, so rows already received switch from
                            // highlighted to received. For example, a received position mapping to
                            // index 0 leaves only rows 1 and 2 claimable.
                            SetAllState(TouZiType.GoldTouZi, goldCount, receiveGoldButton.Length - goldCount);
                            SetGetedTarg(TouZiType.GoldTouZi);
                            SetBtnActive(TouZiType.GoldTouZi, false);
                        }
                        break;
                    case 2:
                        if (item.State == 0)
                        {
                            SetAllState(TouZiType.DiamondTouZi, 0, receiveDiamondButton.Length);
                            SetBtnActive(TouZiType.DiamondTouZi, true);
                        }
                        else
                        {
                            int diamondCount = Singleton<TouZiPlanModel>.Instance.GetBuyDayCount(TouZiType.DiamondTouZi);
                            diamondCount = diamondCount > receiveDiamondButton.Length ? receiveDiamondButton.Length : diamondCount;
                            SetAllState(TouZiType.DiamondTouZi, diamondCount, receiveDiamondButton.Length - diamondCount);
                            SetGetedTarg(TouZiType.DiamondTouZi);
                            SetBtnActive(TouZiType.DiamondTouZi, false);
                        }
                        break;
                    case 3:
                        if (item.State == 0)
                        {
                            SetAllState(TouZiType.CannonMultiplyingTouZi, 0, receiveCannonMultiplyingButton.Length);
                            SetBtnActive(TouZiType.CannonMultiplyingTouZi, true);
                        }
                        else
                        {//购买炮倍
                            // The model's claimable cannon count sets how many leading rows are
                            // highlighted. It must stay between 0 and the row count, because
                            // SetAllState indexes every row up to it.
                            int multCount = Singleton<TouZiPlanModel>.Instance.GetCanReceiveCannonCount();          //炮倍的数目就是最大的天数
                            // normalCount is the row count minus multCount, so the two ranges
                            // together cover every row.
                            SetAllState(TouZiType.CannonMultiplyingTouZi, multCount, receiveCannonMultiplyingButton.Length - multCount);
                            SetGetedTarg(TouZiType.CannonMultiplyingTouZi);
                            SetBtnActive(TouZiType.CannonMultiplyingTouZi, false);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 设置已经领取的节点
        /// </summary>
        /// <param name="touZiType"></param>
        public void SetGetedTarg(TouZiType touZiType)
        {
            // The model's receive lists hold positions, not row indexes, so each one is converted
            // by GetIndexByTypeAndPosition before the row is marked.
            switch (touZiType)
            {
                case TouZiType.GoldTouZi:
                    int[] positions = Singleton<TouZiPlanModel>.Instance.goldReceiveList;
                    for (int i = 0; i < positions.Length; i++)
                    {
                        // Marking a row as received also hides its highlight, so IsCanReceive then
                        // refuses a second claim on it.
                        SetSingleState(TouZiType.GoldTouZi, Singleton<TouZiPlanModel>.Instance.GetIndexByTypeAndPosition(TouZiType.GoldTouZi, positions[i]), TouZiBtnType.Geted);
                    }
                    break;
                case TouZiType.DiamondTouZi:
                    positions = Singleton<TouZiPlanModel>.Instance.diamondReceiveList;
                    for (int i = 0; i < positions.Length; i++)
                    {
                        SetSingleState(TouZiType.DiamondTouZi, Singleton<TouZiPlanModel>.Instance.GetIndexByTypeAndPosition(TouZiType.DiamondTouZi, positions[i]), TouZiBtnType.Geted);
                    }
                    break;
                case TouZiType.CannonMultiplyingTouZi:
                    positions = Singleton<TouZiPlanModel>.Instance.multReceiveList;
                    for (int i = 0; i < positions.Length; i++)
                    {
                        SetSingleState(TouZiType.CannonMultiplyingTouZi, Singleton<TouZiPlanModel>.Instance.GetIndexByTypeAndPosition(TouZiType.CannonMultiplyingTouZi, positions[i]), TouZiBtnType.Geted);
                    }
                    break;

            }
        }

        /// <summary>
        /// 设置所有标签红点的显示
        /// </summary>
        /// <param name="goldRedDot"></param>
        /// <param name="diamondRedDot"></param>
        /// <param name="mutlRedDot"></param>
        public void SetAllLabelRedDot(bool goldRedDot, bool diamondRedDot, bool mutlRedDot)
        {
            // Sets all three tab dots at once, in gold, diamond, cannon order.
            Tips1.SetActive(goldRedDot);
            Tips2.SetActive(diamondRedDot);
            Tips3.SetActive(mutlRedDot);
        }

        /// <summary>
        /// Changes the dot for one type. An unrecognized type only writes a debug log line and
        /// changes nothing.
        /// </summary>
        public void SetLabelRedDot(TouZiType touZiType, bool showRedDot)
        {
            if (touZiType == TouZiType.GoldTouZi)
            {
                Tips1.SetActive(showRedDot);
            }
            else if (touZiType == TouZiType.DiamondTouZi)
            {
                Tips2.SetActive(showRedDot);
            }
            else if (touZiType == TouZiType.CannonMultiplyingTouZi)
            {
                Tips3.SetActive(showRedDot);
            }
            else
            {
                Debug.Log("未预料到的投资类型！！");
            }
        }

        /// <summary>
        /// 关闭按钮
        /// 退出界面
        /// </summary>
        /// <param name="go"></param>
        private void OnClose(GameObject go)
        {
            // Closes the window through the UI manager and then destroys the object, which
            // triggers OnDestroy and its cleanup.
            UIManager.GetInstance.CloseWin(this);
            GameObject.Destroy(gameObject);
        }

        /// <summary>
        /// 领取金币
        /// </summary>
        /// <param name="go"></param>
        private void OnReceiveGold(GameObject go)
        {
            // A row is claimable only while its highlight object is active. The request sends the
            // model's position for that row, not the row index.
            if (IsCanReceive(TouZiType.GoldTouZi, GetButttonIndex(go)))
            {
                Singleton<TouZiPlanNet>.Instance.Send_ReceiveInvestmentReq(TouZiType.GoldTouZi, Singleton<TouZiPlanModel>.Instance.GetPositionByTypeAndIndex(TouZiType.GoldTouZi, GetButttonIndex(go)));
            }
            else
            {
                // When the row is not claimable, the reaction depends on whether the plan has been
                // bought and how many days have passed.
                if (Singleton<TouZiPlanModel>.Instance.IsTouZi(TouZiType.GoldTouZi))
                {
                    // The row lies within the days already passed but is not highlighted, so no
                    // message is shown. Rows beyond the day count get the "not enough days, please
                    // wait" toast.
                    if (Singleton<TouZiPlanModel>.Instance.GetBuyDayCount(TouZiType.GoldTouZi) > GetButttonIndex(go))
                    {

                    }
                    else
                    {
                        MessageToast.Show("天数不足无法领取 请耐心等待", MessageToast.speed.normal);
                    }
                }
                else
                {
                    // Not yet bought: the user-info controller shows its message box and is given
                    // DoBuyGold as the action to continue with.
                    Singleton<UserInfoController>.Instance.ShowFcmMessageBox(Singleton<TouZiPlanController>.Instance.DoBuyGold);
                }
            }
        }

        /// <summary>
        /// 领取钻石
        /// </summary>
        /// <param name="go"></param>
        private void OnReceiveDiamond(GameObject go)
        {
            if (IsCanReceive(TouZiType.DiamondTouZi, GetButttonIndex(go)))
            {
                Singleton<TouZiPlanNet>.Instance.Send_ReceiveInvestmentReq(TouZiType.DiamondTouZi, Singleton<TouZiPlanModel>.Instance.GetPositionByTypeAndIndex(TouZiType.DiamondTouZi, GetButttonIndex(go)));
            }
            else
            {
                if (Singleton<TouZiPlanModel>.Instance.IsTouZi(TouZiType.DiamondTouZi))
                {
                    if (Singleton<TouZiPlanModel>.Instance.GetBuyDayCount(TouZiType.DiamondTouZi) > GetButttonIndex(go))
                    {

                    }
                    else
                    {
                        MessageToast.Show("天数不足无法领取 请耐心等待", MessageToast.speed.normal);
                    }
                }
                else
                {
                    Singleton<UserInfoController>.Instance.ShowFcmMessageBox(Singleton<TouZiPlanController>.Instance.DoBuyDiamond);
                }
            }
        }

        /// <summary>
        /// 领取炮倍
        /// </summary>
        /// <param name="go"></param>
        private void OnReceiveCannonMultiplying(GameObject go)
        {
            // Same flow as the gold handler, except the reach of the rows is measured by the
            // claimable cannon count instead of days.
            if (IsCanReceive(TouZiType.CannonMultiplyingTouZi, GetButttonIndex(go)))
            {
                Singleton<TouZiPlanNet>.Instance.Send_ReceiveInvestmentReq(TouZiType.CannonMultiplyingTouZi, Singleton<TouZiPlanModel>.Instance.GetPositionByTypeAndIndex(TouZiType.CannonMultiplyingTouZi, GetButttonIndex(go)));
            }
            else
            {
                if (Singleton<TouZiPlanModel>.Instance.IsTouZi(TouZiType.CannonMultiplyingTouZi))
                {
                    // Rows below the claimable cannon count that are not highlighted produce no
                    // message. Other rows get a "cannon multiple too low" toast and, in some
                    // cases, a redirect.
                    if (Singleton<TouZiPlanModel>.Instance.GetCanReceiveCannonCount() > GetButttonIndex(go))
                    {

                    }
                    else
                    {
                        // At a current multiple of 1000 or less, the toast depends on the scene:
                        // in "Buyu" the toast is shown alone; in any other scene, a game start
                        // follows after one second. Above 1000, the forge panel opens after a
                        // quarter second.
                        if (Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple <= 1000)
                        {
                            //这个界面像以前版本一样可能存在炮倍，所以需要判断场景
                            if (SceneManager.GetCurrentScene() == "Buyu")
                            {
                                MessageToast.Show("炮倍不足无法领取 请提升您的炮倍", MessageToast.speed.normal);
                            }
                            else
                            {
                                MessageToast.Show("炮倍不足无法领取 请在此位置提升您的炮倍", MessageToast.speed.normal);
                                // GoToQuickStartGameScene is called by name through Invoke, so
                                // renaming it would silently stop this redirect.
                                Invoke("GoToQuickStartGameScene",1);
                            }
                        }
                        else
                        {
                            MessageToast.Show("炮倍不足无法领取 请在此位置提升您的炮倍", MessageToast.speed.normal);
                            // GoToForgePanel is likewise called by name, and the short delay lets
                            // the toast appear first.
                            Invoke("GoToForgePanel", 0.25f);
                        }
                    }
                }
                else
                {
                    Singleton<UserInfoController>.Instance.ShowFcmMessageBox(Singleton<TouZiPlanController>.Instance.DoBuyCannonMultiplying);
                }
            }
        }

        private void GoToQuickStartGameScene()
        {
            // Starts a game through the lobby controller with a null sender object.
            Singleton<LobbyController>.Instance.OnStartGame(null);
        }
        /// <summary>
        /// 跳转到铁匠铺界面
        /// </summary>
        private void GoToForgePanel()
        {
            // Opens the forge panel through its controller.
            Singleton<ForgeController>.Instance.ShowforgePanel();
        }
        /// <summary>
        /// 获取按钮的下标
        /// </summary>
        private int GetButttonIndex(GameObject go)
        {
            // The row index is parsed from the clicked object's name, set in Panel1Init or
            // InitCannonMultBtn and copied into panel2. Any other name makes int.Parse throw.
            return int.Parse(go.name);
        }
        /// <summary>
        /// 设置状态
        /// </summary>
        /// <param name="type"></param>
        /// <param name="highlightCount"></param>
        /// <param name="normalCount"></param>
        private void SetAllState(TouZiType type, int highlightCount, int normalCount)
        {
            // Rows [0, highlightCount) are highlighted and rows [highlightCount, highlightCount +
            // normalCount) are set to normal. Rows past that range are left as they are.
            for (int i = 0; i < highlightCount; i++)
            {
                SetSingleState(type, i, TouZiBtnType.Highlight);
            }
            // Callers pass normalCount as the row count minus highlightCount, so the loop ends
            // exactly at the last row.
            for (int i = highlightCount; i < highlightCount + normalCount; i++)
            {
                SetSingleState(type, i, TouZiBtnType.Normal);
            }
        }

        /// <summary>
        /// Chooses the received-marker and highlight arrays for the type, then sets both objects of
        /// one row, so a row is never marked both highlighted and received.
        /// </summary>
        private void SetSingleState(TouZiType touZiType, int index, TouZiBtnType btnType)
        {
            // The empty arrays are the fallback for a type outside the three cases, where any
            // index falls outside the array.
            GameObject[] targetType = new GameObject[0];
            GameObject[] highTarget = new GameObject[0];
            switch (touZiType)
            {
                case TouZiType.GoldTouZi:
                    targetType = goldGetedTarget;
                    highTarget = goldHighlightTarget;
                    break;
                case TouZiType.DiamondTouZi:
                    targetType = diamondGetedTarget;
                    highTarget = diamondHighlightTarget;
                    break;
                case TouZiType.CannonMultiplyingTouZi:
                    targetType = cannonMultiplyingGetedTarget;
                    highTarget = cannonMultiplyingHighlightTarget;
                    break;
            }
            // Normal hides both objects, Highlight shows only the highlight, and Geted shows only
            // the received marker.
            switch (btnType)
            {

                case TouZiBtnType.Normal:
                    targetType[index].SetActive(false);
                    highTarget[index].SetActive(false);
                    break;
                case TouZiBtnType.Highlight:
                    targetType[index].SetActive(false);
                    highTarget[index].SetActive(true);
                    break;
                case TouZiBtnType.Geted:
                    targetType[index].SetActive(true);
                    highTarget[index].SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// 判断这个按钮是否可以领取
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool IsCanReceive(TouZiType touZiType, int index)
        {
            // Reads the highlight object's own active flag, as set by SetSingleState, so the
            // answer reflects the most recent state update rather than querying the model again.
            switch (touZiType)
            {
                case TouZiType.GoldTouZi:
                    // The index comes from GetButttonIndex, so a row name outside the array's
                    // range would throw here.
                    return goldHighlightTarget[index].active;
                case TouZiType.DiamondTouZi:
                    return diamondHighlightTarget[index].active;
                case TouZiType.CannonMultiplyingTouZi:
                    return cannonMultiplyingHighlightTarget[index].active;
                default:
                    Debug.LogError("没有预料到的按钮类型！");
                    return false;
            }
        }

    }
}
