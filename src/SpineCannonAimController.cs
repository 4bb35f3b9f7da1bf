/*
 * Drives the cannon's Spine aim animations and tracks the current mode in NowStatus. StartAim
 * plays the intro once; when it completes, the user's cannon IsStartAimPlayEnd is cleared, which
 * MousePos waits on before firing, and the idle loop starts. FireAnim plays a skill intro that the
 * Complete handler replaces with its "_XunHuan" loop. BackwardsPlay hands control to Update, which
 * plays KuangBao in reverse and returns to the idle loop.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using SOLMEREN.GameBuyu;


public class SpineCannonAimController : MonoBehaviour {
    public SkeletonAnimation Pao;

    /// <summary>
    /// Mode of the animation now on track 0, used to skip replaying the same mode.
    /// </summary>
    public SpineAimStatus NowStatus;

    private long startTime;

    /// <summary>
    /// False while the reverse sequence runs in Update; FireAnim does nothing then.
    /// </summary>
    private bool isLock = true;
    /// <summary>
    /// Length in seconds of the reversed animation; reset to 1 after each sequence.
    /// </summary>
    private float time = 1;

    /// <summary>
    /// One-shot step flags for the reverse sequence, all set back to true when it finishes.
    /// </summary>
    private bool b1 = true;
    private bool b2 = true;
    private bool b3 = true;

    public void StartAim() {
        if (!Pao.enabled)
            Pao.enabled = true;
        Pao.state.Complete += StartAnimPlayEnd;
        Pao.timeScale = 1;
        Pao.state.SetAnimation(0, "PuTong", false);//播放一次并停止在最后一帧

        if (!Pao.GetComponent<MeshRenderer>().enabled)
            Pao.GetComponent<MeshRenderer>().enabled = true;
    }

    /// <summary>
    /// Removes itself from Complete, so it runs once per StartAim.
    /// </summary>
    private void StartAnimPlayEnd(TrackEntry trackEntry) {
        Cannon.GetUserPao((uint)Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id).IsStartAimPlayEnd = false;
        PlayIdelAim();
        Pao.state.Complete -= StartAnimPlayEnd;
    }

    /// <summary>
    /// Does nothing if the mode is already PUTONG. Otherwise it starts the idle loop and re-enables
    /// the SpineCannonFire found under the parent, including inactive children, then sets it to
    /// SetDaiJi.
    /// </summary>
    public void PlayIdelAim() {
        if (NowStatus == SpineAimStatus.PUTONG)
            return;
        if (!Pao.enabled)
            Pao.enabled = true;

        if (!Pao.GetComponent<MeshRenderer>().enabled)
            Pao.GetComponent<MeshRenderer>().enabled = true;
        Pao.state.SetAnimation(0, "PuTong_XunHuan", true);
        SpineCannonFire spineCannonFire = transform.parent.GetComponentInChildren<SpineCannonFire>(true);
        if (spineCannonFire) {
            if (!spineCannonFire.gameObject.activeSelf)
                spineCannonFire.gameObject.SetActive(true);
            if (!spineCannonFire.GetComponent<MeshRenderer>().enabled)
                spineCannonFire.GetComponent<MeshRenderer>().enabled = true;
            if (!spineCannonFire.GetComponent<SkeletonAnimation>().enabled)
                spineCannonFire.GetComponent<SkeletonAnimation>().enabled = true;
            spineCannonFire.SetDaiJi();
        }
        NowStatus = SpineAimStatus.PUTONG;
    }

    public void FireAnim(string animName) {
        // Example: "SuoDing" while in PUTONG plays SuoDing once, sets SUODING, and subscribes
        // FireAnimPlayKuangBao. A second "SuoDing" call does nothing.
        if (isLock && NowStatus != SetNowStatus(animName)) {
            Pao.skeleton.SetToSetupPose();
            Pao.state.ClearTracks();
            if (!Pao.enabled)
                Pao.enabled = true;
            Pao.state.SetAnimation(0, animName, false);
            NowStatus = SetNowStatus(animName);


            Pao.state.Complete += FireAnimPlayKuangBao;

        }
    }

    private void FireAnimPlayKuangBao(TrackEntry trackEntry) {
        // Completions of names that contain '_', such as the looping clips, are ignored. "SuoDing"
        // finishing starts "SuoDing_XunHuan", and then the handler unsubscribes itself.
        if (trackEntry.Animation.name.Split(new char[] { '_' }).Length > 1)
            return;
        Pao.skeleton.SetToSetupPose();
        Pao.state.ClearTracks();
        if (!Pao.enabled)
            Pao.enabled = true;
        Pao.state.SetAnimation(0, trackEntry.Animation.name + "_XunHuan", true);

        NowStatus = SetNowStatus(trackEntry.Animation.name + "_XunHuan");

        Pao.state.Complete -= FireAnimPlayKuangBao;
    }

    /// <summary>
    /// Maps an intro or its loop to the same mode; any other name gives NULL.
    /// </summary>
    private SpineAimStatus SetNowStatus(string name) {
        switch (name) {
            case "KuangBao":
            case "KuangBao_XunHuan":
                return SpineAimStatus.KUANGBAO;
            case "PuTong":
            case "PuTong_XunHuan":
                return SpineAimStatus.PUTONG;
            case "SuoDing":
            case "SuoDing_XunHuan":
                return SpineAimStatus.SUODING;
        }
        return SpineAimStatus.NULL;
    }

    public void BackwardsPlay() {
        isLock = false;
    }

    public void Update() {
        if (isLock == false) {
            if (startTime == 0)
                startTime = System.DateTime.Now.Ticks;
            if (b1) {
                b1 = false;
                Pao.skeleton.SetToSetupPose();
                Pao.state.ClearTracks();
                if (!Pao.enabled)
                    Pao.enabled = true;
                Pao.state.SetAnimation(0, "KuangBao", false);
            } else {
                // Elapsed seconds are DateTime ticks divided by 10,000,000. Example with a 0.8
                // second KuangBao: after 0.1 s it plays backwards from its end; after 0.75 s the
                // idle loop starts; after 0.85 s all flags reset and isLock returns to true.
                if (b2 && (System.DateTime.Now.Ticks - startTime) * 1.0f / 10000000 > 0.1f) {
                    b2 = false;
                    Pao.state.GetCurrent(0).TrackTime = Pao.state.GetCurrent(0).Animation.Duration;
                    Pao.state.GetCurrent(0).timeScale = -1;
                    time = Pao.state.GetCurrent(0).Animation.Duration;
                } else if (b3 && (System.DateTime.Now.Ticks - startTime) * 1.0f / 10000000 > time - 0.05f) {
                    b3 = false;
                    Pao.state.GetCurrent(0).timeScale = 1;
                    Pao.skeleton.SetToSetupPose();
                    Pao.state.ClearTracks();
                    Pao.state.SetAnimation(0, "PuTong_XunHuan", true);
                } else if ((System.DateTime.Now.Ticks - startTime) * 1.0f / 10000000 > time + 0.05f) {
                    NowStatus = SpineAimStatus.PUTONG;
                    isLock = true;
                    b1 = true;
                    b3 = true;
                    b2 = true;
                    time = 1;
                    startTime = 0;
                }
            }
        }
    }
}
