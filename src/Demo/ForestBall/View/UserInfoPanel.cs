/*
 * Copies the current user's avatar, nick, gold and VIP level onto the panel when RefreshUserInfo
 * is called.
 */
using Demo.ForestBall.Model;
using UnityEngine;

/*
 *描述：用户信息界面
*/
namespace Demo.ForestBall.View
{
    public class UserInfoPanel : MonoBehaviour
    {
        public UISprite userAvatar;
        public UISprite spriteVip;
        public UILabel labelNick;
        public UILabel labelGold;

        public void RefreshUserInfo()
        {
            userAvatar.spriteName = User.Role.AvatarId.ToString();
            labelNick.text = User.Role.Nick;
            labelGold.text = User.Role.Gold + "";
            // The VIP level comes from Common.Model.UserInfo.Role, not User.Role.
            spriteVip.spriteName = "vip" + Common.Model.UserInfo.Role.viplv;
        }

        public void onClose(GameObject go)
        {
            gameObject.SetActive(false);
        }
    }
}
