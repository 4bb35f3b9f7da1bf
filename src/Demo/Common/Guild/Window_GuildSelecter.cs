/*
 * Lists guilds from the model's rank list as selectable rows and shows details of the selected
 * guild. It also has buttons to search by name, create a guild or apply to the selected one. Show
 * creates or reuses the single instance, sets the depth of it and its scroll view, then
 * SetUIContent rebuilds rows from GuildModel.guildRankRepList and selects the first. Clicking a
 * row runs OnShowGiuldInfo, which moves the selection marker, fills the detail panel and records
 * guildId for OnApply. The search button only sends a request; nothing in this class reads the
 * reply.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using System.Collections.Generic;
using DG.Tweening;
using Demo.Common.Model;
using Demo.Common.View;
using SOLMEREN.Lib;
using DevelopEngine;

namespace Demo.Common.Guild
{
    public class Window_GuildSelecter : Window_Abs
    {
        private static GameObject instance = null;
        public GameObject BtnClose;
        public GameObject BtnSelecte;
        public UIInput InputSelecte;
        public GameObject GuildItem;
        public GameObject GuildInfo;
        public GameObject BtnCreate;
        public GameObject BtnApply;
        List<GameObject> CloneGameObject = new List<GameObject>();
        void Start()
        {
            UIEventListener.Get(this.BtnClose).onClick = Close;
            UIEventListener.Get(this.BtnSelecte).onClick = OnSelecte;
            UIEventListener.Get(this.BtnCreate).onClick = OnCreate;
            UIEventListener.Get(this.BtnApply).onClick = OnApply;
            // A positive guildId means the player already belongs to a guild, so apply and create
            // are hidden. Otherwise both keep their prefab state.
            if (MonoSingleton<GuildModel>.Instance.guildInfoRep.guildId > 0)
            {
                BtnApply.SetActive(false);
                BtnCreate.SetActive(false);
            }
        }
        /// <summary>
        /// Id of the selected row's guild, which is what OnApply sends. It is 0 until a row is
        /// selected.
        /// </summary>
        int guildId = 0;
        void OnApply(GameObject go)
        {
            GuildApplyReq req = new GuildApplyReq()
            {
                guildId = guildId,
            };
            RequestSender.Send_CMD_GUILD_APPLY_REQ(req);
        }
        void OnCreate(GameObject go)
        {
            // Opens the separate guild-creation window, and this window stays open.
            Window_CreateGuildPanel.Show();
        }
        void OnSelecte(GameObject go)
        {
            string guildName = InputSelecte.value;
            // Only an empty name is rejected with a toast. Any other text is sent as the search
            // name.
            if (guildName.Length > 0)
            {
                RequestSender.Send_CMD_GUILD_SEARCH_REQ(new GuildSearchReq()
                {
                    guildName = guildName,
                });
            }
            else
            {
                MessageToast.Show("请输入正确的公会名称再进行搜索", MessageToast.speed.normal, "[73BDEE]");
            }
        }

        public static void Show()
        {
            if (instance == null)
            {
               
                GameObject gmObj = ResManager.getOne().Load(ResKey.Common_Window_GuildSelecter, string.Empty);
                instance = (GameObject)GameObject.Instantiate(gmObj);
                instance.transform.parent = Lib.GOManager.getOne().Get("UI Root/Resolution", string.Empty).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }
            instance.transform.localPosition = Vector3.zero;
            instance.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
            // The scroll view under Body/Left is its own UIPanel, so it gets its own depth and the
            // same sortingOrder as the window.
            instance.transform.Find("Body/Left/ScrollView").GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
            instance.transform.Find("Body/Left/ScrollView").GetComponent<UIPanel>().sortingOrder = 400;
            MonoSingleton<GuildModel>.Instance.needShowGuild = false;
            GetOne().SetUIContent();
        }
        void SetUIContent()
        {
            List<GuildRankRep> data = MonoSingleton<GuildModel>.Instance.guildRankRepList;
            // Old rows are destroyed before rebuilding, so repeated Show calls show the model's
            // current list.
            if (CloneGameObject.Count > 0)
            {
                for (int i = 0; i < GetOne().CloneGameObject.Count; i++)
                {
                    GameObject.Destroy(GetOne().CloneGameObject[i]);
                }
                CloneGameObject.Clear();
            }
            foreach (GuildRankRep _guildRankRep in data)
            {
                GameObject clone = GameObject.Instantiate(GuildItem);
                clone.transform.parent = GuildItem.transform.parent;
                clone.transform.localPosition = Vector3.zero;
                clone.transform.localEulerAngles = Vector3.zero;
                clone.transform.localScale = Vector3.one;
                CloneGameObject.Add(clone);
                // Each row stores its GuildRankRep so the shared click handler can read back the
                // guild it belongs to.
                Lib.GameObjectData.Get(clone).SetValue(_guildRankRep);
                UIEventListener.Get(clone).onClick = OnShowGiuldInfo;
                clone.transform.Find("GuildInfo/LeaderNick").GetComponent<UILabel>().text = _guildRankRep.leaderNick;
                clone.transform.Find("GuildInfo/GuildName").GetComponent<UILabel>().text = _guildRankRep.guildName;
                // Member count is shown as current/maximum, e.g. playerNum 12 and maxNum 50 give
                // "12/50".
                clone.transform.Find("GuildInfo/GuildNum").GetComponent<UILabel>().text = _guildRankRep.playerNum + "/" + _guildRankRep.maxNum;
                clone.SetActive(true);
            }
            GuildItem.SetActive(false);
            GuildItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            // Selecting the first row fills the detail panel at once. With no rows, the panel
            // shows a placeholder name, blank fields and no apply button, and guildId keeps its
            // previous value.
            if (data.Count > 0)
            {
                OnShowGiuldInfo(CloneGameObject[0]);
            }
            else {
                GuildInfo.transform.Find("GuildName").GetComponent<UILabel>().text = "暂无公会信息";
                GuildInfo.transform.Find("Manifesto").GetComponent<UILabel>().text = string.Empty;
                GuildInfo.transform.Find("LeaderNick").GetComponent<UILabel>().text =  string.Empty;
                GuildInfo.transform.Find("GuildNum").GetComponent<UILabel>().text = string.Empty;
                BtnApply.SetActive(false);
            }
        }
        void OnShowGiuldInfo(GameObject go) {
            HideAll();
            go.transform.Find("Choose").gameObject.SetActive(true);
            GuildRankRep rep = (GuildRankRep)Lib.GameObjectData.Get(go).GetValue();
            guildId = rep.guildId;
            GuildInfo.transform.Find("GuildName").GetComponent<UILabel>().text = rep.guildName;
            GuildInfo.transform.Find("Manifesto").GetComponent<UILabel>().text = rep.xuanyan;
            GuildInfo.transform.Find("LeaderNick").GetComponent<UILabel>().text = rep.leaderNick;
            GuildInfo.transform.Find("GuildNum").GetComponent<UILabel>().text = rep.playerNum + "/" + rep.maxNum;
            // Apply is shown only when the player has no guild (guildId 0), and this is checked
            // again at every selection.
            if (MonoSingleton<GuildModel>.Instance.guildInfoRep.guildId == 0)
                BtnApply.SetActive(true);
            else
                BtnApply.SetActive(false);
        }
        void HideAll() {
            // Clears the Choose marker on every cloned row; the hidden template is not touched.
            foreach (GameObject go in CloneGameObject)
            {
                go.transform.Find("Choose").gameObject.SetActive(false);
            }
        }
        public static Window_GuildSelecter GetOne()
        {
            if (instance == null)
            {
                return null;
            }
            return instance.GetComponent<Window_GuildSelecter>();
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
    }
}
