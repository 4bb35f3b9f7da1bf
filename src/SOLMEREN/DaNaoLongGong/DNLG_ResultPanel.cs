/*
 * Shows a round's result banner, writing the gold amount into six labels and picking a banner by
 * ResultType. Show clones the main panel's result prefab, places it under the main panel body and
 * sets the controller's IsPlayResult. The Piaoliang, WaWoo and TaiBangLe banners close on a timer
 * after their particle effects. Every type also listens for MulRotateEnd, which brings the big-win
 * stage, then the coin flight and an immediate close. OnClose clears the controller's result state
 * and destroys the panel.
 */
using UnityEngine;
using System.Collections;
using System;
using GalveDor;
using SOLMEREN.Lib;

namespace SOLMEREN.DaNaoLongGong
{
    public class DNLG_ResultPanel : MonoBehaviour
    {
        public GameObject BeiLv;
        public GameObject Piaoliang;
        public GameObject WaWoo;
        public GameObject TaiBangLe;
        public GameObject BigWin;
        public GameObject WaWooBJ;
        public GameObject TaiBangLeBJ;
        //Label
        public GameObject Label1;
        public GameObject Label2;
        public GameObject Label3;
        public GameObject Label4;
        public GameObject Label5;
        public GameObject Label6;

        public static DNLG_ResultPanel Show(ResultType type, int goldNum)
        {
            GameObject prefabResult = DaNaoLongGongController.Instance.DaNaoLongGongMainPanelInstance.mResultPanel;

            GameObject go = Instantiate(prefabResult);
            go.SetActive(true);
            DNLG_ResultPanel hn = go.GetComponent<DNLG_ResultPanel>();
            // The parent is found by path under the UI root. The transform is then reset so the
            // clone sits at the body's origin with unit scale and no rotation.
            hn.transform.parent = GOManager.getOne().Get("UI Root/Resolution/LongGongMainPanel/Body", "", true).transform;
            hn.transform.localPosition = Vector3.zero;
            hn.transform.localScale = Vector3.one;
            hn.transform.localEulerAngles = Vector3.zero;

            // Set before SetInfo runs and cleared only in OnClose.
            DaNaoLongGongController.Instance.IsPlayResult = true;
            hn.SetInfo(type, goldNum);
            return hn;
        }

        public void SetInfo(ResultType type, int goldNum)
        {
            //设置label
            TextAddFunc.SetText(Label1.GetComponent<UILabel>(),goldNum.ToString());
            TextAddFunc.SetText(Label2.GetComponent<UILabel>(), goldNum.ToString());
            TextAddFunc.SetText(Label3.GetComponent<UILabel>(), goldNum.ToString());
            TextAddFunc.SetText(Label4.GetComponent<UILabel>(), goldNum.ToString());
            TextAddFunc.SetText(Label5.GetComponent<UILabel>(), goldNum.ToString());
            TextAddFunc.SetText(Label6.GetComponent<UILabel>(), goldNum.ToString());

            // Subscribed for every type, so a banner that closes on its timer still shows the big
            // win if MulRotateEnd arrives before it closes.
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.MulRotateEnd, ShowBigWin);

            switch (type)
            {
                case ResultType.BeiLv:
                    HideAll();
                    // The sound source is handed to DisableKillBoss, which is started on the main
                    // panel, so this panel's StopAllCoroutines does not end it. This branch
                    // schedules no OnClose, so the panel stays until the MulRotateEnd path closes
                    // it.
                    AudioSource haoShiBei = DaNaoLongGong_SoundList.Playkill_boss();
                    DaNaoLongGongMainPanel m = DaNaoLongGongController.Instance.DaNaoLongGongMainPanelInstance;
                    if (null != m && haoShiBei != null)
                    {
                        m.StartCoroutine(m.DisableKillBoss(haoShiBei));
                    }
                    BeiLv.SetActive(true);
                    break;
                case ResultType.Piaoliang:
                    HideAll();
                    DaNaoLongGong_SoundList.PlayResult_great();
                    Piaoliang.SetActive(true);
                    StartCoroutine(OnClose(true));
                    break;
                case ResultType.WaWoo:
                    HideAll();
                    DaNaoLongGong_SoundList.PlayResult_perfect();
                    // The BingJing mode uses its own banner objects for WaWoo and TaiBangLe.
                    if (Game.GetOne().isPlayingDaNaoLongGong_BingJing())
                        WaWooBJ.SetActive(true);
                    else
                        WaWoo.SetActive(true);
                    StartCoroutine(OnClose(true));
                    break;
                case ResultType.TaiBangLe:
                    HideAll();
                    DaNaoLongGong_SoundList.PlayResult_excellent();
                    if (Game.GetOne().isPlayingDaNaoLongGong_BingJing())
                        TaiBangLeBJ.SetActive(true);
                    else
                        TaiBangLe.SetActive(true);
                    StartCoroutine(OnClose(true));
                    break;

                // Any other type shows no banner and schedules no close; only the MulRotateEnd
                // path will remove the panel.
                default:
                    break;
            }
        }


        private void HideAll()
        {
            BeiLv.SetActive(false);
            Piaoliang.SetActive(false);
            WaWoo.SetActive(false);
            TaiBangLe.SetActive(false);
            WaWooBJ.SetActive(false);
            TaiBangLeBJ.SetActive(false);
        }

        private void ShowBigWin(System.Object o)
        {
            BigWin.SetActive(true);
            StartCoroutine(ToEndPos());
        }


        IEnumerator ToEndPos()
        {
            DaNaoLongGong_SoundList.PlayBigwin();
            yield return new WaitForSeconds(3);
            // Starts the coin flight on the main panel 3 seconds after the big-win sound and waits
            // for it to finish before closing.
            yield return DaNaoLongGongController.Instance.DaNaoLongGongMainPanelInstance.StartCoroutine(DaNaoLongGongController.Instance.DaNaoLongGongMainPanelInstance.ShowJinBiFei());
            StartCoroutine(OnClose(false));
        }

        IEnumerator OnClose(bool isTrue = true)
        {
            // The delay is the particle length measured by FxUtil.ParticleSystemLength plus one
            // second, so a 2-second effect gives 3 seconds. With isTrue false the wait is zero.
            float t = FxUtil.ParticleSystemLength(this.gameObject) + 1;
            yield return new WaitForSeconds(isTrue ? t : 0);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.MulRotateEnd, ShowBigWin);
            DaNaoLongGongController.Instance.IsPlayResult = false;
            DaNaoLongGongController.Instance.resultPanel = null;
            // Destroy takes effect at the end of the frame, so the StopAllCoroutines call after it
            // still runs.
            Destroy(this.gameObject);
            this.StopAllCoroutines();
        }

        private void OnDestroy()
        {
            // Also covers a teardown that happens before OnClose runs.
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.MulRotateEnd, ShowBigWin);
        }

    }

}
