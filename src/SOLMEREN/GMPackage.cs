/*
 * A debug panel that shows a rolling log of network packets. recordLog can run while the panel is
 * closed; it appends one NGUI-colored line per packet id to a static string. It skips id 0 and,
 * unless isAll is set, eight fixed ids. It keeps only the newest LIMIT_COUNT lines and sets
 * haveNew. While the panel is open, Update copies the log into its label whenever haveNew is set.
 * The buttons close the panel, clear the log, toggle isAll, copy the untagged text, or delete all
 * PlayerPrefs.
 */
using UnityEngine;

namespace SOLMEREN
{
    using SOLMEREN.Common.View;
    using SOLMEREN.Lib;

    public class GMPackage : BasePanel
    {
        /// <summary>
        /// Counts lines recorded since the last clear. It keeps growing past LIMIT_COUNT, and only
        /// the clear button resets it.
        /// </summary>
        public static int count = 0;
        public static bool isAll = false;

        public UILabel txtPackage;
        public UILabel txtNotLook;

        public static GMPackage instance;

        public static int LIMIT_COUNT = 28;

        /// <summary>
        /// NGUI color tags. btnCopyClick strips exactly these two tags and the "[-]" closer, so any
        /// tag changed here must still be stripped there.
        /// </summary>
        static string reqColor = "[0D51B0FF]";
        static string repColor = "[000000ff]";

        public static string allPackageLog = string.Empty;

        /// <summary>
        /// Static and true at first, so the panel shows lines recorded before it was opened.
        /// </summary>
        static bool haveNew = true;

        void Start()
        {
            // These lookups replace any Inspector references with the children at these paths.
            txtPackage = transform.Find("Scroll View/txtPackage").GetComponent<UILabel>();
            txtNotLook = transform.Find("btnDefault/Label").GetComponent<UILabel>();

            UIEventListener.Get(transform.Find("bg/btnClose").gameObject).onClick = btnCloseClick;
            UIEventListener.Get(transform.Find("btnClear").gameObject).onClick = btnClearClick;
            UIEventListener.Get(transform.Find("btnDefault").gameObject).onClick = btnDefaultClick;

            this.txtNotLook.text = isAll ? "所有" : "部分";

            UIEventListener.Get(transform.Find("btnCopy").gameObject).onClick = btnCopyClick;
            UIEventListener.Get(transform.Find("btnClearCache").gameObject).onClick = btnClearCacheClick;
        }

        void Update()
        {
            if (haveNew)
            {
                haveNew = false;
                refresh();
            }
        }

        public static void show()
        {
            instance = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GMPackagePanel) as GMPackage;
            instance.gameObject.SetActive(true);
        }

        void btnCloseClick(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this);
        }

        void btnClearClick(GameObject go)
        {
            allPackageLog = string.Empty;
            count = 0;
            refresh();
            MessageToast.Show("协议记录清理成功！");
        }

        void btnClearCacheClick(GameObject go)
        {
            // Deletes every PlayerPrefs key the app has, not only this panel's keys.
            PlayerPrefs.DeleteAll();
            MessageToast.Show("缓存数据清理成功！");
        }

        void btnDefaultClick(GameObject go)
        {
            isAll = !isAll;
            this.txtNotLook.text = isAll ? "所有" : "部分";
        }

        void btnCopyClick(GameObject go)
        {
            // The TextEditor is used only to put the plain text on the system clipboard through
            // SelectAll and Copy.
            TextEditor te = new TextEditor();
            te.text = allPackageLog.Replace(reqColor, string.Empty).Replace(repColor, string.Empty).Replace("[-]", string.Empty);
            te.SelectAll();
            te.Copy();
            MessageToast.Show("协议记录已复制到剪切板！");
        }

        public static void recordLog(Msg.PCK packid, int type = 1)
        {
            if (!isAll)
            {
                if (packid == Msg.PCK.ReportSendFishId || packid == Msg.PCK.CollisionFishReqId || packid == Msg.PCK.FireReqId || packid == Msg.PCK.FireRepId
                    || packid == Msg.PCK.ReportFireId || packid == Msg.PCK.HeartReqId || packid == Msg.PCK.HeartRepId || packid == Msg.PCK.ReportReconnectionId)
                {
                    return;
                }
            }
            // Id 0 is dropped even when isAll is set.
            if ((int)packid == 0)
            {
                return;
            }

            var str = string.Empty;
            // Type 1 gives the time the request color, and any other type gives it the reply
            // color. "hh" is a 12-hour clock and "ffff" adds four fraction digits. Example: type 2
            // with id 7 gives the reply color, the time, "[-] ", the reply color, "id=7 ", the
            // enum name and "[-]".
            str += (type == 1 ? reqColor : repColor) + System.DateTime.Now.ToString("hh:mm:ss:ffff") + "[-] " + repColor + "id=" + (int)packid + " " + packid.ToString() + "[-]";

            allPackageLog += str + "\n";
            count++;
            // Once over the limit, each new line drops the oldest one. The 29th line makes count
            // 29 and removes the first line, leaving 28, and every later line does the same.
            if (count > LIMIT_COUNT)
            {
                allPackageLog = allPackageLog.Substring(allPackageLog.IndexOf("\n") + 1);
            }
            haveNew = true;
        }

        public void refresh()
        {
            txtPackage.text = allPackageLog;
        }
    }
}
