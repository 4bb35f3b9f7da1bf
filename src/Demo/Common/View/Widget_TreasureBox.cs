/*
 * Shows one activity-point treasure box. SetDataId looks up the box config in TaskModel and picks
 * the daily or weekly activity total by huoyueType. It passes that total with the required points
 * to SetActivePointNum, which switches two sprites between none shown, claimable and claimed. It
 * then parses the reward string and fills the "Details" popup, which OnHover shows only while the
 * pointer is over the box. The task window reads the stored id back when the box is clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.View
{
	public class Widget_TreasureBox:MonoBehaviour{

		public GameObject spriteGeted;
		public GameObject spriteCanGet;
		public UILabel labelActivePoint;
		public int _boxId;
		public string cannotGetSprite = "bg_04";

		void SetCanNotGet(){
			spriteCanGet.SetActive(false);
			spriteGeted.SetActive(false);
		}
		
		void SetCanGet(){
			spriteCanGet.SetActive(true);
			spriteGeted.SetActive(false);
		}
		
		void SetGeted(){
			spriteCanGet.SetActive(false);
			spriteGeted.SetActive(true);
		}

		/// <summary>
		/// Example: 30 of 50 points leaves both sprites hidden. At 50 of 50 the claimable sprite
		/// shows unless alreadyGet is set, in which case only the claimed sprite shows. The label
		/// always shows the requirement, not the current points.
		/// </summary>
		void SetActivePointNum(int currActive,int totalActive,bool alreadyGet)
		{
			labelActivePoint.text = totalActive.ToString ();
			if (currActive < totalActive) {
				this.SetCanNotGet();
			} else {
				if(!alreadyGet) this.SetCanGet();
				else this.SetGeted();
			}
		}

		void SetDetail(List<CommonItemNum> rewardList)
		{
			GameObject detailBg=this.transform.Find("Details").gameObject;
			GameObject itemObj = this.transform.Find("Details/item").gameObject;
			// The popup width grows by 80 per reward plus 40 of padding, so three rewards give
			// 280.
			detailBg.GetComponent<UISprite>().width=rewardList.Count*80+40;
			for(int i=0;i<rewardList.Count;i++)
			{
				GameObject tempObj;
				if(i>0)//只有一个的时候为1号obj
				{
					tempObj=Instantiate(itemObj)as GameObject;	
					tempObj.transform.parent=detailBg.transform;
					tempObj.transform.localScale=Vector3.one;	
					// Copies sit 80 apart, starting at x 145 for the second reward, while the
					// first reward reuses the template where it already sits.
					tempObj.transform.localPosition=new Vector3(i*80+65,55,0);
				}else{
					tempObj=itemObj;
				}
				tempObj.transform.Find("icon").GetComponent<UISprite>().spriteName=Items.getItemById(rewardList[i].itemId).ImgID.ToString();
				tempObj.transform.Find("num").GetComponent<UILabel>().text=rewardList[i].itemNum.ToString();
			}
		}
		
		void OnHover(bool isOver){
			GameObject go=this.transform.Find("Details").gameObject;
			go.SetActive(isOver);
		}
		
		//设置数据id
		public void SetDataId(int boxId)
		{
			this._boxId = boxId;
			//-------------
		    DailyTaskHuoyueConfig  huoyue= Singleton<TaskModel>.Instance.GetActiveConfigById(boxId);
			if (huoyue.huoyueType==1) {
				SetActivePointNum(Singleton<TaskModel>.Instance.CurrentDailyActive,huoyue.requirNum,huoyue.alreadyGet);
			} else {
				SetActivePointNum(Singleton<TaskModel>.Instance.CurrentWeeklyActive,huoyue.requirNum,huoyue.alreadyGet);
			}
			SetDetail(ArrayUtil.GetItemList(huoyue.reward));
		}
		
		
		public int GetBoxId()
		{
			return _boxId;
		}
	}
}
