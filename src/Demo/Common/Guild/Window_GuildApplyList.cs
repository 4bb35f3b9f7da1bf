/*
 * Shows a single guild-application list window, built from a prefab on first use and reused until
 * closed. Show creates or reuses the instance, sets the depth of its panels, then calls
 * SetContent, which rebuilds one row per application by cloning the hidden Item template. Only the
 * guild leader gets working agree and reject buttons. Each of those buttons carries its
 * application record, so OnAgree and OnRepulse can send a process request with that record's
 * applyId. The static instance field is the shared state: Close clears it so the next Show
 * rebuilds the window from the prefab.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using System.Collections.Generic;
using SOLMEREN.Lib;
using DevelopEngine;
using Demo.Common.View;
using GameObjectData = Demo.Lib.GameObjectData;

namespace Demo.Common.Guild
{
    public class Window_GuildApplyList : Window_Abs
    {   
        public GameObject BtnClose;
        public GameObject Item;
        public GameObject Empty;
        void Start()
        {
            // The delegate binds to the private Close(GameObject) overload, since onClick passes
            // the clicked object.
            UIEventListener.Get(this.BtnClose).onClick = Close;
        }
        private static GameObject instance = null;
        List<GameObject> cloneGameObject = new List<GameObject>();
        public static void Show(List<GuildApplyListRep> data)
        {
            if (instance == null)
            {               
                GameObject gmObj = ResManager.getOne().Load(ResKey.Common_Window_GuildApplyList, string.Empty);
                instance = (GameObject)GameObject.Instantiate(gmObj);
                instance.transform.parent = Lib.GOManager.getOne().Get("UI Root/Resolution", string.Empty).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }
            instance.transform.localPosition = Vector3.zero;
            // The window panel and the list's own scroll panel (Item's grandparent) are separate
            // UIPanels. Each takes its own depth from PanelDepth.getDepth() and the same
            // sortingOrder on every Show.
            instance.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
            GetOne().Item.transform.parent.parent.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
            GetOne().Item.transform.parent.parent.GetComponent<UIPanel>().sortingOrder = 400;
            GetOne().SetContent(data);
        }
        void SetContent(List<GuildApplyListRep> data)
        {

            // Rows from an earlier Show are destroyed first, so calling Show again with new data
            // replaces the list instead of adding to it.
            for (int i = 0; i < GetOne().cloneGameObject.Count; i++)
            {
                GameObject.Destroy(GetOne().cloneGameObject[i]);
            }
            cloneGameObject.Clear();

            for (int i = 0; i < data.Count; i++)
            {
                // Item is the template row. Clones are parented beside it under the same grid and
                // switched on, and the template itself is hidden afterward.
                GameObject clone = GameObject.Instantiate(Item);
                clone.transform.parent = Item.transform.parent;
                clone.transform.localScale = Vector3.one;
                clone.transform.localEulerAngles = Vector3.zero;
                clone.SetActive(true);
                cloneGameObject.Add(clone);
                clone.transform.Find("Cannon").GetComponent<UILabel>().text = data[i].mul + "倍";
                clone.transform.Find("UserInfo/Nick").GetComponent<UILabel>().text = data[i].nick;
                clone.transform.Find("UserInfo/Avtar").GetComponent<UISprite>().spriteName = data[i].headImg.ToString();
                // The vip sprite name joins "vip" and the level, e.g. level 3 gives "vip3". The
                // avatar sprite name is headImg as text.
                clone.transform.Find("UserInfo/Vip").GetComponent<UISprite>().spriteName = "vip" + data[i].vipLevel;

                // Compares the current guild's leader id with the logged-in role id. For any other
                // member no click handlers are attached and the reject button is hidden.
                if (MonoSingleton<GuildModel>.Instance.guildInfoRep.leaderUserId == Model.UserInfo.Role.Id)
                {
                    //是会长
                    clone.transform.Find("BtnRepulse").gameObject.SetActive(true);
                    // The application record is stored on each button so the shared handler can
                    // tell which row was pressed.
                    GameObjectData.Get(clone.transform.Find("BtnAgree").gameObject).SetValue(data[i]);
                    GameObjectData.Get(clone.transform.Find("BtnRepulse").gameObject).SetValue(data[i]);
                    UIEventListener.Get(clone.transform.Find("BtnAgree").gameObject).onClick = OnAgree;
                    UIEventListener.Get(clone.transform.Find("BtnRepulse").gameObject).onClick = OnRepulse;
                }
                else
                {
                    //不是会长
                    clone.transform.Find("BtnRepulse").gameObject.SetActive(false);
                }
            }
            Item.SetActive(false);
            // Asks the grid to lay out the new clones. Empty is the placeholder, shown only when
            // data has no entries.
            Item.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            if (data.Count > 0)
            {
                Empty.SetActive(false);
            }
            else
                Empty.SetActive(true);
        }
        public static Window_GuildApplyList GetOne()
        {
            if (instance == null)
            {
                return null;
            }

            // Returns null when no window is open, so callers other than Show must check the
            // result before using it.
            return instance.GetComponent<Window_GuildApplyList>();
        }
        public static void Close()
        {
            if (GetOne() != null)
            {
                GetOne().Close(null);
            }
        }
        void Close(GameObject go)
        {

            instance = null;
            GameObject.Destroy(this.gameObject);
        }
        void OnAgree(GameObject go)
        {
            GuildApplyListRep apply = (GuildApplyListRep)GameObjectData.Get(go).Data;
            // optType 1 accepts the application. OnRepulse sends the same request with optType 2.
            RequestSender.Send_CMD_GUILD_PROCESS_APPLY_REQ(new GuildProcApplyReq()
            {
                optType = 1,
                applyId = apply.applyId,
            });
        }
        void OnRepulse(GameObject go)
        {
            GuildApplyListRep apply = (GuildApplyListRep)GameObjectData.Get(go).Data;
            RequestSender.Send_CMD_GUILD_PROCESS_APPLY_REQ(new GuildProcApplyReq()
            {
                optType = 2,
                applyId = apply.applyId,
            });
        }
    }
}
