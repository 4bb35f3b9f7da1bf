/*
 * On Awake, the lobby panel shows or hides the title sprite and registers itself as the static
 * instance. It then offers a bind-phone prompt at most once per role per day and refreshes the
 * tips and dragon-ball notice.
 */
using UnityEngine;
using Demo.Common.Model;
using Demo.Lib;
namespace Demo.Common.View {
    //大厅界面
    public class Window_MainPanel : MonoBehaviour {
        public static GameObject instance = null;
        public static UISprite sprite_UserTitle;
        void Awake()
        {
            sprite_UserTitle = Global.FindChild<UISprite>(transform, "Sprite_UserTitle");
            // The title is hidden and reset to "userTitle_0" when it already has that value or is
            // no longer current. Otherwise its ID is used directly as the sprite name.
            if (UserTitleData.Instance.NowadayUserTitle == "userTitle_0" || !UserTitleData.Instance.IsNowadayUserTitle())
            {
                sprite_UserTitle.gameObject.SetActive(false);
                UserTitleData.Instance.NowadayUserTitle = "userTitle_0";
            }
            else
            {
                sprite_UserTitle.gameObject.SetActive(true);
                sprite_UserTitle.spriteName = UserTitleData.Instance.NowadayUserTitle;
            }



            instance = gameObject;
            //绑定手机号,每天提示一次
            if (UserInfo.Role != null)
            {
                // The key holds the role ID and today's date, so the prompt appears at most once
                // per role per day. It also needs the channel's bind-phone option, a positive
                // DepTolMoney and no bound phone.
                string key = "UserAlertBindPhone_" + UserInfo.Role.Id + "_" + System.DateTime.Now.ToString("yyyyMMdd");
                if (Window_BindPhone.getCpsIsOpenBindPhone() && UserInfo.Role.DepTolMoney > 0 && !UserInfo.Role.isBindPhone && !LocalStorage.HasKey(key)) {
                    LocalStorage.SetInt(key, 1);
                    MessageBox.Show("提示", "为了您的账户安全,请尽快绑定手机!", 4, "取消", null, null, "确定", new UIEventListener.VoidDelegate(BindPhone), null);
                }
            }
            TipsWidget.checkTipsPositions();

            showPush(false);
        }

        //是否显示提示
        public static void showPush(bool isTrue = false) {
            if (DragonBall_Old.checkBall() || isTrue) {
                DragonBall_Old.pushNum = 0;
                DragonBall_Old.showPush();
            }
        }
        private void BindPhone(GameObject go)
        {
            Window_ActivitiesBoardPanel.Show(ActivityType.bindPhone);
        }
    }
}
