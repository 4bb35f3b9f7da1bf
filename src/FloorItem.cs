/*
 * Fills one floor entry: a label built from the floor number, and star children switched on up to
 * a count. When StoryModeController.StageID[0] matches the floor, UpLave lights it and plays the
 * star animation. It then asks the story panel to move to StoryModeModel.HitTopStageID and puts
 * the light and pointer on the entry for the next floor.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Lib;
using SOLMEREN.NewPaTa;
using UnityEngine;

public class FloorItem : MonoBehaviour
{
    public GameObject Star;
    public GameObject OutLight;

    public UILabel Label;

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetData(int num, int starNum)
    {
        // Floor 1 gets a fixed text; any other number is passed to StrUtil.NumberToChinese as a
        // string.
        Label.text = num == 1 ? "第一层" : "第" + StrUtil.NumberToChinese(num + string.Empty) + "层";
        if (SingletonMonoBehaviour<StoryModeController>.Instance.StageID.Count > 0)
        {
            // UpLave clears StageID first, so a later SetData call with the same number does not
            // start it again.
            if (SingletonMonoBehaviour<StoryModeController>.Instance.StageID[0] == num)
            {
                StartCoroutine(UpLave(num));
            }
        }

        for (int i = 0; i < Star.transform.childCount; i++)
        {
            // Lights the first min(starNum, childCount) stars: starNum 2 with 3 children lights
            // children 0 and 1. Stars past that are left as they were.
            if (starNum <= i)
            {
                break;
            }
            Star.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 开关层亮光
    /// </summary>
    public IEnumerator UpLave(int num)
    {
        SingletonMonoBehaviour<StoryModeController>.Instance.StageID.Clear();
        SetOutLight(true);
        yield return new WaitForSeconds(1.5f);
        Star.GetComponent<Animator>().enabled = true;
        NewPaTa_SoundList.PlayStar();
        // When num is not below the list count, the sequence stops here and the light stays on.
        if (num >= SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModePanel.FloorItemList.Count)
        {
            yield break;
        }
        yield return new WaitForSeconds(1f);
        SetOutLight(false);

        SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModePanel.MoveFloor(Singleton<StoryModeModel>.Instance.HitTopStageID);
        yield return new WaitForSeconds(1f);
        GameObject go = null;
        for (int i = 0; i < SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModePanel.FloorItemList.Count; i++)
        {
            GameObjectData go_1 = GameObjectData.Get(SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModePanel.FloorItemList[i]);
            // If several entries match, the last one wins; if none match, go stays null when it is
            // passed on.
            if ((int)go_1.Data == num + 1)
            {
                go = SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModePanel.FloorItemList[i];
            }
        }
        SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModePanel.ShowOutLight(go);
        SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModePanel.SetPointerPos(go);
    }

    /// <summary>
    /// 开关光柱
    /// </summary>
    public void SetOutLight(bool isTrue)
    {
        OutLight.SetActive(isTrue);
    }
}
