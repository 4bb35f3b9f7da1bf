/*
 * Runs a timed beginner bounty task in classic-type games. setCurrentTask arms shot counting,
 * shotPao opens the window after the task's needBullet shots, and lateLoad plays the intro, sets
 * tasking and fills in the timer, progress and reward. Game code then reports kills, skill use,
 * draws or cannon level through the UpdateTask overloads. checkTask sends one reward request when
 * the count reaches requirNum, or endColck sends one with id 0 when time runs out. TaskReward
 * handles the reply, plays the ending, and onClose asks for the next task; task state lives in
 * static fields and outlives each window.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using System.Collections.Generic;

namespace Demo.Common.View
{
public class Window_BeginnersXuanShang : MonoBehaviour {

    /// <summary>
    /// Live window or null; set by show and cleared by onClose, so show never builds a second
    /// window while one is up.
    /// </summary>
    public static GameObject instance = null;

    /// <summary>
    /// Stages of the window: step1 and step2 form the intro, step4 is the running task, and step5
    /// and step5failed are the endings.
    /// </summary>
    public GameObject step1;
    public GameObject step2;
    public GameObject step4;
    public GameObject step5;
    public GameObject step5failed;
    public GameObject tips;
    public GameObject icon;
    public GameObject num;
    public GameObject time;
    public GameObject content;
    /// <summary>
    /// Progress bar holding a JinduItem dot template, a num label and a jindu fill sprite.
    /// </summary>
    public GameObject jindutiao;
    
    #region 静态变量
    /// <summary>
    /// Static task state shared by every static entry point: the task data, whether shots are
    /// counted, whether progress is counted, and whether shot counting is allowed.
    /// </summary>
    private static NewPlayerTaskConfig2 currentTask = new NewPlayerTaskConfig2();
	private static bool logShot = false;
	private static bool tasking = false;
    private static bool unlock = true;
    #endregion

    /// <summary>
    /// shotNum counts shots toward needBullet; alreadyNum is progress toward requirNum.
    /// </summary>
    private static int shotNum = 0;
    private static int alreadyNum = 0;
	
    /// <summary>
    /// Values match NewPlayerTaskConfig2.taskType and are compared after a cast to int.
    /// </summary>
    public enum taskType
    {
        killFish = 1,
        killGoldFish = 2,
        unlockPao = 3,
        useSkill = 4,
        caiJinChouJiang = 5,
    }

	// Use this for initialization
	void Start () {
        
    }

    static Window_BeginnersXuanShang GetOne()
    {
        if (instance != null)
        {
            return instance.GetComponent<Window_BeginnersXuanShang>();
        }
        else
            return null;
    }
    /// <summary>
    /// A task with taskId 0 or below is ignored, leaving the previous task and flags unchanged.
    /// </summary>
    public static void setCurrentTask(NewPlayerTaskConfig2 data)
    {
        if (data.taskId > 0)
        {
            currentTask = data;
            logShot = true;
        }
        
    }

    /// <summary>
    /// Server reply to the reward request: success refreshes user and bag data and plays the reward
    /// ending, failure plays the failed ending. Both endings close the window and request the next
    /// task; if no window exists, nothing further happens.
    /// </summary>
    public static void TaskReward(ResultResponse data)
    {
        if (data.isSuccessed)
        {
            UpdateUserInfo();
            if (GetOne() != null)
            {
                GetOne().StartCoroutine(GetOne().goOnLoad());
            }         
        }
        else
        {
            if (GetOne() != null)
            {
                GetOne().StartCoroutine(GetOne().goOnLoadFailed());
            }
        }
    }

    /// <summary>
    /// Any change resets the shot count, so needBullet is counted afresh from the next shot.
    /// </summary>
    public static void setUnlock(bool data)
    {
        unlock = data;
        shotNum = 0;
    }

    /// <summary>
    /// Counts only while both unlock and logShot are set. Reaching needBullet clears logShot, so
    /// the window opens once per setCurrentTask; for example, needBullet 5 opens it on the fifth
    /// counted shot.
    /// </summary>
    public static void shotPao()
    {
        if (unlock && logShot)
        {
            shotNum++;
            if (currentTask.needBullet <= shotNum)
            {
                logShot = false;
                shotNum = 0;
                show();
            }
        }
        
    }

    /// <summary>
    /// 在任务进行时调用,相关的杀死鱼，抽奖
    /// </summary>
    public static void UpdateTask(taskType type, Demo.Buyu.View.FishType fishType)
    {
        // For a killFish task, any killFish or killGoldFish report counts; for a killGoldFish
        // task, only the listed fish types count. Reports are ignored until lateLoad sets tasking.
        if (tasking)
        {
            if (type == taskType.killFish || type == taskType.killGoldFish)
            {
                if (currentTask.taskType == (int)taskType.killFish)
                {
                    alreadyNum++;
                    if (GetOne() != null)
                    {
                        GetOne().setJinDu();
                    }
                    checkTask();
                }

                if (currentTask.taskType == (int)taskType.killGoldFish)
                {
                    //加保险类型
                    if (fishType == Demo.Buyu.View.FishType.Fish_BianFuYuJin ||
                        fishType == Demo.Buyu.View.FishType.Fish_ChuiTouShaJin ||
                        fishType == Demo.Buyu.View.FishType.Fish_ShaYuHuang ||
                        fishType == Demo.Buyu.View.FishType.Fish_ShuiMuJin||
                        fishType == Demo.Buyu.View.FishType.Fish_MeiRenYu ||
                        fishType == Demo.Buyu.View.FishType.Fish_HaiMa||
                        fishType == Demo.Buyu.View.FishType.Fish_JinGui||
                        fishType == Demo.Buyu.View.FishType.Fish_BaoXiang||
                        fishType == Demo.Buyu.View.FishType.Fish_JuBaoPen||
                        fishType == Demo.Buyu.View.FishType.Fish_QianTing||
                        fishType == Demo.Buyu.View.FishType.Fish_JinChan||
                        //Boss杀客户端没有

                        fishType == Demo.Buyu.View.FishType.Fish_ZhangYu||
                        fishType == Demo.Buyu.View.FishType.Fish_CaiShen||
                        fishType == Demo.Buyu.View.FishType.Fish_ShiRenYu||
                        fishType == Demo.Buyu.View.FishType.Fish_ZiJinHuLu||
                        fishType == Demo.Buyu.View.FishType.Fish_DengLongYuJin||
                        fishType == Demo.Buyu.View.FishType.Fish_JianYuJin||
                        fishType == Demo.Buyu.View.FishType.Fish_HeTunJin ||
                        fishType == Demo.Buyu.View.FishType.Fish_ShenXianYu)
                    {
                        alreadyNum++;
                        if (GetOne() != null)
                        {
                            GetOne().setJinDu();
                        }
                        checkTask();
                    }
					
                }
            }
            
        }
        
    }

    /// <summary>
    /// Generic report: adds one when the type matches the current task.
    /// </summary>
    public static void UpdateTask(taskType type)
    {
        if (tasking)
        {
            if (currentTask.taskType == (int)type)
            {
                alreadyNum++;
                if (GetOne() != null)
                {
                    GetOne().setJinDu();
                }
                checkTask();
            }
        }
        
    }

    /// <summary>
    /// 解锁炮台专用
    /// </summary>
    public static void UpdateTask(taskType type, int otherNum)
    {
        // Sets the count instead of adding to it, so repeated reports of the same level do not
        // pile up.
        if (tasking)
        {
            if (currentTask.taskType == (int)type)
            {
                alreadyNum = otherNum;
                if (GetOne() != null)
                {
                    GetOne().setJinDu();
                }
                checkTask();
            }
        }       
    }

    /// <summary>
    /// Clearing tasking before sending makes the request go out once; later reports and the timer's
    /// end are then ignored.
    /// </summary>
    private static void checkTask()
    {
        if (tasking)
        {
            if (alreadyNum >= currentTask.requirNum)
            {
                tasking = false;
                PackSender.Send_CMD_NEWPLAYERTASK_GETREWARD_REQ(currentTask.taskId);
            }
        }
        
    }

    /// <summary>
    /// Does nothing outside classic-type games or while a window already exists. When
    /// Window_TaskXuanShang is running its own task, the new window is parked off screen, as
    /// hideBXS does.
    /// </summary>
    public static void show()
    {
        //只有经典场免费体验场
        if (!Game.GetOne().isPlayingJingDianType())
        {
            return;
        }
        if (instance == null)
        {
            GameObject prefab = ResManager.getOne().Load(ResKey.Common_Window_BeginnersXuanShang, string.Empty) as GameObject;
            instance = Object.Instantiate<GameObject>(prefab);

            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            if (Window_TaskXuanShang.getIsTasking())
                instance.transform.localPosition = new Vector3(10000,10000,0);
            else
                instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;

            GetOne().StartCoroutine(GetOne().lateLoad());
        }
    }

    /// <summary>
    /// Intro of two 2-second stages, then the task starts. Progress counting only begins here with
    /// alreadyNum reset to 0, so kills during the intro do not count.
    /// </summary>
    IEnumerator lateLoad()
    {
        step1.SetActive(true);
        yield return new WaitForSeconds(2);
        tips.SetActive(false);
        if (currentTask.taskType == (int)taskType.killFish || currentTask.taskType == (int)taskType.killGoldFish)
            tips.GetComponent<UILabel>().text = "替我抓住这些鱼，\n有奖励给你呦！";
        else if(currentTask.taskType == (int)taskType.unlockPao)
            tips.GetComponent<UILabel>().text = "达成解锁炮台目标，\n有奖励给你哟！";
        else if (currentTask.taskType == (int)taskType.caiJinChouJiang)
            tips.GetComponent<UILabel>().text = "达成抽奖目标，\n有奖励给你哟！";
        else
            tips.GetComponent<UILabel>().text = "达成这些目标，\n有奖励给你哟！";
        tips.SetActive(true);
        step2.SetActive(true);
        yield return new WaitForSeconds(2);
        step2.SetActive(false);
        step4.SetActive(true);
        tasking = true;

        alreadyNum = 0;
        // A positive limitTime starts the countdown; otherwise the clock shows a fixed dash text
        // and endColck never runs.
        if (currentTask.limitTime > 0)
        {
            beginColck(currentTask.limitTime, "setColck", "endColck");
        }
        else
        {
            setColck("--:--");
        }
        content.GetComponent<UILabel>().text = currentTask.taskName;
        if (currentTask.taskType == (int)taskType.killFish || currentTask.taskType == (int)taskType.killGoldFish)
        {
            //如果需要的数目小于10则显示进度点
            if (currentTask.requirNum < 10)
            {
                // Fewer than 10 required kills get one dot per step: requirNum - 1 copies of the
                // template, spaced by bar width / requirNum. For example, requirNum 4 on a
                // 280-wide bar places copies 70, 140 and 210 to the right of the template, which
                // is then hidden.
                for (int i = 0; i < currentTask.requirNum - 1; i++)
                {
                    GameObject un = UnityEngine.Object.Instantiate<GameObject>(jindutiao.transform.Find("JinduItem").gameObject);
                    un.transform.parent = jindutiao.transform.Find("JinduItem").parent;

                    float perLength = jindutiao.GetComponent<UISprite>().localSize.x / currentTask.requirNum;

                    un.transform.localPosition = new Vector3(jindutiao.transform.Find("JinduItem").localPosition.x + ((i + 1) * perLength), jindutiao.transform.Find("JinduItem").localPosition.y);
                    un.transform.localScale = Vector3.one;
                    un.transform.localEulerAngles = Vector3.zero;
                    un.SetActive(true);
                }
            }
                       
        }
		jindutiao.transform.Find("JinduItem").gameObject.SetActive(false);

        if (currentTask.taskType == (int)taskType.unlockPao)
        {
            // An unlockPao task starts its progress at UserInfo.MyCurrentMaxPaoBeishu.
            alreadyNum = UserInfo.MyCurrentMaxPaoBeishu;
        }
        setJinDu();
		List<CommonItemNum> rewardList = Demo.Lib.ArrayUtil.GetItemList(currentTask.reward);
        if(rewardList.Count > 0)
        {
            // Only the first reward is shown; ImgID 1 and 3 map to other sprite names, and any
            // other ImgID uses its own number.
            ItemInfo info = Items.getItemById(rewardList[0].itemId);
            string tIconName;
            switch (info.ImgID)
            {
                case 1:
                    tIconName = "18"; break;
                case 3:
                    tIconName = "24"; break;
                default:
                    tIconName = info.ImgID.ToString(); break;
            }
            icon.GetComponent<UISprite>().spriteName = tIconName;
            num.GetComponent<UILabel>().text = FormatOutput.GetItemShow(rewardList[0].itemId, rewardList[0].itemNum);
        }
        else
        {
            icon.SetActive(false);
            num.SetActive(false);
        }
        // Lets an unlockPao task whose goal is already met complete at once; for any other task
        // type, the type check in UpdateTask skips it.
        UpdateTask(taskType.unlockPao, UserInfo.MyCurrentMaxPaoBeishu);
    }

    /// <summary>
    /// iTween counts from second down to 0 over second seconds and calls the named methods on this
    /// object, so setColck and endColck are found by name.
    /// </summary>
    private void beginColck(int second, string onupdate, string oncomplete)
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", second, "to", 0, "time", second
            , "onupdate", onupdate, "onupdatetarget", gameObject, "oncomplete", oncomplete, "oncompletetarget", gameObject));
    }

    /// <summary>
    /// The countdown's float value is truncated to whole seconds before formatting.
    /// </summary>
    private void setColck(float val)
    {
        setColck(second2String((int)val));
    }

    private void setColck(string val)
    {
        time.GetComponent<UILabel>().text = val;
    }

    /// <summary>
    /// The fill width is scaled in integers to 270, plus 8; for example, 3 of 10 gives 3*270/10 + 8
    /// = 89.
    /// </summary>
    private void setJinDu()
    {
        jindutiao.transform.Find("num").GetComponent<UILabel>().text = alreadyNum + "/" + currentTask.requirNum;
        jindutiao.transform.Find("jindu").GetComponent<UISprite>().width = (alreadyNum) * 270 / currentTask.requirNum + 8;
    }

    /// <summary>
    /// If the timer ends while the task still runs, the reward is requested with id 0, and the
    /// reply goes through TaskReward like any other.
    /// </summary>
    private void endColck()
    {
        if (tasking)
        {
            PackSender.Send_CMD_NEWPLAYERTASK_GETREWARD_REQ(0);
        }
    }

    /// <summary>
    /// Success ending: the gift window, then step5 for 4 seconds before the extra tips and the
    /// close.
    /// </summary>
    IEnumerator goOnLoad()
    {
		// Only the first reward entry is shown, and no gift window opens when the reward list is
		// empty.
		List<CommonItemNum> rewardList = Demo.Lib.ArrayUtil.GetItemList(currentTask.reward);
		bool hasReward = rewardList.Count > 0;
		CommonItemNum Tmp = hasReward ? rewardList[0] : default(CommonItemNum);
		if (hasReward)
		Window_OpenGift.show(new List<CommonItemNum> ()  { Tmp }, "悬赏奖励",
            "恭喜您完成了悬赏任务，获得了", 0, null, Window_OpenGift.titleType.congregation, "领 取");
        
        step4.SetActive(false);
        step5.SetActive(true);
        yield return new WaitForSeconds(4);
		if(hasReward && Tmp.itemId == 9)
	        TaskDanTouTipsPanel.Show (2, 4);
        // 新手悬赏完成
        if (currentTask.taskType == 3 && currentTask.requirNum == 30)
        {
            Demo.Common.Model.SoundCommon.PlayJiangJuan();
            MessageBox.Show("恭喜", "恭喜您获得200个奖券", 1,
                "继续赢奖券", (go) => { Demo.Buyu.View.ZhenZhuPanel.Show(); },
                null, "确 认", null);
        }
        onClose();
    }

    IEnumerator goOnLoadFailed()
    {
        step4.SetActive(false);
        step5failed.SetActive(true);
        yield return new WaitForSeconds(2);
        onClose();
    }

    /// <summary>
    /// Resets the task data, requests the next task, and clears instance before Destroy so a later
    /// show can build again; OnDestroy then clears tasking.
    /// </summary>
    void onClose()
    {
        currentTask = new NewPlayerTaskConfig2();
        PackSender.Send_CMD_NEWPLAYERTASK_GETNEXT_REQ();
        instance = null;
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Requests fresh user info and bag contents after a successful reward.
    /// </summary>
    static void UpdateUserInfo()
    {
        PackSender.GetUserInfo(true);
        PackSender.Send_CMD_GET_BAGITEM_REQ();
    }

    /// <summary>
    /// Formats as mm:ss, with minutes taken within the hour; for example, 125 gives 2 minutes and 5
    /// seconds, "02:05".
    /// </summary>
    public static string second2String(int second)
    {
        string m = (((second % 3600) / 60) < 10 ? "0" + ((second % 3600) / 60) : ("" + ((second % 3600) / 60)));
        string s = ((second % 3600) % 60) < 10 ? "0" + ((second % 3600) % 60) : ("" + ((second % 3600) % 60));
        return m + ":" + s;
    }

    /// <summary>
    /// Stops progress counting whenever the window is destroyed, not only through onClose.
    /// </summary>
    void OnDestroy()
    {
        tasking = false;
    }

    /// <summary>
    /// hideBXS and showBXS only move the window off and back on screen; the task state and timer
    /// keep running.
    /// </summary>
    public static void hideBXS()
    {
        if (instance != null)
        {
            instance.transform.localPosition = new Vector3(10000,10000,0);
        }
    }

    public static void showBXS()
    {
        if (instance != null)
        {
            instance.transform.localPosition = Vector3.zero;
        }
    }
}
}
