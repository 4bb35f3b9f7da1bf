/*
 * Lists titles in two tabs, permanent and limited, each row cloned from the UserTitleItem
 * template. The tab handlers set status and mark the chosen tab. SetInfo then rebuilds every row
 * from the UserTitleModel dictionary for that tab. It matches each configured title against the
 * player's owned list to show BtnUse for the equipped title, BtnChange for other owned ones and
 * BtnEnabled for titles not owned. Pressing BtnChange sends the title ID through UserTitleNet, and
 * the server reply leads UserTitleController to call SetInfo again.
 */
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.UserInfo;
using Msg;
using GalveDor;


namespace SOLMEREN.UserTitle
{
	public class UserTitlePlane : BasePanel
	{
        public UnityEngine.GameObject zhezhao;
        public UnityEngine.GameObject BtnClose;
        public UnityEngine.GameObject BtnForever;
        public UnityEngine.GameObject BtnLimit;
        public UnityEngine.GameObject UserTitleItem;

        int status; //0永久 1限时

        List<UnityEngine.GameObject> UserTitleItems = new List<UnityEngine.GameObject>();

        public UserTitlePlane()
		{	
		}


		public void Start()
		{
			UIEventListener.Get(BtnClose).onClick = OnClose;
            UIEventListener.Get(BtnForever).onClick = OnForever;
            UIEventListener.Get(BtnLimit).onClick = OnLimit;
		}

        /// <summary>
        /// Public so UserTitleController can open the panel on this tab; the argument is not used.
        /// </summary>
        public void OnForever(UnityEngine.GameObject go)
        {
            status = 0;
            setContent(true);
        }

        void OnLimit(UnityEngine.GameObject go)
        {
            status = 1;
            setContent(false);
        }

        /// <summary>
        /// Only toggles the two Choose markers before rebuilding; which list is shown comes from
        /// status, which the caller must set first.
        /// </summary>
        public void setContent(bool isForever)
        {
            BtnForever.transform.Find("Choose").gameObject.SetActive(isForever);
            BtnLimit.transform.Find("Choose").gameObject.SetActive(!isForever);
            SetInfo();
        }

        /// <summary>
        /// Reads the TitleID that SetInfo stored on the button; the cast expects the int stored
        /// there.
        /// </summary>
        void OnSubmit(UnityEngine.GameObject go)
        {
            int TitleID = (int)Lib.GameObjectData.Get(go).GetValue();
            UserTitleNet.Instance.SendChangeTitle(TitleID);
            Common.View.ClickMonitor.recordClick(Common.View.ClickMonitorType.gameHall_GoldPig);
        }

        /// <summary>
        /// Destroys earlier rows before rebuilding, so a repeat call after a change reply replaces
        /// the list rather than adding to it.
        /// </summary>
        public void SetInfo()
        {
            foreach (UnityEngine.GameObject go in UserTitleItems)
            {
                Destroy(go.gameObject);
            }
            UserTitleItems.Clear();

            Dictionary<int, Cfg_Title> userTitle = new Dictionary<int, Cfg_Title>();
            // status starts at 0 and the tab handlers only ever set it to 0 or 1.
            if (status == 0)
            {
                userTitle = UserTitleModel.Instance.userTitle0;
            }
            else if (status == 1)
            {
                userTitle = UserTitleModel.Instance.userTitle1;
            }

            UserTitleInfoRep userTitleInfo = UserTitleModel.Instance.UserTitleInfo;

            foreach (KeyValuePair<int, Cfg_Title> userTileKV in userTitle)
            {
                UnityEngine.GameObject go = (UnityEngine.GameObject)Instantiate(UserTitleItem);
                go.transform.SetParent(UserTitleItem.transform.parent);
                go.transform.localScale = UnityEngine.Vector3.one;

                go.transform.Find("UserTitle").gameObject.GetComponent<UISprite>().spriteName = "userTitle_" + userTileKV.Value.ImgID;
                go.transform.Find("LabelDesc").gameObject.GetComponent<UILabel>().SetText(userTileKV.Value.TitleRequir);

                bool isHave = false;
                // All three buttons start hidden, and the checks below turn on exactly one per
                // row.
                go.transform.Find("BtnUse").gameObject.SetActive(false);
                go.transform.Find("BtnChange").gameObject.SetActive(false);
                go.transform.Find("BtnEnabled").gameObject.SetActive(false);

                // Default value for the limited tab: configured hours divided by 24 with integer
                // division, so 72 gives 3 and 30 gives 1.
                int hour = userTileKV.Value.LimitHours / 24;

                foreach (UserTitleInfo userTitleKV in userTitleInfo.UserTitleList)
                {
                    if(userTileKV.Value.TitleID == userTitleKV.TitleID)
                    {
                        //已拥有
                        isHave = true;
                        if (userTileKV.Value.TitleID == UserInfoModel.Instance.UserInfo.TitleId)
                        {
                            //已装备
                            go.transform.Find("BtnUse").gameObject.SetActive(true);
                            // For the equipped title, the configured value is replaced by the
                            // owned entry's LimitTime. int.Parse requires that to be an integer
                            // string and throws FormatException otherwise.
                            hour = int.Parse(userTitleKV.LimitTime);

                        }
                        else
                        { 
                            //未装备
                            go.transform.Find("BtnChange").gameObject.SetActive(true);
                            UIEventListener.Get(go.transform.Find("BtnChange").gameObject).onClick = OnSubmit;
                            Lib.GameObjectData.Get(go.transform.Find("BtnChange").gameObject).SetValue(userTileKV.Value.TitleID);
                        }
                        // Stops at the first owned entry with a matching TitleID.
                        break;
                    }
                }

                if (!isHave)
                {
                    //未拥有
                    go.transform.Find("BtnEnabled").gameObject.SetActive(true);
                }

                // The permanent tab shows config message 13000002 instead of a duration; the
                // limited tab shows the day count followed by "天".
                if (status == 0)
                {
                    go.transform.Find("LabelTime").gameObject.GetComponent<UILabel>().SetText(CfgModel.Instance.GetErrMsg(13000002));
                }
                else if (status == 1)
                {
                    go.transform.Find("LabelTime").gameObject.GetComponent<UILabel>().SetText(hour + "天");
                }

                UserTitleItems.Add(go);
                go.SetActive(true);

            }
            // The template is hidden after cloning, and the grid is told to reposition so the new
            // rows are laid out.
            UserTitleItem.gameObject.SetActive(false);
            UserTitleItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }

		


        void OnClose(UnityEngine.GameObject go)
		{
            UIManager.GetInstance.CloseWin(this, false);
            Common.View.ClickMonitor.recordClick(Common.View.ClickMonitorType.gameHall_SmallGame);
        }

		/// <summary>
		/// Clears the controller's reference so its refresh calls stop reaching this panel.
		/// </summary>
		public override void OnExit()
		{
            UserTitleController.Instance.CancelPanel();
		}
	}
}
