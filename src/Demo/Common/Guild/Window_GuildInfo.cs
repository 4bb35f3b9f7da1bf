/*
 * Shows one guild's search result (name, manifesto and leader) in a single reusable window and
 * lets a player who has no guild apply to it. Show creates or reuses the instance, clears the
 * model's needShowGuild flag and passes the result to SetUIContent. SetUIContent fills the labels
 * and stores guildId for OnApply. Close clears the static instance, so the next Show instantiates
 * the prefab again.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using DG.Tweening;
using Demo.Common.Model;
using Demo.Common.View;
using SOLMEREN.Lib;
using DevelopEngine;

namespace Demo.Common.Guild
{
    public class Window_GuildInfo : Window_Abs
    {
        public GameObject BtnClose;
        public GameObject BtnApply;
        public GameObject GuildName;

        public GameObject Manifesto;
        public GameObject LeaderNick;

        void Start()
        {
            UIEventListener.Get(this.BtnClose).onClick = Close;
            UIEventListener.Get(this.BtnApply).onClick = OnApply;
            // A guildId of 0 in the model means the player is not in a guild, and only then is the
            // apply button shown. This is decided once, when Unity first calls Start.
            if (MonoSingleton<GuildModel>.Instance.guildInfoRep.guildId == 0)
                BtnApply.SetActive(true);
            else
                BtnApply.SetActive(false);
        }
        private static GameObject instance = null;

        /// <summary>
        /// Set by SetUIContent from the shown search result. OnApply sends this value, so it stays
        /// 0 until Show has run.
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
        public static void Show(GuildSearchRep data)
        {
            if (instance == null)
            {
       
                GameObject gmObj = ResManager.getOne().Load(ResKey.Common_Window_GuildInfo, string.Empty);
                instance = (GameObject)GameObject.Instantiate(gmObj);
                instance.transform.parent = Lib.GOManager.getOne().Get("UI Root/Resolution", string.Empty).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }
            instance.transform.localPosition = Vector3.zero;
            instance.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
            MonoSingleton<GuildModel>.Instance.needShowGuild = false;
            // Show runs SetUIContent right away, before Unity calls Start on a new instance, so
            // guildId is filled before the apply button gets its handler.
            GetOne().SetUIContent( data);
        }
        void SetUIContent(GuildSearchRep data)
        {
            guildId = data.guildId;
            LeaderNick.GetComponent<UILabel>().text = data.leaderNick;
            Manifesto.GetComponent<UILabel>().text = data.xuanyan;
            GuildName.GetComponent<UILabel>().text = data.guildName;

        }
        public static Window_GuildInfo GetOne()
        {
            if (instance == null)
            {
                return null;
            }
            return instance.GetComponent<Window_GuildInfo>();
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
