/*
 * A seven-day novice task list. Task data lives in the static configs, so state is kept while no
 * panel exists. setData stores new data, sets isOpen and hasNew, and redraws the open panel from
 * the cache. Show(true) creates the panel if needed and only sends the config request. Show(false)
 * draws from configs. setSevenDayData clones a row template per entry, positions it and picks its
 * state by comparing the entry's place in the list with daysFromReg.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Buyu.Model;
using Demo.Buyu.Network;

public class Window_NoviceSevenDayPanel : MonoBehaviour
{
    public static GameObject instance = null;
    public GameObject close;
    public GameObject dayTaskItem;
    private List<GameObject> ItemList = new List<GameObject>();
    /// <summary>
    /// Null until setData first runs. Show(false), checkNew and showRewards all read it.
    /// </summary>
    private static List<Task7days> configs;

    /// <summary>
    /// True exactly when the last data set had at least one entry.
    /// </summary>
    public static bool isOpen = false;
    /// <summary>
    /// Recomputed by checkNew on each setData call.
    /// </summary>
    public static bool hasNew = false;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(close).onClick = onCloseBtn;
    }

    public static Window_NoviceSevenDayPanel GetOne()
    {
        if (instance != null)
        {
            return instance.GetComponent<Window_NoviceSevenDayPanel>();
        }
        return null;
    }

    public static void setData(List<Task7days> data)
    {
        configs = data;
        // data must not be null. Its Count is read with no check.
        if (configs.Count > 0)
        {
            isOpen = true;
        }
        else
        {
            isOpen = false;
        }
        checkNew();
        if (instance != null)
        {
            // The open panel is redrawn from the cache with Show(false), so this does not send
            // another config request.
            Show(false);
        }

    }

    public static void Show(bool Refresh = true)
    {
        if (instance == null)
        {
            GameObject go = ResManager.getOne().Load(ResKey.Common_Window_NoviceSevenDay, string.Empty) as GameObject;
            instance = GameObject.Instantiate(go);
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;

            // The scroll panel two levels above the row template gets the same depth and sorting
            // order, so the rows draw at the panel's level.
            GetOne().dayTaskItem.transform.parent.parent.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            GetOne().dayTaskItem.transform.parent.parent.GetComponent<UIPanel>().sortingOrder = 400;
        }

        if (Refresh)
        {
            // Nothing is drawn on this branch. The list appears when setData is called while the
            // panel is open, which redraws it through Show(false).
            PackSender.Send_CMD_TASK_7DAYS_CONFIG_REQ();
        }
        else
        {
            GetOne().setSevenDayData(configs);
        }
    }

    public void setSevenDayData(List<Task7days> data)
    {

        // Rows from the previous draw are destroyed so that repeated refreshes do not stack up.
        for (int i = 0; i < GetOne().ItemList.Count; i++)
        {
            Destroy(GetOne().ItemList[i]);
        }
        ItemList.Clear();

        for (int i = 0; i < data.Count; i++)
        {
            GameObject item = Instantiate(dayTaskItem) as GameObject;
            item.transform.parent = dayTaskItem.transform.parent;
            item.transform.localScale = Vector3.one;
            item.transform.localEulerAngles = Vector3.zero;
            item.SetActive(true);
            ItemList.Add(item);

            item.GetComponent<Window_NoviceTaskItem>().SetTaskId(data[i].days);
            item.GetComponent<Window_NoviceTaskItem>().SetTaskType(data[i].taskType);
            item.GetComponent<Window_NoviceTaskItem>().SetTaskDescription(data[i].description);
            int current;
            // Progress is clamped for display. 7 of 5 shows as 5/5, and -1 of 5 also shows as 5/5.
            if (data[i].completeNum > data[i].requirNum || data[i].completeNum < 0)
            {
                current = data[i].requirNum;
            }
            else
            {
                current = data[i].completeNum;
            }
            item.GetComponent<Window_NoviceTaskItem>().SetTaskJinDuNum(current, data[i].requirNum);
            item.GetComponent<Window_NoviceTaskItem>().SetCurrentDay(data[i].daysFromReg);
            item.GetComponent<Window_NoviceTaskItem>().SetDate(data[i].taskDate);

            List<CommonItemNum> list = ArrayUtil.GetItemList(data[i].rewardList);
            // The reward setters run only when the reward string parses to at least one item.
            if (list.Count > 0)
            {
                item.GetComponent<Window_NoviceTaskItem>().SetRewardNum(list);
                item.GetComponent<Window_NoviceTaskItem>().SetRewardImgs(list);
            }

            //设置状态
            if (data[i].daysFromReg > i + 1)
            {
                item.transform.localPosition = new Vector3(dayTaskItem.transform.localPosition.x, dayTaskItem.transform.localPosition.y + (data[i].daysFromReg - i - 1) * 155);
                item.GetComponent<Window_NoviceTaskItem>().expiredTask();
            }
            else if (data[i].daysFromReg == (i + 1))
            {
                item.transform.localPosition = new Vector3(dayTaskItem.transform.localPosition.x, dayTaskItem.transform.localPosition.y);
                // For today's row: complete and already claimed shows as expired, complete and
                // unclaimed shows the claim button, and otherwise the in-progress state.
                if (data[i].completeNum >= data[i].requirNum)//完成
                {
                    //已领取
                    if (data[i].status)
                    {
                        item.GetComponent<Window_NoviceTaskItem>().expiredTask();
                    }
                    else
                    {
                        item.GetComponent<Window_NoviceTaskItem>().showFinish();
                    }
                }
                else
                {
                    item.GetComponent<Window_NoviceTaskItem>().showTasking();
                }
            }
            else //未开始
            {
                item.transform.localPosition = new Vector3(dayTaskItem.transform.localPosition.x, dayTaskItem.transform.localPosition.y - (i + 1 - data[i].daysFromReg) * 155);//155为一个格子高度
                item.GetComponent<Window_NoviceTaskItem>().unStartTask();
            }
        }
        // The template is hidden so that only the clones show.
        dayTaskItem.SetActive(false);
    }
    public void onCloseBtn(GameObject btn)
    {
        // instance is cleared so that Show builds a new panel next time. The static flag on
        // DragonBall_Old is also reset here.
        instance = null;
        Destroy(gameObject);
        DragonBall_Old.isPushing = false;
    }
    /// <summary>
    /// The static version closes the panel if one exists and clears instance in both cases.
    /// </summary>
    public static void onCloseBtn()
    {
        if (instance != null)
            GetOne().onCloseBtn(null);
        instance = null;
    }

    /// <summary>
    /// Sets hasNew only when an entry whose position matches daysFromReg is complete and not yet
    /// claimed.
    /// </summary>
    private static void checkNew()
    {
        hasNew = false;
        for (int i = 0; i < configs.Count; ++i)
        {
            if (configs[i].daysFromReg == i + 1)
            {
                if (configs[i].completeNum >= configs[i].requirNum)//完成
                {
                    if (!configs[i].status)
                    {
                        hasNew = true;
                    }
                }
            }
        }
    }

    public static void showRewards()
    {
        // Today's entry is found by the first entry's daysFromReg, taken as the day for the whole
        // list. With 7 entries and day 3, entry index 2 is used. A fresh config request is sent
        // whether or not a popup was shown.
        if (configs.Count > 0)
        {
            if (configs.Count > configs[0].daysFromReg - 1)
            {
                // Opens the reward popup with the congregation title, no submit delay and no
                // callback.
                Window_OpenGift.show(configs[configs[0].daysFromReg - 1].rewardList, string.Empty, string.Empty, 0, null, Window_OpenGift.titleType.congregation);
            }
            PackSender.Send_CMD_TASK_7DAYS_CONFIG_REQ();
        }
    }

}
