/*
 * Opens a single reusable window where the player types a nickname and sends a guild invite for
 * it. Show only creates the window or raises its depth; the input is read when the submit button
 * is pressed. Close clears the static instance, so a later Show loads the prefab again.
 */
using UnityEngine;
using Demo.Lib;
using DG.Tweening;
using Demo.Common.Model;
using Demo.Common.View;
using SOLMEREN.Lib;
using Demo.Common.Network;

namespace Demo.Common.Guild
{
    public class Window_GuildInvitedPlayer : Window_Abs
    {
        private static GameObject instance = null;
        public GameObject BtnClose;
        public UIInput nick;
        public GameObject BtnSubmit;
        void Start()
        {
            UIEventListener.Get(this.BtnClose).onClick = Close;
            UIEventListener.Get(this.BtnSubmit).onClick = onBtnSubmit;

        }
        public static void Show()
        {
            if (instance == null)
            {            
                GameObject gmObj = ResManager.getOne().Load(ResKey.Common_Window_GuildInvitedPlayer, string.Empty);
                instance = (GameObject)GameObject.Instantiate(gmObj);
                instance.transform.parent = Lib.GOManager.getOne().Get("UI Root/Resolution", string.Empty).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }
            instance.transform.localPosition = Vector3.zero;
            // Each Show takes a fresh depth from PanelDepth.getDepth(), even when the window
            // already exists.
            instance.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
        }
        public static Window_GuildInvitedPlayer GetOne()
        {
            if (instance == null)
            {
                return null;
            }
            return instance.GetComponent<Window_GuildInvitedPlayer>();
        }
        public static void Close()
        {
            if (GetOne() != null)
            {
                GetOne().Close(null);
            }
        }
        /// <summary>
        /// Clearing instance before destroying lets GetOne return null at once, because Destroy
        /// takes effect later in the frame.
        /// </summary>
        private void Close(GameObject go)
        {

            instance = null;
            GameObject.Destroy(this.gameObject);
        }

        void onBtnSubmit(GameObject go)
        {
            string nicks = nick.value;
            // Only an empty input is rejected with a toast. Any non-empty text, including spaces
            // only, is sent unchanged as the nickname.
            if (nicks.Length > 0)
            {
                RequestSender.Send_CMD_GUILD_INVITE_REQ(new GuildInviteReq()
                {
                    nick = nicks,
                });
            }
            else
            {
                MessageToast.Show("请输入正确的玩家昵称进行邀请", MessageToast.speed.normal, "[73BDEE]");
            }
        }
    }
}
