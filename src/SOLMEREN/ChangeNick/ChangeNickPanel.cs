/*
 * Checks the three inputs in order and sends only when all of them pass. The first failing check
 * shows its toast and returns, so only one message appears per press. Nick and password rules are
 * checked on the client before ChangeNickNet sends them.
 */
using SOLMEREN.Common.View;
using UnityEngine;

namespace SOLMEREN.ChangeNick
{
    /// <summary>Rename form: new nick (1-11 chars) and, for accounts with a password, the new password twice (6-11).</summary>
    public class ChangeNickPanel : BasePanel
    {
        public UIInput InputNick;
        public UIInput InputPwd;
        public UIInput InputPwd2;
        public GameObject BtnSubmit;
        public GameObject BtnClose;

        private void Start()
        {
            UIEventListener.Get(BtnSubmit).onClick = OnSubmit;
            UIEventListener.Get(BtnClose).onClick = go => ChangeNickController.Instance.CancelPanel();
        }

        private void OnSubmit(GameObject go)
        {
            string nick = InputNick.value;
            string pwd = InputPwd.value;
            string pwd2 = InputPwd2.value;
            // Length counts string characters. An empty nick and a 12-character nick are both
            // rejected.
            if (nick.Length < 1 || nick.Length > 11)
            {
                MessageToast.Show("用户名长度应该在1-11之间", MessageToast.speed.normal);
                return;
            }
            // An empty password passes this check, which allows a rename without a password. Any
            // other length must be 6 to 11: for example, 5 fails, 6 passes and 0 passes.
            if (pwd.Length > 0 && (pwd.Length < 6 || pwd.Length > 11))
            {
                MessageToast.Show("密码长度应该在6-11之间", MessageToast.speed.normal);
                return;
            }
            // The confirmation must match even when empty. Two empty fields pass, but an empty
            // password with a non-empty confirmation fails.
            if (pwd != pwd2)
            {
                MessageToast.Show("两次输入密码不一样", MessageToast.speed.normal);
                return;
            }
            ChangeNickNet.Instance.Send(nick, pwd);
        }
    }
}
