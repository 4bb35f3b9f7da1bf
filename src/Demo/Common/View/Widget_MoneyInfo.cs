/*
 * Shows the player's gold, shell, pearl and yuanbao totals, and opens the mall from each
 * currency's button. Start hooks each optional panel's child "button" to a mall call with its own
 * fixed argument and caches that panel's child "Label". It shows the yuanbao panel only when the
 * mall reports yuanbao support for the current charge type. Update then polls UserInfo each frame
 * and rewrites a label only when its value differs from the last one seen.
 */
using System;
using UnityEngine;
using Demo.Common.Model;
using Demo.Lib;

namespace Demo.Common.View
{
    public class Widget_MoneyInfo : MonoBehaviour
    {
        public GameObject gold;
        public GameObject shell;
        public GameObject preal;
        public GameObject yuanbao;
        private UILabel goldNum;
        private UILabel shellNum;
        private UILabel prealNum;
        private UILabel yuanbaoNum;

        /// <summary>
        /// Each cache starts at -1, so the first Update with a loaded Role writes every label
        /// unless a value is itself -1.
        /// </summary>
        private Int64 lastRoleGold = -1;
        private Int64 lastShell = -1;
        private Int64 lastPearlNum = -1;
        private Int64 lastYuanbaoNum = -1;

        void Start()
        {
            // Each currency panel is optional; a missing one leaves its label field null, and
            // Update checks for that before writing.
            if (gold != null)
            {
                UIEventListener.Get(gold.transform.Find("button").gameObject).onClick = showBuyGold;
                goldNum = gold.transform.Find("Label").GetComponent<UILabel>();
            }

            if (shell != null)
            {
                UIEventListener.Get(shell.transform.Find("button").gameObject).onClick = showBuyShell;
                shellNum = shell.transform.Find("Label").GetComponent<UILabel>();
            }
            if (preal != null)
            {
                UIEventListener.Get(preal.transform.Find("button").gameObject).onClick = showBuyPiFu;
                prealNum = preal.transform.Find("Label").GetComponent<UILabel>();
            }
            if (yuanbao != null)
            {
                UIEventListener.Get(yuanbao.transform.Find("button").gameObject).onClick = showBuyYuanBao;
                yuanbaoNum = yuanbao.transform.Find("Label").GetComponent<UILabel>();
            }
            // The panel is hidden first and re-enabled only when the charge type supports yuanbao,
            // so hidden is the default.
            yuanbao.SetActive(false);
            if (Window_Mall.isWithYuanBao(SdkConnect.SdkOthers.ChargeType()))
            {
                yuanbao.SetActive(true);
            }
        }

        void Update()
        {
            // Nothing is written until a Role exists; the caches stay at -1, so every label is
            // filled once the Role appears.
            if (UserInfo.Role == null) return;

            if (lastRoleGold != Demo.Common.Model.UserInfo.Role.Gold)
            {
                lastRoleGold = Demo.Common.Model.UserInfo.Role.Gold;
                if (goldNum != null)
                    goldNum.text = FormatOutput.ShowGold(Demo.Common.Model.UserInfo.Role.Gold, true);
            }

            if (lastShell != Demo.Common.Model.UserInfo.Role.shell)
            {
                lastShell = Demo.Common.Model.UserInfo.Role.shell;
                if (shellNum != null)
                    shellNum.text = FormatOutput.ShowYuanbao(Demo.Common.Model.UserInfo.Role.shell, true);
            }

            if (lastPearlNum != Demo.Common.Model.UserInfo.Role.pearl)
            {
                lastPearlNum = Demo.Common.Model.UserInfo.Role.pearl;
                if (prealNum != null)
                    prealNum.text = FormatOutput.ShowHuaFei(Demo.Common.Model.UserInfo.Role.pearl);
            }

            // Yuanbao is read from UserInfo.PCyuanbao rather than from Role, but it is formatted
            // the same way as pearls.
            if (lastYuanbaoNum != Demo.Common.Model.UserInfo.PCyuanbao)
            {
                lastYuanbaoNum = Demo.Common.Model.UserInfo.PCyuanbao;
                if (yuanbaoNum != null)
                    yuanbaoNum.text = FormatOutput.ShowHuaFei(Demo.Common.Model.UserInfo.PCyuanbao);
            }
        }

        private void showBuyGold(GameObject go)
        {
            Window_Mall.AutoShow(12, false);
        }

        private void showBuyShell(GameObject go)
        {
            Window_Mall.AutoShow(13, false);
        }

        private void showBuyPiFu(GameObject go)
        {
            Window_Mall.AutoShow(2, false);
        }
        private void showBuyYuanBao(GameObject go)
        {
            Window_Mall.AutoShow(10, false);
        }
    }
}
