/*
 * Drives a tabbed reward panel with four left-side tabs. Each click re-runs ShowContent, which
 * tags the tab buttons with their YYLobbyType, highlights the chosen one and fills either the
 * fixed three-slot starter gift view or a list cloned from the rewardItem template. Reward
 * progress comes from YYModel and UserInfoMoreModel. The panel only decides each row's button
 * state by comparing the row key with the player's progress and a claimed list, and claims go out
 * as YYNet requests. A second panel in the file reads a code from an input field and sends it as a
 * redemption request.
 */
using Demo.Common.Network;
using Demo.Lib;
using System;
using System.Collections.Generic;
using UnityEngine;
using Msg;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.UserInfo;

namespace SOLMEREN.YY
{
    /// <summary>
    /// 游游
    /// </summary>
    public class YYPanel : BasePanel
    {
        public YYLobbyType showType = YYLobbyType.newPlayer;
        public GameObject closeBtn;

        public GameObject LeftScroll; //左侧滚动菜单
        public GameObject contentType1; //显示为登录送礼的父级
        public GameObject contentType2;//右侧列表容器
        public GameObject[] newBtn; // 新手领取按钮
        public GameObject[] leftBtns;
        public GameObject[] newIcons;
        public GameObject[] newIconNames;

        public GameObject rewardItem;

        public GameObject downLoad;

        /// <summary>
        /// Static reference that OnClose sets back to null; this class never assigns it anything
        /// else.
        /// </summary>
        public static GameObject instance = null;

        /// <summary>
        /// Holds the last tab passed to Show and, being static, survives closing and reopening the
        /// panel.
        /// </summary>
        public static YYLobbyType lastType = YYLobbyType.newPlayer; //默认为新手

        private static List<YYRewardConfig> yyconfig = null; //配置表内容
        // 游游用户的信息

        private static YYUserInfo yyUserInfo = new YYUserInfo();

        private int currentOpenItemId;

        private static string newPlayer = string.Empty;

        public YYPanel()
        {
        }

        private List<GameObject> cloneGameObject = new List<GameObject>();

        /// <summary>
        /// All four tabs share one handler, which finds the clicked tab's type from the value
        /// ShowContent stores on each button. So a tab click only maps to a type after ShowContent
        /// has run once.
        /// </summary>
        private void Start()
        {
            UIEventListener.Get(leftBtns[0]).onClick = OnExchangeBtn; //新手
            UIEventListener.Get(leftBtns[1]).onClick = OnExchangeBtn; //登陆
            UIEventListener.Get(leftBtns[2]).onClick = OnExchangeBtn; //炮倍
            UIEventListener.Get(leftBtns[3]).onClick = OnExchangeBtn; //等级

            UIEventListener.Get(newBtn[0]).onClick = OnCommitNewBtn;

            UIEventListener.Get(closeBtn).onClick = OnClose;

            UIEventListener.Get(downLoad).onClick = OnDownLoad;
        }

        /// <summary>
        /// Records the type in the static lastType before drawing, and falls back to the starter
        /// tab when called with no argument.
        /// </summary>
        public void Show(YYLobbyType type = YYLobbyType.newPlayer)
        {
            lastType = type;
            ShowContent(type);
        }

