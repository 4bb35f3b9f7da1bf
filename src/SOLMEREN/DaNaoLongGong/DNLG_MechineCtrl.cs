/*
 * Spins a row of reel columns and stops them one by one on the decimal digits of the boss
 * multiplier. It then plays a closing sound, hides itself and posts MulRotateEnd. Starter starts
 * the columns with a short stagger, starts the looping spin sound and gives each column its target
 * digit. StartStop, 1.5 seconds after Start, opens the shared static stop gate and releases the
 * first column. Each LaBaJiTingZhi event that a column posts moves mIndex on and releases the next
 * column.
 */
using SOLMEREN.Common.Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.DaNaoLongGong
{
    public class DNLG_MechineCtrl : MonoBehaviour
    {
        /// <summary>
        /// 转轮
        /// </summary>
        public UIScrollView[] m_ScrollArr;
        /// <summary>
        /// 是否转动中
        /// </summary>
        public static bool isBusy = false;
        /// <summary>
        /// Static, and read by every DNLG_ScrollColumn on each physics step, so no column can stop
        /// while it is false; Starter clears it again.
        /// </summary>
        public static bool isBeginStop = false;

        public GameObject[] TeXiaos;
        int Index = 0;

        AudioSource sound;
        AudioSource sound2;
        AudioSource sound3;

        //加载音效
        List<AudioClip> lstClip = new List<AudioClip>();

        bool isTrue = true;
        bool isPlay = true;
        void Start()
        {
            AudioSource[] audios = gameObject.GetComponentsInChildren<AudioSource>();
            // Reuses up to three AudioSources found on this object or its children and adds one
            // for each that is missing, so all three sources exist.
            sound = audios.Length >= 1 ? audios[0] : gameObject.AddComponent<AudioSource>();
            sound2 = audios.Length >= 2 ? audios[1] : gameObject.AddComponent<AudioSource>();
            sound3 = audios.Length >= 3 ? audios[2] : gameObject.AddComponent<AudioSource>();
            lstClip.Clear();
            for (int i = 1; i <= 5; i++)
            {
                // Loads zp_01 to zp_05 in order: indexes 0 to 2 feed the spin loop and index 4 is
                // the landing sound.
                lstClip.Add(Resources.Load(SoundCommon.basePath + "zp_0" + i) as AudioClip);
            }
            StartCoroutine(Starter());
            StartCoroutine(StartStop());
        }

        IEnumerator StartStop()
        {
            yield return new WaitForSeconds(1.5f);
            isBeginStop = true;
            ReturnToStop();
        }


        private void Init()
        {
            int Bets = DaNaoLongGongModel.Instance.BossMul;

            for (int i = 0; i < m_ScrollArr.Length; i++)
            {
                // Gives column i one decimal digit of BossMul, most significant on the left. With
                // 3 columns and 275, column 0 gets 275/100%10 = 2, then 7, then 5. Higher digits
                // are dropped, so 1275 also gives 2, 7, 5.
                m_ScrollArr[i].transform.GetComponent<DNLG_ScrollColumn>().scrollIndex = Bets / (int)System.Math.Pow(10, (m_ScrollArr.Length - 1 - i)) % 10;
            }
        }

        private int mIndex
        {
            get { return Index; }
            set { Index = value; }
        }


        private void ReturnToStop()
        {
            isBusy = true;
            if (m_ScrollArr.Length > 0)
            {
                // Only the first column is released here; TingZhiCallBack releases each later
                // column once the one before it reports its stop.
                m_ScrollArr[mIndex].transform.GetComponent<DNLG_ScrollColumn>().isReturnTo = true;
                //挂事件
                MessageCenter.Instance.AddEventListener(eGameLogicEventType.LaBaJiTingZhi, TingZhiCallBack);
            }

            isBusy = false;
        }

        private void TingZhiCallBack(System.Object o)
        {
            // Once the index passes the last column, the effects are shown and clearing isPlay
            // ends the spin sound loop.
            mIndex++;
            if (mIndex >= m_ScrollArr.Length)
            {
                for (int i = 0; i < TeXiaos.Length; i++)
                {
                    TeXiaos[i].SetActive(true);
                }
                isPlay = false;
                StartCoroutine(CloseGameObject());
                return;
            }
            StartCoroutine(Stop(mIndex));
        }

        void OnDestroy()
        {
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.LaBaJiTingZhi, TingZhiCallBack);
        }

        IEnumerator Stop(int i)
        {
            yield return new WaitForSeconds(0.05f);
            m_ScrollArr[i].transform.GetComponent<DNLG_ScrollColumn>().isReturnTo = true;
        }


        IEnumerator CloseGameObject()
        {
            #region 屏蔽音效
            sound2.Stop();
            sound3.Stop();
            sound.Stop();
            // The spin sources are stopped first, so the fifth clip plays once on its own, and
            // only if music is on.
            sound.clip = lstClip[4];
            sound.loop = false;
            if (DaNaoLongGongController.Instance.GetIsMusicOpen())
            {
                sound.Play();
            }
            #endregion
            yield return new WaitForSeconds(1.5f);
            gameObject.SetActive(false);
            MessageCenter.Instance.PostEvent(eGameLogicEventType.MulRotateEnd, null);
        }


        IEnumerator Starter()
        {
            mIndex = 0;
            isBeginStop = false;
            for (int i = 0; i < m_ScrollArr.Length; i++)
            {
                // The first column starts at once and each later one 0.1 seconds of real time
                // after the previous, so the time scale does not change the stagger.
                yield return new WaitForSecondsRealtime(i == 0 ? 0 : 0.1f);
                m_ScrollArr[i].transform.GetComponent<DNLG_ScrollColumn>().isMove = true;
            }
            StartCoroutine(PlaySound());
            Init();
        }

        IEnumerator PlaySound()
        {

            sound.clip = lstClip[0];
            sound2.clip = lstClip[1];
            sound3.clip = lstClip[2];
            if (DaNaoLongGongController.Instance.GetIsMusicOpen())
            {
                // The music setting is read once, so turning music on later starts nothing. The
                // three clips repeat every 0.21 seconds until isPlay is false, which is checked
                // once per cycle.
                while (isPlay)
                {
                    sound.Play();
                    yield return new WaitForSeconds(0.07f);
                    sound2.Play();
                    yield return new WaitForSeconds(0.07f);
                    sound3.Play();
                    yield return new WaitForSeconds(0.07f);
                }
            }
        }


    }
}
