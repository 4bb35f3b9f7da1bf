/*
 * Lobby mode-selection panel: when it starts, it binds four buttons' clicks straight to the
 * matching LobbyController handlers, so all four button objects must be assigned before Start
 * runs.
 */
using UnityEngine;

namespace SOLMEREN.Lobby
{
    public class ModeList : BasePanel
    {
        public GameObject Jingdian;
        public GameObject JingJiChang;
        public GameObject SmallGame;
        public GameObject Mall;

        public GameObject StockNum;
        public void Start()
        {
            UIEventListener.Get(Jingdian).onClick = Singleton<LobbyController>.Instance.OnJingdian;
            UIEventListener.Get(JingJiChang).onClick = Singleton<LobbyController>.Instance.OnJingJiChang;
            UIEventListener.Get(SmallGame).onClick = Singleton<LobbyController>.Instance.OnSmallGame;
            UIEventListener.Get(Mall).onClick = Singleton<LobbyController>.Instance.OnMall;
        }
    }
}
