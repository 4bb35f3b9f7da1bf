/*
 * Slides the info panel in and out with its TweenPosition and shows a summary of ChouJiangModel
 * values there. Start registers the button with ChouJiangController and draws the summary.
 * canClick blocks toggles until a slide finishes; infoPlayOnFinished then hides the panel, or
 * starts autoHide, which slides it back after 5 s. Clicking the panel asks ChouJiangController to
 * refresh unless NewbieGuide.newbieTips returns true.
 */
using SOLMEREN.Common.View;
using SOLMEREN.Newbie;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.GameBuyu
{
    public class ChouJiangButton : MonoBehaviour
    {
        public GameObject btnChouJiang;
        public Transform info;
        public GameObject teXiao;
        private TweenPosition tp;
        /// <summary>
        /// Starts true because the panel begins hidden.
        /// </summary>
        private bool isHide = true;
        private int type = 1;
        private bool canClick = true;
        private float inOutTime = .5f;

        public void Start(){
            Singleton<ChouJiangController>.Instance.setShouJiangButton(this);
            UIEventListener.Get(btnChouJiang.gameObject).onClick = btnChouJiangClick;
            UIEventListener.Get(info.gameObject).onClick = infoClick;
            tp = info.GetComponent<TweenPosition>();
            tp.duration = inOutTime;
            EventDelegate.Add(tp.onFinished, infoPlayOnFinished);
            showJiangChi(false);
        }

        /// <summary>
        /// A pending autoHide is stopped so it cannot toggle the panel again. The effect shows only
        /// while opening and only when caiJinType is above zero.
        /// </summary>
        public void btnChouJiangClick(GameObject go){
            if (!canClick)
            {
                return;
            }
            canClick = false;
            StopCoroutine("autoHide");
            if (isHide)
            {
                tp.PlayForward();
                info.Find("needHide").gameObject.SetActive(true);
                info.gameObject.SetActive(true);
            }
            else
            {
                tp.PlayReverse();
            }
            isHide = !isHide;
            showTeXiao(!isHide && Singleton<ChouJiangModel>.Instance.caiJinType>0);
        }

        private void infoPlayOnFinished()
        {
            canClick = true;
            if (isHide)
            {
                info.Find("needHide").gameObject.SetActive(false);
                info.gameObject.SetActive(false);
            }
            else
            {
                StartCoroutine("autoHide");
            }
        }

        private System.Collections.IEnumerator autoHide()
        {
            yield return new WaitForSeconds(5);
            btnChouJiangClick(null);
        }

        private void infoClick(GameObject go)
        {
            if (NewbieGuide.newbieTips())
            {
                return;
            }
            Singleton<ChouJiangController>.Instance.refresh();
        }

        /// <summary>
        /// The pool figure is capped at tier 6's requirement, so caiJin 12000 against 10000 shows
        /// 10000. fish is capped at fishNeed: fish 40 of 100 draws 0.4 and "40/100", while fish at
        /// or past fishNeed shows the tips label instead. With isMustOut a hidden panel slides out,
        /// still subject to the canClick check.
        /// </summary>
        public void showJiangChi(bool isMustOut=false)
        {
            int jiangChi = System.Math.Min(Singleton<ChouJiangModel>.Instance.caiJin, Singleton<ChouJiangModel>.Instance.getCfgTypeNeedGold(6));
            int fishNeed = System.Math.Min(Singleton<ChouJiangModel>.Instance.fishNeed, Singleton<ChouJiangModel>.Instance.fish);
            if (fishNeed < Singleton<ChouJiangModel>.Instance.fishNeed)
            {
                info.Find("needHide/JinDu").gameObject.SetActive(true);
                info.Find("needHide/LabelTips").gameObject.SetActive(false);
                info.Find("needHide/JinDu").gameObject.GetComponent<SOLMEREN.Common.View.ProgressBar>().SetProgress(fishNeed*1.0f/ Singleton<ChouJiangModel>.Instance.fishNeed);
                info.Find("needHide/JinDu/LabelProgress").gameObject.GetComponent<UILabel>().SetText(fishNeed + "/" + Singleton<ChouJiangModel>.Instance.fishNeed);
                info.Find("needHide/LabelJiangChi").GetComponent<UILabel>().SetText(jiangChi + "");
            }
            else
            {
                info.Find("needHide/JinDu").gameObject.SetActive(false);
                info.Find("needHide/LabelTips").gameObject.SetActive(true);
                info.Find("needHide/LabelJiangChi").GetComponent<UILabel>().SetText(jiangChi + "");
            }
            showTeXiao(Singleton<ChouJiangModel>.Instance.caiJinType > 0);
            if (isMustOut && isHide)
            {
                btnChouJiangClick(null);
            }
        }

        public void showTeXiao(bool isShow)
        {
            teXiao.SetActive(isShow);
        }
    }
}
