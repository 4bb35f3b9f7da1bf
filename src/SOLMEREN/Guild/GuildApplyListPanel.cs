/*
 * Lists pending guild join applications as clones of a template row. The guild leader also gets
 * agree and reject buttons on each row. Show pushes the panel through UIManager the first time and
 * keeps it in a static instance, then SetContent rebuilds every row from the response. Closing
 * clears the instance, so the next Show pushes a fresh panel. Each button sends a process request
 * carrying the application id that was bound to that button.
 */
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using Msg;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Newbie;
namespace SOLMEREN.Guild
{
    public class GuildApplyListPanel : BasePanel
    {
        public GameObject BtnClose;



        public GameObject Item;

        public GameObject Empty;

        private List<GameObject> cloneGameObject = new List<GameObject>();
        /// <summary>
        /// Non-null only while the panel is open. Close(GameObject) resets it.
        /// </summary>
        private static GuildApplyListPanel instance = null;

        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = Close;



        }

        public static void Show(GuildApplyListRep data)
        {
            if (instance == null)
            {
                instance = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GuildApplyList, true, true) as GuildApplyListPanel;
            }
            GetOne().SetContent(data);
        }
        void SetContent(GuildApplyListRep data)
        {
            // Rows from the previous call are destroyed first, so repeated Show calls replace the
            // list instead of stacking rows.
            for (int i = 0; i < GetOne().cloneGameObject.Count; i++)
            {
                Destroy(GetOne().cloneGameObject[i]);
            }
            cloneGameObject.Clear();
            for (int i = 0; i < data.List.Count; i++)
            {
                GameObject chibang = GameObject.Instantiate(Item);
                chibang.transform.parent = Item.transform.parent;
                chibang.transform.localScale = Vector3.one;
                chibang.transform.localEulerAngles = Vector3.zero;
                TweenScale ts = chibang.GetComponent<TweenScale>();
                if (ts != null)
                {
                    // Rows scale in one after another. Row i starts after i * 0.1 s and runs 0.5
                    // s, so the fifth row (i = 4) starts at 0.4 s.
                    ts.delay = i * 0.1f;
                    ts.duration = 0.5f;
                }
                chibang.SetActive(true);
                cloneGameObject.Add(chibang);
                chibang.transform.Find("Cannon").GetComponent<UILabel>().text = data.List[i].Mul + YLanguage.Translate("倍");
                chibang.transform.Find("UserInfo/Nick").GetComponent<UILabel>().text = data.List[i].Nick;
                chibang.transform.Find("UserInfo/Avtar").GetComponent<UISprite>().spriteName = data.List[i].AvatarID.ToString();
                chibang.transform.Find("UserInfo/Vip").GetComponent<UISprite>().spriteName = "vip" + data.List[i].VipLevel;
                // Only the leader, whose user id matches LeaderUserId, gets working buttons. Both
                // buttons store the row's GuildApplyInfo so the handlers can read it back from the
                // clicked object.
                if (GuildModel.Instance.guildInfoRep.LeaderUserId == UserInfoModel.Instance.Id)
                {
                    chibang.transform.Find("BtnRepulse").gameObject.SetActive(true);
                    GameObjectData.Get(chibang.transform.Find("BtnAgree").gameObject).SetValue(data.List[i]);
                    GameObjectData.Get(chibang.transform.Find("BtnRepulse").gameObject).SetValue(data.List[i]);
                    UIEventListener.Get(chibang.transform.Find("BtnAgree").gameObject).onClick = OnAgree;
                    UIEventListener.Get(chibang.transform.Find("BtnRepulse").gameObject).onClick = OnRepulse;

                }
                else
                {
                    chibang.transform.Find("BtnRepulse").gameObject.SetActive(false);
                }
            }
            // The template is hidden, and the grid repositions the clones on its next update.
            Item.SetActive(false);
            Item.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            if (data.List.Count > 0)
            {
                Empty.SetActive(false);
            }
            else
            {
                Empty.SetActive(true);
            }
            
        }

        public static GuildApplyListPanel GetOne()
        { return instance; }
        /// <summary>
        /// Calling this is harmless when the panel is not open.
        /// </summary>
        public static void Close()
        {
            if (GetOne() != null)
            {
                GetOne().Close(null);
            }
        }
        private void Close(GameObject go)
        {
            instance = null;
            UIManager.GetInstance.CloseWin(this, false);

        }
        private void OnAgree(GameObject go)
        {
            // Reads back the GuildApplyInfo that SetContent bound to this button.
            GuildApplyInfo data = GameObjectData.Get(go).Data as GuildApplyInfo;
            GuildProcessApplyReq Data = new GuildProcessApplyReq();
            Data.OptType = 1;//同意
            Data.ApplyId = data.ApplyId;
            GuildNet.Instance.Send_CMD_GUILD_PROCESS_APPLY_REQ(Data);
        }
        private void OnRepulse(GameObject go)
        {
            GuildApplyInfo data = GameObjectData.Get(go).Data as GuildApplyInfo;
            GuildProcessApplyReq Data = new GuildProcessApplyReq();
            Data.OptType = 2;//拒绝
            Data.ApplyId = data.ApplyId;
            GuildNet.Instance.Send_CMD_GUILD_PROCESS_APPLY_REQ(Data);
        }
    }
}
