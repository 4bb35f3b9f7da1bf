/*
 * Fills one row of a combo table. The row shows a caption built from the removal count, then six
 * labels. Label n shows the controller's GetRemoveMul result for index n and that same removal
 * count.
 */
using SOLMEREN.Common;
using GalveDor;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.DaNaoLongGong
{
    public class ComboItem : MonoBehaviour
    {
        public UILabel skill01;
        public UILabel skill02;
        public UILabel skill03;
        public UILabel skill04;
        public UILabel skill05;
        public UILabel skill06;
        public UILabel Desc;
               

        /// <summary>
        /// The same data.RemoveNum is used for every column. Only the first argument changes, from
        /// 1 through 6, in the same order as skill01 to skill06.
        /// </summary>
        public void SetItemInfo(Cfg_DNLG_Mul data)
        {
            TextAddFunc.SetText(Desc, data.RemoveNum + YLanguage.Translate("连消"));

            TextAddFunc.SetText(skill01, Singleton<DaNaoLongGongController>.Instance.GetRemoveMul(1, data.RemoveNum).ToString());
            TextAddFunc.SetText(skill02, Singleton<DaNaoLongGongController>.Instance.GetRemoveMul(2, data.RemoveNum).ToString());
            TextAddFunc.SetText(skill03, Singleton<DaNaoLongGongController>.Instance.GetRemoveMul(3, data.RemoveNum).ToString());
            TextAddFunc.SetText(skill04, Singleton<DaNaoLongGongController>.Instance.GetRemoveMul(4, data.RemoveNum).ToString());
            TextAddFunc.SetText(skill05, Singleton<DaNaoLongGongController>.Instance.GetRemoveMul(5, data.RemoveNum).ToString());
            TextAddFunc.SetText(skill06, Singleton<DaNaoLongGongController>.Instance.GetRemoveMul(6, data.RemoveNum).ToString());            
        }
    }
}
