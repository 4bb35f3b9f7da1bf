/*
 * Shows the player's avatar, nick and gold read from User.Role, plus the online count, a tip line
 * and a floating gain label. Values are copied only when refreshUserInfo runs, so callers must
 * call it after changing User.Role.
 */
using Demo.Lib;
using Demo.NiuZai.Model;
using UnityEngine;
namespace Demo.NiuZai.View
{
    /// <summary>
    /// 左边玩家信息图
    /// </summary>
    public class UserInfoPanel : MonoBehaviour
    {
        public UISprite userAvatar;

        public UILabel labelNick;
        public UILabel labelGold;

        public UILabel userCount;
        public UILabel labelTips;
        public GameObject labelAddGold;

        void  Start ()
        {         
            
        }

        //更新左侧玩家信息图
        public void refreshUserInfo()
        {
            userAvatar.spriteName= User.Role.AvatarId.ToString();
            labelNick.text= User.Role.Nick;
            labelGold.text= User.Role.Gold.ToString();          
        }	

        public void setUserCount(int userNum)
        {
            userCount.text= "在线玩家：" + userNum + "人";
        }  

        /// <summary>
        /// 设置提示信息
        /// </summary>
        /// <param name="tips"></param>
        public void setTips(string tips)
        {   

            labelTips.text = tips;
        }

        /// <summary>
        /// 刷新玩家金币动画
        /// </summary> 
        public void UserWinNumDonghua(long num)
        {
            refreshUserInfo();
            // The label text is "+" followed by the amount.
            labelAddGold.GetComponent<UILabel>().text = "+"+num;
            labelAddGold.SetActive(true);                      
			// The label rises from y -400 to -200 over 1 s, and the task queued below hides it at
			// the same moment.
			TweenUtil.TweenMove(labelAddGold, new Vector3(-620,-400), new Vector3(-620,-200), 1, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);			

            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(UserWinNumDonghuaEnd), 1);
        }

        private void UserWinNumDonghuaEnd()
        {
            labelAddGold.SetActive(false);
        }

        public void Clear()
        {
            // Only the gain label is reset; the other labels keep their values.
            labelAddGold.SetActive(false);
        }
    }
}
