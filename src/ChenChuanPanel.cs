/*
 * Draws the twelve-box round and drives it from clicks to the final reward. A click on an unopened
 * box plays a short effect, then calls ShowFcmMessageBox with onConfirm, which sends the open
 * request. The reply reaches ShowOpenBoxEffect through the ChenChuanOpenBox event; it animates the
 * result, redraws from ChenChuanModel and 0.8 s later checks whether the round is over. The round
 * ends when every box is open or no hearts remain; in the second case all contents are revealed
 * first. The reward popup's callback closes this panel, and destroying the panel resets the model.
 */
using UnityEngine;
using System;
using SOLMEREN;

public class ChenChuanPanel : BasePanel
{
    public GameObject BtnClose;
    public Transform heartParent;
    public Transform boxParent;
    public UILabel txtGold;
    public GameObject btnRule;
    public HUDText hud;
    public HUDText hudHeart;

    /// <summary>
    /// Handles of queued delayed tasks, kept so they can be cancelled before requeueing or on
    /// destroy.
    /// </summary>
    private long delayClickBox;
    private long delayDelHeart;
    private long delayCheckOver;

    /// <summary>
    /// Blocks further clicks during the click effect, and from the confirmation until the reveal
    /// check 0.8 s after the reply.
    /// </summary>
    private Boolean isClickBox = false;

    /// <summary>
    /// Key 1..12 of the box awaiting onConfirm, read from the value that showBox stores on each box
    /// object.
    /// </summary>
    private int selectBoxId;

