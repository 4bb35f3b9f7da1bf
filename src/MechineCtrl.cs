/*
 * Spins a row of digit columns and then stops them one after another on the digits of
 * JuBaoPenController.mMul. Sound and effects run only when the controller's ID matches the current
 * user. Start loads the audio, then Starter sets each ScrollColumn moving and gives it its target
 * digit. After 2.5 seconds StartStop raises the static isBeginStop flag, which ScrollColumn also
 * reads, and marks the first column to stop. Each column posts LaBaJiTingZhi when it halts and the
 * callback marks the next one, so stopping runs left to right until the last column triggers the
 * effects and the panel close.
 */
using DG.Tweening;
using SOLMEREN.Lib;
using SOLMEREN.Set;
using SOLMEREN.Common.Model;
using SOLMEREN.UserInfo;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MechineCtrl : MonoBehaviour
{
    public UIScrollView[] m_ScrollArr = null;

    public static bool isBusy;
    public GameObject[] TeXiaos;

    #region Music

    private int Index;
    int mIndex
    {
        get { return Index; }
        set { Index = value; }
    }
    //播放器
    AudioSource sound;
    AudioSource sound2;
    AudioSource sound3;
    List<AudioClip> lstClip = new List<AudioClip>();
    //播放或暂停
    bool isTrue = true;

    bool isPlay = true;
    #endregion

    //开始
    void Start()
    {
        if (Singleton<JuBaoPenController>.Instance.ID == UserInfoModel.Instance.Id)
        {
            var soundList = this.gameObject.GetComponentsInChildren<AudioSource>();
            // Reuses up to three AudioSource components found in the children and adds new ones
            // for any that are missing, so all three players exist for the current user.
            sound = soundList.Length >= 1 ? soundList[0] : this.gameObject.AddComponent<AudioSource>();
            sound2 = soundList.Length >= 2 ? soundList[1] : this.gameObject.AddComponent<AudioSource>();
            sound3 = soundList.Length >= 3 ? soundList[2] : this.gameObject.AddComponent<AudioSource>();
            lstClip.Clear();
            // Loads the five clips zp_01 through zp_05; PlaySound uses the first three and
            // CloseGameObject plays the fifth.
            for (int i = 1; i <= 5; i++)
            {
                lstClip.Add(Resources.Load(SoundCommon.basePath + "zp_0" + i) as AudioClip);
            }
        }
        Starter();

        // Gives the columns 2.5 seconds of free spinning before stopping begins.
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(StartStop), 2.5f, string.Empty);
    }

    void StartStop()
    {
        isBeginStop = true;
        ReturnToStop();
    }

    void Init()
    {
        var intMul = Singleton<JuBaoPenController>.Instance.mMul;
        // Splits mMul into decimal digits with the most significant on the left: with 3 columns
        // and mMul 345 the columns get 3, 4 and 5. The cast truncates before % 10, so with 1345
        // and 3 columns the first column gets 13 % 10 = 3 and higher digits are dropped.
        for (int i = 0; i < m_ScrollArr.Length; i++)
        {
            //从左往右，将每个小位数字赋值到每个column Scroll上
            m_ScrollArr[i].transform.GetComponent<ScrollColumn>().scrollIndex =(int)(intMul / Math.Pow(10, m_ScrollArr.Length - 1 - i))%10;
        }
    }


    //回停
    private void ReturnToStop()
    {
        isBusy = true;
        if (m_ScrollArr.Length>0)
        {
            // Only column mIndex is marked here, which is 0 after Starter.
            m_ScrollArr[mIndex].transform.GetComponent<ScrollColumn>().isReturnTo = true;
            // The listener hands the stop on to each following column as the previous one reports
            // it has halted.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.LaBaJiTingZhi, TingZhiCallBack);
        }
        isBusy = false;
    }
    //接收停止消息
    private void TingZhiCallBack(object o)
    {
        // Counts stopped columns; once the count reaches the column count, every column has
        // halted.
        mIndex++;
        if (mIndex >= m_ScrollArr.Length)
        {
            if (Singleton<JuBaoPenController>.Instance.ID == UserInfoModel.Instance.Id)
            {
                for (int i = 0; i < TeXiaos.Length; i++)
                {
                    TeXiaos[i].SetActive(true);
                }
            }
            // Ends the PlaySound loop, which exits after finishing its current three-clip cycle.
            isPlay = false;
            StartCoroutine(CloseGameObject());
            return;
        }
        // Marks the next column after a 0.05-second delay.
        StartCoroutine(Stop(mIndex));

    }
    void OnDestroy()
    {
        // Unsubscribes the listener added in ReturnToStop so it does not outlive this object.
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.LaBaJiTingZhi, TingZhiCallBack);
    }
    IEnumerator Stop(int i)
    {
        yield return new WaitForSeconds(0.05f);
        m_ScrollArr[i].GetComponent<ScrollColumn>().isReturnTo = true;
    }
    IEnumerator CloseGameObject()
    {
        bool isOn = SetPanel.GetSoundSwith();
        if (isOn && Singleton<JuBaoPenController>.Instance.ID == UserInfoModel.Instance.Id)
        {
            sound2.Stop();
            sound3.Stop();
            sound.Stop();
            sound.clip = lstClip[4];
            sound.loop = false;
            sound.Play();
        }
        // Waits 3 seconds for the current user and 1.5 for others before the panel is closed.
        yield return new WaitForSeconds(Singleton<JuBaoPenController>.Instance.ID == UserInfoModel.Instance.Id  ?3 :1.5f);
        Singleton<JuBaoPenController>.Instance.ClosePanel();
    }

    //没人停
    public static bool isBeginStop = false;

    private void Starter()
    {
        mIndex = 0;
        isBeginStop = false;
        for (int i = 0; i < m_ScrollArr.Length; i++)
        {
            // Column 0 starts at once and the others after 0.1 seconds, as set up in
            // ScrollColumn.SetMove.
            m_ScrollArr[i].transform.GetComponent<ScrollColumn>().SetMove(i);
        }
        if (Singleton<JuBaoPenController>.Instance.ID == UserInfoModel.Instance.Id)
        {
            StartCoroutine(PlaySound());
        }
        Init();
    }

    IEnumerator PlaySound()
    {
        bool isOn = SetPanel.GetSoundSwith();
        if (!isOn)
        {
            yield break;
        }
        sound.clip = lstClip[0];
        sound2.clip = lstClip[1];
        sound3.clip = lstClip[2];

        // Plays the three clips in turn, 0.07 seconds apart, repeating until isPlay is cleared.
        // Nothing plays when the sound setting is off, because the method returns before this
        // loop.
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