        /// <summary>
        /// 显示具体的内容
        /// </summary>
        private void ShowContent(YYLobbyType t)
        {
            // The tags are rewritten on every call so that currentItemBtn and OnExchangeBtn can
            // recover each button's type, and they must be in place before the highlight step
            // below.
            GameObjectData.Get(leftBtns[0]).SetValue(YYLobbyType.newPlayer);
            GameObjectData.Get(leftBtns[1]).SetValue(YYLobbyType.login);
            GameObjectData.Get(leftBtns[2]).SetValue(YYLobbyType.paobei);
            GameObjectData.Get(leftBtns[3]).SetValue(YYLobbyType.yyLevel);

            currentItemBtn(t); //高亮当前选中的活动按钮

            // Both content areas and both starter buttons are hidden first, so only the case below
            // turns back on what it needs.
            contentType1.SetActive(false);
            contentType2.SetActive(false);
            newBtn[0].SetActive(false);
            newBtn[1].SetActive(false);

            //新手
            switch (t)
            {
                case YYLobbyType.newPlayer:
                    contentType1.SetActive(true);
                    var itemList = YYModel.Instance.lstNewPlayer;
                    // Fills exactly three slots, so lstNewPlayer needs at least three entries and
                    // newIcons and newIconNames at least three objects each.
                    for (int i = 0; i < 3; i++)
                    {
                        newIcons[i].GetComponent<UISprite>().spriteName = CfgModel.Instance.GetItemPic(itemList[i].itemId);
                        var itemConfig = CfgModel.Instance.GetCfgItem(itemList[i].itemId);
                        // NGUI color tags wrap the item name and the x-prefixed count separately,
                        // so each is shown in its own color.
                        newIconNames[i].GetComponent<UILabel>().text = "[FCFFE0FF]" + itemConfig.ItemName + "[-]  [F5FF59FF]x" + itemList[i].itemNum + "[-]";
                    }

                    // One means the starter gift can be claimed, so the claim button is shown; any
                    // other value shows newBtn[1] in its place.
                    if (YYModel.Instance.newPlayerRewardGet == 1)
                    {
                        newBtn[0].SetActive(true);
                    }
                    else
                    {
                        newBtn[1].SetActive(true);
                    }

                    break;

                case YYLobbyType.login:
                    contentType2.SetActive(true);
                    // Login rows are judged by day counters rather than a claimed list, so an
                    // empty string is passed only to give Split a non-null input.
                    setListData(YYModel.Instance.loginList, 0, "");
                    break;

                case YYLobbyType.paobei:
                    contentType2.SetActive(true);
                    setListData(YYModel.Instance.paopeiList, 1, YYModel.Instance.multipleRewardGet);
                    break;

                case YYLobbyType.yyLevel:
                    contentType2.SetActive(true);
                    setListData(YYModel.Instance.yyLevelList, 2, YYModel.Instance.yyLevelRewardGet);
                    break;

                default:
                    break;
            }
        }



        /// <summary>
        /// 显示列表数据
        /// </summary>
        private void setListData(Dictionary<int, string> data, int whichType, string get)
        {
            // The claimed string is split on '|' into keys that are compared as text with each row
            // key, so "100|300" marks rows 100 and 300 as claimed.
            string[] getArr = get.Split('|');

            // Clones from the previous tab are destroyed first so that switching tabs does not
            // stack rows.
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                GameObject.Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();

            foreach (KeyValuePair<int, string> keyValuePair in data)
            {
                // Each row is a copy of the template placed under the same parent, so the UIGrid
                // repositioned below lays it out with its siblings.
                GameObject go = (GameObject)GameObject.Instantiate(rewardItem);
                go.transform.parent = rewardItem.transform.parent;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);
                cloneGameObject.Add(go);
                go.GetComponent<YYItem>().showType(whichType); //暂时用不着 如果修改了 行列布局可能会用

                switch (whichType)
                {
                    // Row state is 0 when the key is beyond the total login days, 2 when it is
                    // within leijiLoginRewardGet, and 1 otherwise. With 5 days and 3 claimed, rows
                    // 2, 4 and 6 get 2, 1 and 0.
                    case 0: //登录
                        //登录条件不满足
                        if (keyValuePair.Key > YYModel.Instance.leijiLoginDays)
                        {
                            go.GetComponent<YYItem>().showBtn(0); //获取不可用状态
                        }
                        else if (keyValuePair.Key <= YYModel.Instance.leijiLoginDays)
                        {//条件已经满足
                            if (keyValuePair.Key <= YYModel.Instance.leijiLoginRewardGet) //已经领取的
                            {
                                go.GetComponent<YYItem>().showBtn(2);
                            }
                            else
                            {
                                go.GetComponent<YYItem>().showBtn(1);
                            }
                        }
                        break;

                    // Uses the same three states, with CurMultiple as progress and the split
                    // string as the claimed set. With CurMultiple 500 and "100" claimed, rows 100,
                    // 400 and 1000 get 2, 1 and 0.
                    case 1: //炮倍
                        int curBeishu = UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple;
                        if (keyValuePair.Key > curBeishu) //炮倍条件不满足
                        {
                            go.GetComponent<YYItem>().showBtn(0);
                        }
                        else if (keyValuePair.Key <= curBeishu)
                        {//条件已经满足
                            if (Array.IndexOf(getArr, keyValuePair.Key.ToString()) != -1)
                            {
                                go.GetComponent<YYItem>().showBtn(2);
                            }
                            else
                            {
                                go.GetComponent<YYItem>().showBtn(1);
                            }
                        }
                        break;

                    // Compares row keys with yyLevel and looks claims up in the split
                    // yyLevelRewardGet string, the same way as case 1.
                    case 2: //vip
                        if (keyValuePair.Key > YYModel.Instance.yyLevel)
                        {
                            go.GetComponent<YYItem>().showBtn(0); //VIP不满足
                        }
                        else if (keyValuePair.Key <= YYModel.Instance.yyLevel)
                        {//条件已经满足
                            if (Array.IndexOf(getArr, keyValuePair.Key.ToString()) != -1)
                            {
                                go.GetComponent<YYItem>().showBtn(2);
                            }
                            else
                            {
                                go.GetComponent<YYItem>().showBtn(1);
                            }
                        }
                        break;
                }
                // Value and key are handed to the row after its button state is set, whatever
                // whichType was.
                go.GetComponent<YYItem>().showData(keyValuePair.Value);
                go.GetComponent<YYItem>().setDetailNum(keyValuePair.Key);
            }

