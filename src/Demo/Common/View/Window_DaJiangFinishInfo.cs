/*
 * Shows the final result panel of a ranked match, with score factors, rank and a possible item
 * reward. setInfo fills the labels, makes the panel active and replays its open animations. Close
 * and "encore" both leave a running fishing game for the main scene. Encore then sends a request
 * to join the same game type again.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Controller;
using Demo.Common.Model;

namespace Demo.Common.View
{
	public class Window_DaJiangFinishInfo : MonoBehaviour
	{
		public static Window_DaJiangFinishInfo instance = null;
		
		public UILabel LabelbaseScore;
		public UILabel LabelcannonRate;
		public UILabel LabelvipRate;
		public UILabel LabelResetRate;
		public UILabel LabelfinalScore;
		public UILabel LabelmaxScore;
		public UILabel Labelrank;
		public UISprite SpriteitemImg;
		public UILabel LabelItemNum;
		public UILabel LabelendTime;
		public GameObject buttonClose;
		public GameObject buttonEncore;
		public GameObject zhezhao;
		public GameObject body;
		
		// Use this for initialization
		void Start () 
		{
			// The static instance is only set once Start has run.
			instance = gameObject.GetComponent<Window_DaJiangFinishInfo>();
        	UIEventListener.Get(buttonClose).onClick = this.OnClose;
			UIEventListener.Get(buttonEncore).onClick = this.OnEncore;
		}
		
		public void setInfo(BigRaceFinishInfo data)
		{
			LabelbaseScore.text = data.baseScore.ToString();
			LabelcannonRate.text = data.cannonRate + "%";
			LabelvipRate.text = data.vipRate + "%";
			LabelResetRate.text = data.resetRate + "%";
			LabelfinalScore.text = data.finalScore.ToString();
			LabelmaxScore.text = data.maxScore.ToString();
			Labelrank.text = data.rank.ToString();
			SpriteitemImg.spriteName = Items.getItemById (data.itemId).ImgID.ToString();
			// The reward item shows only when rank is 100 or better and maxScore is at least 2500.
			// For example, rank 50 with 3000 shows it, while rank 150 or a maxScore of 2400 shows
			// the placeholder text.
			if(data.rank <= 100 && data.maxScore >= 2500)
			{
				SpriteitemImg.gameObject.SetActive(true);
				LabelItemNum.text = "+" + data.ItemNum;
			}
			else
			{
				SpriteitemImg.gameObject.SetActive(false);
				LabelItemNum.text = "暂未获得排名奖励";
			}
			LabelendTime.text = "最终奖励以" + data.endTime + "之后的排名发放！";
			gameObject.SetActive(true);
			
			// 背景
        	zhezhao.GetComponent<TweenAlpha>().ResetToBeginning();
			zhezhao.GetComponent<TweenAlpha>().enabled = true;
			zhezhao.GetComponent<TweenAlpha>().PlayForward();

			// 不透明部分
        	body.GetComponent<TweenScale>().ResetToBeginning();
        	body.GetComponent<TweenScale>().enabled = true;
	        body.GetComponent<TweenScale>().PlayForward();
		}
		
		public void OnClose(GameObject go)
		{
			// Outside a fishing game this does nothing, and the panel stays open. Inside one, it
			// exits the round, drops the server-close callback and loads the main scene.
			if(Main.IsBuyuGaming())
			{
				Buyu.Controller.Director.ExitRoundGame();
				GameServerClose.OnGameServerCloseCallback = null;
				Lib.SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_None);
			}
		}
		
		private void OnEncore(GameObject go)
		{
			OnClose(null);
			// Runs after OnClose, so the request to join again is sent once leaving has started.
			PackSender.sendGameType ((int)GameTypeEnum.GameType_DaJiangSai);
		}
	}
}
