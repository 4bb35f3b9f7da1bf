/*
 * Runs a dice wager on the reward won in AwardPanel: the player picks one of three choices, the
 * server rolls, and the stored award is multiplied by the returned multiple. init resets the view
 * and re-enables the choice buttons after a one-second shake. A choice sends its type and hides
 * the buttons until SetResult plays the reveal. A zero multiple ends with the loss message and a
 * return to MenPanel; any other multiple brings back the take and wager-again buttons.
 */
using SOLMEREN.Common.Model;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.PaTa
{
public class BiBeiPanel : MonoBehaviour
{
	public GameObject spriteXiao;
	public GameObject spriteHe;
	public GameObject spriteDa;
	public GameObject buttonDa;
	public GameObject buttonHe;
	public GameObject buttonXiao;
	public GameObject buttonGet;
	public GameObject buttonBiBei;
	public GameObject spineShaiZhong;
	public GameObject YaZhuButtons;
	public GameObject Award;
	public UISprite spriteItem;
	public UILabel labelNum;
	public UILabel labelTips;

	public UISprite spriteShaiZi1;
	public UISprite spriteShaiZi2;
	public static BiBeiPanel Instance;

	void Start()
	{
		Instance = gameObject.GetComponent<BiBeiPanel>();
		UIEventListener.Get(buttonDa).onClick = onDa;
		UIEventListener.Get(buttonHe).onClick = onHe;
		UIEventListener.Get(buttonXiao).onClick = onXiao;
		UIEventListener.Get(buttonGet).onClick = onGet;
		UIEventListener.Get(buttonBiBei).onClick = onBiBei;
	}

	/// <summary>
	/// Award is parked at y 345 with its background transparent, and onBiBei later uses its y to
	/// tell whether a result is on show. The shake and the return of the choice buttons run only if
	/// this object is active, so calling init while inactive leaves the choices hidden.
	/// </summary>
	public void init(Msg.SelectPataAwardRep itemInfo = null)
    {
		Award.transform.Find("bg").GetComponent<UISprite>().alpha = 0;
		Award.transform.localPosition = new Vector3(0,345,0);
		labelTips.text = string.Empty;
		HideButton();
        SetAwardItem(itemInfo);
        spriteShaiZi1.spriteName = "1";
		spriteShaiZi2.spriteName = "1";
		spineShaiZhong.SetActive(true);

        stopYaZhu();
        HideYaZhuState();

		if (gameObject.activeSelf)
		{
            SoundPaTa.PlayYaoShaiZi();
            spineShaiZhong.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(1, "yaosahzi", false);
			GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
			{
				spineShaiZhong.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(1, "jingzhi", false);
				resetYaZhu();
			}), 1f, "PaTaTask");
		}
	}

	void onDa(GameObject go)
	{
		spriteDa.SetActive(true);
		// Each choice sends its own type, 3 here, 2 for buttonHe and 1 for buttonXiao, and hides
		// the choices so only one bet goes out per round.
		PaTaNet.Instance.Send_BiBeiPataReqId(3);
		stopYaZhu();
	}

	void onHe(GameObject go)
	{
		spriteHe.SetActive(true);
		PaTaNet.Instance.Send_BiBeiPataReqId(2);
		stopYaZhu();
	}

	void onXiao(GameObject go)
	{
		spriteXiao.SetActive(true);
		PaTaNet.Instance.Send_BiBeiPataReqId(1);
		stopYaZhu();
	}

	void onBiBei(GameObject go)
	{
		// Award sits at y 0 only after SetResult has moved it down, so a value below 10 means a
		// result is showing. In that case it slides back up over one second and init runs after
		// two; otherwise init runs at once.
		if (Award.transform.localPosition.y < 10)
		{
			TweenUtil.TweenAlpha(Award.transform.Find("bg").gameObject, 1, 0, 1f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
            TweenUtil.TweenMove(Award, new Vector3(0, 0, 0), new Vector3(0, 345, 0), 1f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut, null);
			labelTips.text = string.Empty;
			GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => { init(PaTaGameModel.Instance.GetCurrAward()); }), 2f, "PaTaTask");
		}
		else
		{
			init(PaTaGameModel.Instance.GetCurrAward());
		}
	}

	private void HideButton()
	{
		buttonGet.SetActive(false);
		buttonBiBei.SetActive(false);
	}

	private void ShowButton()
	{
		buttonGet.SetActive(true);
		buttonBiBei.SetActive(true);
	}

	public void SetAwardItem(Msg.SelectPataAwardRep itemInfo)
	{
		if (itemInfo != null)
		{
            spriteItem.spriteName = Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgItem(itemInfo.ItemId).PicID.ToString();
            labelNum.text = "+" + itemInfo.ItemNum;
		}
	}

	void onGet(GameObject go)
	{
        PaTaNet.Instance.Send_GetPataAwardReqId();
        RewardMove.Show(spriteItem.gameObject, new Vector3(0,-500,0), 1f, 0f, null, SoundCommon.ItemDropSound.None, 1, 0.5f);

        gameObject.SetActive(false);
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => { MenPanel.Instance.startAnimation(); }), 1.5f, "PaTaTask");
    }

	public void SetResult(Msg.BiBeiPataRep result)
	{
		// Timeline from the reply: at 1 s the lid opens, the dice show and the award is
		// multiplied; at 2 s Award slides down; at 3 s the count tweens and the message appears;
		// at 6 s the panel closes or the buttons return. The dice spine hides at 3.5 s.
		GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
		{
			spineShaiZhong.SetActive(true);
			spineShaiZhong.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(1, "kaigai", false);
			spriteShaiZi1.spriteName = result.ShaiZi1.ToString();
			spriteShaiZi2.spriteName = result.ShaiZi2.ToString();
			Msg.SelectPataAwardRep award = PaTaGameModel.Instance.GetCurrAward();
			int oldAwardNum = (int)award.ItemNum;
			// For 50 items at a multiple of 2 the award becomes 100, while a multiple of 0 sets it
			// to 0. The result is stored back in PaTaGameModel before any later claim or wager.
			award.ItemNum = award.ItemNum * result.CurMutiple;
			PaTaGameModel.Instance.SetCurrAward(award);
			if (result.CurMutiple > 0)
			{
				SoundPaTa.PlayYaZhong();
			}
			GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => {
				TweenUtil.TweenMove(Award, new Vector3(0, 345, 0), new Vector3(0, 0, 0), 1f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut, null);
                TweenUtil.TweenAlpha(Award.transform.Find("bg").gameObject, 0, 1, 1, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
                {
                    TweenUtil.TweenNumber(gameObject, oldAwardNum, award.ItemNum, 1, 0, iTween.LoopType.none, iTween.EaseType.linear);
                    if (result.CurMutiple == 0)
                    {
                        labelTips.text = "[6BD6FFFF]猜错了，奖励没有了[-]";
                        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
                        {                            
                            gameObject.SetActive(false);
                            MenPanel.Instance.startAnimation();
                        }), 3, "PaTaTask");
                    }
                    else
                    {
                        labelTips.text = "[FFFB80FF]猜对啦！奖励翻倍[-]";
                        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
                        {
                            SetAwardItem(award);
                            ShowButton();
                            TweenUtil.TweenAlpha(Award.transform.Find("bg").gameObject, 1, 0, 1, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                        }), 3, "PaTaTask");
                    }
                }), 1, "PaTaTask");
			}), 1, "PaTaTask");
		}), 1, "PaTaTask");

		GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
		{
			spineShaiZhong.SetActive(false);
		}), 3.5f, "PaTaTask");
	}

    private void TweenNumberUpdate(object obj)
    {
        // Convert.ToInt32 rounds the tweened float to the nearest integer with ties to even, so
        // 2.5 shows as +2 and 3.5 as +4.
        int temp = System.Convert.ToInt32((float)obj);
        labelNum.text = "+" + temp.ToString();
    }

	private void stopYaZhu()
	{
		YaZhuButtons.SetActive(false);
	}

	private void resetYaZhu()
	{
		YaZhuButtons.SetActive(true);
		HideYaZhuState();
	}

	private void HideYaZhuState()
	{
        spriteDa.SetActive(false);
        spriteHe.SetActive(false);
        spriteXiao.SetActive(false);
    }
}
}
