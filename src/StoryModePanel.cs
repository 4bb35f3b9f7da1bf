using System.Collections.Generic;
using Msg;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using SOLMEREN.NewPaTa;
using SOLMEREN.ShoppingMall;
using SOLMEREN.UserInfo;
using UnityEngine;

/// <summary>
/// Story-mode stage choice (the tower of floors) under the NewPaTa panel: one FloorItem per
/// Cfg_NPLevelConfig stage with its stars, the star rewards and the cannon exchange.
/// Shown by StoryModeController.ShowStoryModePanel after the GetJuQingConfig reply.
/// </summary>
public class StoryModePanel : BasePanel
{
    public UILabel UserGoldLabel;
    public UILabel UserDiamondLabel;
    public UILabel StarNumLabel;
    public GameObject btnGlod;
    public GameObject btnDiamond;
    public GameObject CloseBtu;
    public GameObject ExchangeBtu;
    /// <summary>Template floor (FloorItem) copied into Grid, one per stage.</summary>
    public GameObject FloorGameObject;
    public Transform Grid;
    /// <summary>Arrow that marks the floor to play next.</summary>
    public GameObject Pointer;
    /// <summary>One star-reward box per JuQingAwards entry, in order.</summary>
    public List<GameObject> AwardList = new List<GameObject>();

    public List<GameObject> FloorItemList = new List<GameObject>();

    public void SetData()
    {
        UserDiamondLabel.text = UserInfoModel.Instance.UserInfo.Money2 + "";
        UserGoldLabel.text = UserInfoModel.Instance.UserInfo.Money1 + "";
        StarNumLabel.text = StoryModeModel.Instance.TotalStarNum + "";
        UIEventListener.Get(CloseBtu).onClick = OnClose;
        UIEventListener.Get(ExchangeBtu).onClick = go => NewPaTaController.Instance.ShowExchange();
        UIEventListener.Get(btnGlod).onClick = go => ShoppingMallController.Instance.ShowNormalMallPanel(MallType.Gold);
        UIEventListener.Get(btnDiamond).onClick = go => ShoppingMallController.Instance.ShowNormalMallPanel(MallType.ZuanShi);

        // GetStarReward is "stars:tier|stars:tier" of the rewards already claimed.
        List<string> got = new List<string>();
        foreach (string s in StoryModeModel.Instance.GetStarReward.Split('|'))
        {
            got.Add(s.Split(':')[0]);
        }
        List<JuQingAward> awards = StoryModeModel.Instance.JuQingAwards;
        for (int i = 0; i < AwardList.Count; i++)
        {
            bool has = i < awards.Count;
            AwardList[i].SetActive(has);
            if (!has)
            {
                continue;
            }
            JuQingAward award = awards[i];
            bool claimed = got.Contains(award.NeedStarNum + "");
            bool canClaim = !claimed && StoryModeModel.Instance.TotalStarNum >= award.NeedStarNum;
            Global.FindChild<UILabel>(AwardList[i].transform, "Label").text = award.NeedStarNum + "";
            Global.FindChild<UISprite>(AwardList[i].transform, "Icon").spriteName = "item_" + award.ItemID;
            Global.FindChild(AwardList[i].transform, "Got").SetActive(claimed);
            Global.FindChild(AwardList[i].transform, "Effect").SetActive(canClaim);
            // Only a reached, unclaimed tier can be clicked (as BossModelItem drops the click of a locked stage).
            UIEventListener.Get(AwardList[i]).onClick = canClaim ? delegate (GameObject go)
            {
                Singleton<StoryModeNet>.Instance.Send_GetJuQingStarRewardReq(new GetJuQingStarRewardReq { StarNum = award.NeedStarNum });
            } : (UIEventListener.VoidDelegate)null;
        }
    }

    /// <summary>Builds one floor per stage; stage s is open when s &lt;= HitTopStageID + 1.</summary>
    public void SetNPLevelItem()
    {
        FloorGameObject.SetActive(false);
        for (int i = 0; i < FloorItemList.Count; i++)
        {
            Destroy(FloorItemList[i]);
        }
        FloorItemList.Clear();
        List<int> stars = StoryModeModel.Instance.EverStageStar;
        foreach (Cfg_NPLevelConfig cfg in CfgModel.Instance.GetCfg_NPLevelConfig().Values)
        {
            if (cfg.StageID <= 0)
            {
                continue;
            }
            GameObject go = Instantiate(FloorGameObject);
            go.transform.SetParent(Grid);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.SetActive(true);
            GameObjectData.Get(go).Data = cfg.StageID;
            go.GetComponent<FloorItem>().SetData(cfg.StageID, cfg.StageID - 1 < stars.Count ? stars[cfg.StageID - 1] : 0);
            int stageId = cfg.StageID;
            if (stageId <= StoryModeModel.Instance.HitTopStageID + 1)
            {
                UIEventListener.Get(go).onClick = delegate { OnClick_Floor(stageId); };
            }
            FloorItemList.Add(go);
        }
        Grid.GetComponent<UIGrid>().repositionNow = true;
        GameObject cur = null;
        foreach (GameObject go in FloorItemList)
        {
            if ((int)GameObjectData.Get(go).Data <= StoryModeModel.Instance.HitTopStageID + 1)
            {
                cur = go;
            }
        }
        MoveFloor(StoryModeModel.Instance.HitTopStageID);
        ShowOutLight(cur);
        SetPointerPos(cur);
    }

    /// <summary>Scrolls the floor list so that the given stage's floor is in view.</summary>
    public void MoveFloor(int stageId)
    {
        foreach (GameObject go in FloorItemList)
        {
            if ((int)GameObjectData.Get(go).Data == Mathf.Max(stageId, 1))
            {
                UIPanel panel = Grid.GetComponentInParent<UIPanel>();
                float y = go.transform.localPosition.y + Grid.localPosition.y;
                panel.clipOffset = new Vector2(0, y);
                panel.transform.localPosition = new Vector3(0, -y, 0);
            }
        }
    }

    /// <summary>Lights the beam on the given floor only (none when go is null).</summary>
    public void ShowOutLight(GameObject go)
    {
        foreach (GameObject floor in FloorItemList)
        {
            floor.GetComponent<FloorItem>().SetOutLight(floor == go);
        }
    }

    public void SetPointerPos(GameObject go)
    {
        Pointer.SetActive(go != null);
        if (go != null)
        {
            Pointer.transform.position = go.transform.position;
        }
    }

    private void OnClick_Floor(int stageId)
    {
        // As BossModelItem: the server picks table and seat for the stage.
        EnterTableReq ec = new EnterTableReq();
        ec.TableId = -1;
        ec.Pos = -1;
        ec.Pwd = "";
        ec.StageID = stageId;
        SocketManager.Instance.SendMsg(PCK.EnterTableReqId, ec);
    }

    private void OnClose(GameObject go)
    {
        SOLMEREN.UIManager.GetInstance.CloseWin(this);
        SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModePanel = null;
        GamePuTongController.Instance.SendLeaveServer();
    }
}