            // The template is hidden after cloning so only the copies show. It stays in the
            // hierarchy as the source for the next call.
            rewardItem.SetActive(false);
            rewardItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            FuWei();
        }

        /// <summary>
        /// 高亮当前选中的左侧按钮
        /// </summary>
        /// <param name="itemId"></param>
        private void currentItemBtn(YYLobbyType itemId)
        {
            // Turns on the child named current on the matching button and turns it off on the
            // rest. Every button needs that child, and the cast relies on the tags ShowContent
            // writes.
            foreach (GameObject go in leftBtns)
            {
                if ((YYLobbyType)GameObjectData.Get(go).GetValue() == itemId)
                {
                    go.transform.Find("current").gameObject.SetActive(true);
                }
                else
                {
                    go.transform.Find("current").gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 列表复位
        /// </summary>
        private void FuWei()
        {
            // Sends the list container back to a fixed local position through a SpringPanel,
            // adding the component if it is absent, so a rebuilt list starts from the same scroll
            // place.
            SpringPanel spr = contentType2.GetComponent<SpringPanel>();
            if (spr == null)//有些不需要挂载
            {
                spr = contentType2.AddComponent<SpringPanel>();
            }
            spr.target = new Vector3(34, -90, 0);//localposition
            spr.enabled = true;
        }

        private void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }

        private void OnDownLoad(GameObject go)
        {
            // Opens a fixed web page in the system browser through Unity.
            Application.OpenURL("http://wan.yy.com/yygame.html");
        }

        private void OnExchangeBtn(GameObject go)
        {
            // Passes the clicked button's stored type back through Show, so lastType and the
            // highlight update as if Show had been called directly.
            Show((YYLobbyType)GameObjectData.Get(go).GetValue());
        }

        /// <summary>
        /// 领取新手礼包
        /// </summary>
        /// <param name="go"></param>
        private void OnCommitNewBtn(GameObject go)
        {
            // Only sends the claim request. This handler does not redraw, so the starter buttons
            // keep their state until ShowContent runs again.
            YYNet.Instance.GetYYNewPlayerRewardReq();
        }
    }

    /// <summary>
    /// 兑换码领取面板
    /// </summary>
    public class YYWxPanel : BasePanel
    {
        public GameObject closeBtn;
        public GameObject commitBtn;
        public GameObject boxCol;//领取CDk
        public GameObject bagTip;//tip提示

        public GameObject inputKey; //兑换码

        public YYWxPanel()
        {
        }

        /// <summary>
        /// Wires close, submit and hover. Hovering boxCol shows bagTip and moving off hides it.
        /// </summary>
        private void Start()
        {
            UIEventListener.Get(closeBtn).onClick = OnClose;
            UIEventListener.Get(commitBtn).onClick = OnCommitCdk;
            UIEventListener.Get(boxCol).onHover = OnHover;
        }

        public void ShowContent()
        {
        }

        private void OnClose(GameObject go)
        {
            Destroy(gameObject);
        }

        private void OnHover(GameObject go, bool ish)
        {
            if (ish)
            {
                bagTip.SetActive(true);
            }
            else
            {
                bagTip.SetActive(false);
            }
        }

        /// <summary>
        /// 领取CDK 兑换码
        /// </summary>
        /// <param name="go"></param>
        private void OnCommitCdk(GameObject go)
        {
            string Cdk = inputKey.GetComponent<UIInput>().value;
            // Only an exactly empty field is skipped. Anything else, spaces included, is sent as
            // typed.
            if (Cdk == string.Empty)
                return;

            YYNet.Instance.RedeemCodeReq(Cdk);
        }
    }
}