    // Use this for initialization
    public void Start()
    {
        UIEventListener.Get(BtnClose).onClick = OnClose;
        UIEventListener.Get(btnRule).onClick = btnRuleClick;

        SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ChenChuanOpenBox, ShowOpenBoxEffect);
    }


    void OnDestroy()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ChenChuanOpenBox, ShowOpenBoxEffect);
        SOLMEREN.Lib.GlobalTaskQueue.RemoveTask(delayCheckOver);
        SOLMEREN.Lib.GlobalTaskQueue.RemoveTask(delayClickBox);
        Singleton<ChenChuanModel>.Instance.clear();
    }

    public void OnClose(GameObject go)
    {
        UIManager.GetInstance.CloseWin(this);
    }

    public override void OnExit()
    {
        Singleton<ChenChuanController>.Instance.CancelPanel();
    }

    private void btnRuleClick(GameObject go)
    {
        UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ChenChuanRulePanel);
    }

    void btnBoxClick(GameObject go)
    {
        if (isClickBox)
        {
            return;
        }
        isClickBox = true;
        go.transform.Find("dianji_effect").gameObject.SetActive(true);
        // After 1 s the effect is hidden and the flag cleared before the prompt, so boxes accept
        // clicks again until onConfirm locks them.
        delayClickBox = SOLMEREN.Lib.GlobalTaskQueue.AddTask(
        () =>
        {
            go.transform.Find("dianji_effect").gameObject.SetActive(false);
            selectBoxId = (int)SOLMEREN.Lib.GameObjectData.Get(go).GetValue();
            isClickBox = false;
            Singleton<SOLMEREN.UserInfo.UserInfoController>.Instance.ShowFcmMessageBox(onConfirm);
        },
        1);
	}

    private void onConfirm(GameObject go)
    {
        // When ViewUtil.canClick(500) refuses, the confirmation is dropped without sending.
        if (!SOLMEREN.Lib.ViewUtil.canClick(500))
        {
            return;
        }
        // Locks clicks until the delayed check after the reply clears the flag.
        isClickBox = true;
        Singleton<ChenChuanNet>.Instance.ReceiveShipwreckTreasureReq(selectBoxId);
        selectBoxId = 0;
    }

    public void ShowOpenBoxEffect(object obj)
    {
        ChenChuanBox box = (ChenChuanBox)obj;

        // Box keys are 1-based while children are 0-based.
        Transform bg = boxParent.GetChild(box.index - 1);

        if (box.type == ChenChuanBoxType.ZHA_DAN)
        {
            bg.Find("zhadan_effect").gameObject.SetActive(true);
            SOLMEREN.Common.Model.SoundCommon.PlayBoom();

            // Cancelling first keeps only one pending heart animation when replies come close
            // together.
            SOLMEREN.Lib.GlobalTaskQueue.RemoveTask(delayDelHeart);
            delayDelHeart = SOLMEREN.Lib.GlobalTaskQueue.AddTask(
            () =>
            {
                // setPrizeId has already stored the remaining hearts, so that count is the index
                // of the heart just lost: going from 2 to 1 animates child 1.
                int index = Singleton<ChenChuanModel>.Instance.heart;
                if (index > -1)
                {
                    Transform heart = heartParent.GetChild(index);
                    SetHUD(hudHeart, heart.position, -1, "FFFFFFFF");
                    heart.Find("xin_effect").gameObject.SetActive(true);
                    heart.Find("Heart2").GetComponent<Animator>().enabled = true;
                }
            },
            0.5f);
        }
        else if (box.type == ChenChuanBoxType.JIN_BI)
        {
            SetHUD(hud, txtGold.transform.position, box.gold, "FFFFFFFF");
        }
        else if (box.type == ChenChuanBoxType.YIN_BI)
        {
            SetHUD(hud, txtGold.transform.position, box.gold, "FFFFFFFF");
        }
        else
        {
        }

        showBox();
        showGold();

        // Only the latest reply's check runs; the 0.8 s delay lets the effects play before any
        // result popup.
        SOLMEREN.Lib.GlobalTaskQueue.RemoveTask(delayCheckOver);
        delayCheckOver = SOLMEREN.Lib.GlobalTaskQueue.AddTask(
        () =>
        {
            isClickBox = false;
            checkOpenResult();
        },
        0.8f);
    }

    private void checkOpenResult()
    {
        int count = Singleton<ChenChuanModel>.Instance.getOpenBoxCount();
        int heart = Singleton<ChenChuanModel>.Instance.heart;
        // A full board is tested before hearts, so opening the last box with the last heart shows
        // the result without the reveal step.
        if (count >= ChenChuanModel.MAX_BOX)
        {
            showResult();
        }
        else if (heart == 0)
        {
            // With no hearts left, the full contents from the last reply are written into every
            // box so the unopened ones are drawn before the popup.
            Singleton<ChenChuanModel>.Instance.setAllBox();
            showBox();
            showResult();
        }
        else
        {
        }
    }

    public void showHeart()
    {
        int heart = Singleton<ChenChuanModel>.Instance.heart;
        // Slots below the heart count are shown and the rest hidden, e.g. 1 heart shows child 0
        // and hides child 1.
        for (int i = 0; i < ChenChuanModel.MAX_HEART; i++)
        {
            Transform bg = heartParent.GetChild(i);
            if (bg == null)
            {
                continue;
            }

            if (i < heart)
            {
                bg.gameObject.SetActive(true);
            }
            else
            {
                bg.gameObject.SetActive(false);
            }
        }
    }

    public void showBox()
    {
        for (int i = 0; i < ChenChuanModel.MAX_BOX; i++)
        {
            Transform bg = boxParent.GetChild(i);
            if (bg == null)
            {
                continue;
            }

            // Stores the 1-based key on the box object for btnBoxClick to read back.
            SOLMEREN.Lib.GameObjectData.Get(bg.gameObject).SetValue(i + 1);

            ChenChuanBox chenChuanBox = Singleton<ChenChuanModel>.Instance.dicChenChuan[i + 1];
            // Clearing every handler first means only boxes still of type NULL get btnBoxClick
            // below, so opened boxes cannot be picked again.
            UIEventListener.Get(bg.gameObject).onClick = null;

            Transform box = bg.Find("Bg/bx");
            Transform gift = bg.Find("gift");

            box.gameObject.SetActive(false);
            gift.gameObject.SetActive(true);

            if (chenChuanBox.type == ChenChuanBoxType.NULL)
            {
                box.gameObject.SetActive(true);
                gift.gameObject.SetActive(false);

                box.GetComponent<UISprite>().spriteName = "image_bzbaoxiang1";
                UIEventListener.Get(bg.gameObject).onClick = btnBoxClick;
            }
            else if (chenChuanBox.type == ChenChuanBoxType.ZHA_DAN)
            {
                gift.GetComponent<UISprite>().spriteName = "image_boom";
                gift.Find("gold").gameObject.SetActive(false);
            }
            else if (chenChuanBox.type == ChenChuanBoxType.JIN_BI)
            {
                gift.GetComponent<UISprite>().spriteName = "image_bzjinbi";
                bg.Find("gift_effect").gameObject.SetActive(true);
                gift.Find("gold").gameObject.SetActive(true);
                gift.Find("gold").GetComponent<UILabel>().text = chenChuanBox.gold + "";
            }
            else if (chenChuanBox.type == ChenChuanBoxType.YIN_BI)
            {
                gift.GetComponent<UISprite>().spriteName = "image_bzyinbi";
                bg.Find("gift_effect").gameObject.SetActive(true);
                gift.Find("gold").gameObject.SetActive(true);
                gift.Find("gold").GetComponent<UILabel>().text = chenChuanBox.gold + "";
            }
            else
            {
            }
        }
    }

    public void showGold()
    {
        txtGold.text = Singleton<ChenChuanModel>.Instance.gold + "";
    }

    public void showContent()
    {
        showGold();
        showHeart();
        showBox();
    }

    private void showResult()
    {
        // The reward string is '1:' followed by the round's gold, e.g. 120 gold gives '1:120'.
        string goodsInfo = "1:" + Singleton<ChenChuanModel>.Instance.gold;
        SOLMEREN.OpenGift.Show(
            goodsInfo,
            SOLMEREN.OpenGift.EndPosBag,
            SOLMEREN.OpenGift.TitleType.normol,
            Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(15000014),
            0,
            () =>
            {
                OnClose(null);
            },
            "领 取"
        );
    }

    private void SetHUD(HUDText hud, Vector3 postion, long num, string color = "FFFFFFFF")
    {
        hud.gameObject.SetActive(true);
        hud.transform.position = postion;
        // Places the text at the target's world position, then lifts it 30 local units.
        hud.transform.localPosition = new Vector3(hud.transform.localPosition.x, hud.transform.localPosition.y + 30, hud.transform.localPosition.z);
        // Non-negative numbers get '+' and negatives '-', e.g. -1 shows '-1' and 50 shows '+50'.
        hud.Add((num >= 0 ? "+" : "-") + Math.Abs(num), SOLMEREN.Lib.ColorUtil.GetColorByString(color), 0.5f);
    }
}
