/*
 * Shows a popup for another user's prize draw. Show creates it under the UI root near that user's
 * cannon and stores the draw info, which Start reads on the next frame to fill the sprite, name
 * and count. A coroutine then waits delaySeconds and swaps the label for the award item. It moves
 * the popup above the cannon, tweens toward a point offset from the cannon pit, and destroys the
 * popup.
 */
using UnityEngine;
using System.Collections;

using Demo.Buyu.Network;
using Demo.Buyu.View;
using Demo.Common.Model;
using Demo.Common.Network;


using Demo.Lib;

namespace Demo.Common.View{
public class ChouJiangZhong : MonoBehaviour {

	/// <summary>
	/// Holds only the most recently shown popup.
	/// </summary>
	public static GameObject instance = null;

	CaijinChoujiang_OtherUser choujiangInfo;
	
	public GameObject LabelShow;
	public GameObject AwardItem;
	public UISprite spriteImg;
	public UILabel labelNum;
	public UILabel labelName;
	
	
	void Start () 
	{
		LabelShow.SetActive(true);
		AwardItem.SetActive(false);
		
		CaijinDetail cd = JiangJinYuConfig.GetDetailByPrizeId(choujiangInfo.prizeId);
		spriteImg.spriteName = Items.getItemById(cd.itemId).ImgID+"";
		labelName.text = Items.getItemById(cd.itemId).Name;
		labelNum.GetComponent<UILabel>().text = FormatOutput.GetItemShow(cd.itemId,cd.itemNum);
		
		StartCoroutine(close());
	}
	
	IEnumerator close()
	{
		yield return new WaitForSeconds(choujiangInfo.delaySeconds);
		LabelShow.SetActive(false);
		AwardItem.SetActive(true);
		
		// 480*2 and 270*2 give the same (960,540) offset that is used elsewhere in this class.
		Vector3 pos = new Vector3(Pao.GetUserPao(choujiangInfo.userId).PitX-480*2,Pao.GetUserPao(choujiangInfo.userId).PitY-270*2);
		this.transform.localPosition = Pao.GetUserPao(choujiangInfo.userId).GetPaoUpPos()-new Vector3(960,540);
		
		yield return new WaitForSeconds(1);
		
				
		Hashtable args = new Hashtable();
        args.Add("x",pos.x);
		args.Add("y", pos.y);
        args.Add("isLocal",true);
		args.Add("easetype", iTween.EaseType.linear);
        // iTween's speed derives the duration from the distance, moving linearly at 200 units per
        // second.
        args.Add("speed", 200);
		                  //移动的速度参数 . 移动到固定坐标 x,y的位置。 需要先获取目的方炮台地址 换算

		iTween.MoveTo(gameObject, args);
		
		// The destroy comes one second after the tween starts, whether or not the move has
		// finished.
		yield return new WaitForSeconds(1);
        
		Destroy(this.gameObject);
		
		
	}
    
	
	
	public static void Show(Demo.Buyu.Network.CaijinChoujiang_OtherUser info)
	{
	
		Vector3 pos = Pao.GetUserPao(info.userId).GetPaoNearUpPos();
		
		GameObject go = ResManager.getOne().Load(ResKey.Buyu_ChouJiangZhong,"") as GameObject;
		instance = GameObject.Instantiate(go) as GameObject;
		instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", "", true).transform;
		instance.transform.localPosition = pos - new Vector3(960,540);
		instance.transform.localScale = Vector3.one;
		instance.transform.localEulerAngles = Vector3.zero;
		
		
		// Start has not run yet at this point, so it sees this info when it fills the labels.
		instance.GetComponent<ChouJiangZhong>().choujiangInfo = info;
	}
}
}
