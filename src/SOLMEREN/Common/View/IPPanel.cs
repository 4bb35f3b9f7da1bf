/*
 * A debug panel for viewing and changing the server endpoints held in Define. Start fills five
 * inputs from Define and, on first open, saves a snapshot of Define into the w fields. BtnN and
 * BtnW copy either the fixed n preset or that snapshot into the inputs only. Define changes only
 * when BtnConfirm writes all five inputs back and reconnects, or when BtnReloadCfg writes the
 * config bundle URL and reruns the config check. Each frame, Update shows Define's live values in
 * each input's "CValue" label, so the shown values and the edited text can differ.
 */
using SOLMEREN.Lib;
using SOLMEREN.Login;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.Common.View
{
    public class IPPanel : BasePanel
    {
        public GameObject BtnClose;
        public GameObject BtnConfirm;
        public GameObject BtnReloadCfg;
        public GameObject BtnN;
        public GameObject BtnW;

        /// <summary>
        /// Fixed preset that BtnN loads into the inputs; it takes effect only if Confirm is pressed
        /// afterwards.
        /// </summary>
        public static string nIp = "192.168.22.201";
        public static int nPort = 21001;
        public static string nDomain = "http://192.168.0.76:1325";
        public static string nChannelAddress = "http://192.168.0.10:8095";
        public static string nCfgAbUrl = string.Empty;

        public GameObject inputIp;
        public GameObject InputPort;
        public GameObject InputDomain;
        public GameObject InputChannelAddress;
        public GameObject InputCfgAbUrl;

        public static string wIp;
        /// <summary>
        /// -1 means no snapshot has been taken yet. These fields are static, so the snapshot from
        /// the first open survives closing and reopening the panel, and BtnW brings back the
        /// endpoints Define held at that moment.
        /// </summary>
        public static int wPort = -1;
        public static string wDomain;
        public static string wChannelAddress;
        public static string wCfgAbUrl;

        void Start()
        {
            {
                if (wPort == -1)
                {
                    wIp = Define.IP;
                    wPort = Define.Port;
                    wDomain = Define.WebService;
                    wChannelAddress = Define.ChannelAddress;
                    wCfgAbUrl = Define.CfgAbUrl;
                }

                inputIp.GetComponent<UIInput>().value = Define.IP;
                InputPort.GetComponent<UIInput>().value = Define.Port.ToString();
                InputDomain.GetComponent<UIInput>().value = Define.WebService;
                InputChannelAddress.GetComponent<UIInput>().value = Define.ChannelAddress;
                InputCfgAbUrl.GetComponent<UIInput>().value = Define.CfgAbUrl;

                UIEventListener.Get(BtnConfirm).onClick = OnConfirm;
                UIEventListener.Get(BtnReloadCfg).onClick = OnReloadCfg;

                UIEventListener.Get(BtnClose).onClick = OnCancel;

                UIEventListener.Get(BtnN).onClick = OnBtnN;
                UIEventListener.Get(BtnW).onClick = OnBtnW;
            }
        }

        /// <summary>
        /// Runs every frame and finds each label by name, so each input needs a child named
        /// "CValue" with a UILabel.
        /// </summary>
        void Update()
        {
            inputIp.transform.Find("CValue").GetComponent<UILabel>().SetText(Define.IP);
            InputPort.transform.Find("CValue").GetComponent<UILabel>().SetText(Define.Port.ToString());
            InputDomain.transform.Find("CValue").GetComponent<UILabel>().SetText(Define.WebService);
            InputChannelAddress.transform.Find("CValue").GetComponent<UILabel>().SetText(Define.ChannelAddress);
            InputCfgAbUrl.transform.Find("CValue").GetComponent<UILabel>().SetText(Define.CfgAbUrl);
        }

        void OnConfirm(GameObject button)
        {
            Define.IP = inputIp.GetComponent<UIInput>().value;
            // Text that is not a whole number throws FormatException here, after IP has been
            // written. The other fields and the reconnect are then skipped.
            Define.Port = System.Convert.ToInt32(InputPort.GetComponent<UIInput>().value);
            Define.WebService = InputDomain.GetComponent<UIInput>().value;
            Define.ChannelAddress = InputChannelAddress.GetComponent<UIInput>().value;
            Define.CfgAbUrl = InputCfgAbUrl.GetComponent<UIInput>().value;

            // Define is updated first, so the reconnect and the login config request run after the
            // new values are in place.
            SocketManager.Instance._ReConnect();
            Singleton<LoginController>.Instance.GetLoginConfigData();
            MessageToast.Show("修改成功");
        }

        void OnReloadCfg(GameObject button)
        {
            Define.CfgAbUrl = InputCfgAbUrl.GetComponent<UIInput>().value;
            // Clears Unity's cached AssetBundles before the check starts. The check runs as a
            // coroutine on this panel, so destroying or deactivating the panel stops it.
            Caching.ClearCache();
            StartCoroutine(ManagerRoot.Instance.CheckCfg());
            MessageToast.Show("配置重载成功");
        }

        void OnBtnN(GameObject button)
        {
            inputIp.GetComponent<UIInput>().value = nIp;
            InputPort.GetComponent<UIInput>().value = nPort.ToString();
            InputDomain.GetComponent<UIInput>().value = nDomain;
            InputChannelAddress.GetComponent<UIInput>().value = nChannelAddress;
            InputCfgAbUrl.GetComponent<UIInput>().value = nCfgAbUrl;

            MessageToast.Show("载入成功");
        }

        void OnBtnW(GameObject button)
        {
            inputIp.GetComponent<UIInput>().value = wIp;
            InputPort.GetComponent<UIInput>().value = wPort.ToString();
            InputDomain.GetComponent<UIInput>().value = wDomain;
            InputChannelAddress.GetComponent<UIInput>().value = wChannelAddress;
            InputCfgAbUrl.GetComponent<UIInput>().value = wCfgAbUrl;

            MessageToast.Show("载入成功");
        }

        void OnCancel(GameObject button)
        {
            UIManager.GetInstance.CloseWin(this);
        }

        public static void Show()
        {
            UIManager.GetInstance.PushPanel(UIPanelTypeEnum.IPPanel);
        }
    }
}
