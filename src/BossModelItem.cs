/*
 * One entry on the boss stage board, built from a Cfg_NPBossConfig. SetData fills the boss image,
 * name and gold cost, stores StageID, and wires both the item and its button to send an
 * EnterTableReq for that stage. SetGray locks the entry and removes those click handlers. KaiSuo
 * plays the unlock effects and restores the normal look. BossModelPanel calls SetData on each
 * item, then SetGray on locked ones.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.Common;
using System.Collections.Generic;
using SOLMEREN.Bag;
using SOLMEREN.Lib;

/// <summary>
/// 展板上的Item
/// </summary>
public class BossModelItem : MonoBehaviour {

	public UISprite_shader BoosSprite;
	public UILabel BoosLabel;
	public UILabel consumeGold;
	public GameObject beganGameBtu;
    public GameObject FX;

    /// <summary>
    /// Zero makes OnClick_BeganGame return without sending anything.
    /// </summary>
    private int StageID;
    
    //-----------------
	public void SetData(Cfg_NPBossConfig data,int id){
        bool lockShown = Global.FindChild(transform, "Lock").activeSelf;
        Global.FindChild(transform, "Lock").SetActive(false);
		UIEventListener.Get (beganGameBtu).onClick = OnClick_BeganGame;

		consumeGold.text = data.CostGold+"";

        StageID = data.StageID;
		// Only the part of FishTask before the first ':' is used, as a fish config id; for
		// example, "301:5" gives 301.
		Cfg_Fish fish = CfgModel.Instance.GetCfgFish(int.Parse(data.FishTask.Split(':')[0]));
		BoosSprite.spriteName = fish.FishImage;
		BoosLabel.text = fish.FishName;

		// The unlock plays only for items other than the first, and only when the controller's
		// first pending BossStageID equals id; clearing the list makes it play once.
		if(id!=1)
		if(StoryModeController.Instance.BossStageID.Count>0)
		if(StoryModeController.Instance.BossStageID[0]==id){
			StoryModeController.Instance.BossStageID.Clear();
			// The lock state is read before this method hides it; a shown lock is shown again so
			// it can play the unlock animation.
			if(lockShown){
                Global.FindChild(transform, "Lock").SetActive(true);
                StartCoroutine(GetComponent<BossModelItem>().KaiSuo());
            }
		}
        UIEventListener.Get(gameObject).onClick = OnClick_BeganGame;
	}
	private void OnClick_BeganGame(GameObject btu){
        if (StageID == 0)
        {
            return;
        }
        Msg.EnterTableReq ec = new Msg.EnterTableReq();
        // Table, position and password are fixed values; only StageID comes from this item.
        ec.TableId = -1;
        ec.Pos = -1;
        ec.Pwd = "";
        ec.StageID = StageID;
        SocketManager.Instance.SendMsg(Msg.PCK.EnterTableReqId, ec);

	}
/// <summary>
/// Waits 1 second, then runs the lock animator and effects and waits for the particle length. It
/// then undoes what SetGray did and hides the lock.
/// </summary>
public	IEnumerator KaiSuo (){
		yield return new WaitForSeconds(1f);
		Global.FindChild<Animator>(transform, "Lock").enabled=true;
        FX.SetActive(true);

        Global.FindChild(Global.FindChild(transform, "Lock").transform, "effect").SetActive(true);
        yield return new WaitForSeconds(FxUtil.ParticleSystemLength(Global.FindChild(Global.FindChild(transform, "Lock").transform, "effect")));

		BoosSprite.SetEnabled(true);
		GetComponent<UISprite_shader>().SetNormal();
		beganGameBtu.GetComponentInChildren<UILabel>().effectColor = ColorUtil.GetColorByString ("167924FF");
		BoosLabel.transform.parent.GetComponent<UISprite_shader>().SetEnabled(true);
		Global.FindChild (transform, "Lock").SetActive(false);
		Global.FindChild<Animator>(transform,"Lock").enabled=false;

}

	/// <summary>
	/// Locks the entry: with its handlers removed, clicking a grayed item sends no EnterTableReq.
	/// </summary>
	public void SetGray(){
		// SetData assigned these handlers with =, so -= removes them.
		UIEventListener.Get (gameObject).onClick -= OnClick_BeganGame;
		UIEventListener.Get (beganGameBtu).onClick -= OnClick_BeganGame;
		BoosSprite.SetEnabled(false);
		GetComponent<UISprite_shader>().SetGray();
		BoosLabel.transform.parent.GetComponent<UISprite_shader>().SetEnabled(false);
		Global.FindChild (transform, "Lock").SetActive(true);
        Global.FindChild(Global.FindChild(transform, "Lock").transform, "effect").SetActive(false);
        FX.SetActive(false);
		beganGameBtu.GetComponentInChildren<UILabel>().effectColor = ColorUtil.GetColorByString ("333333FF");
	}
}
