/*
 * Login dialog wiring. The agreement toggle starts from YStorage.HasRead and writes changes back
 * to it. The saved-account list is rebuilt from a hidden template row, and choosing a row fills
 * the name and password from LoginModel. The login, register, delete and close actions go to
 * LoginController, which is also told when the panel exits.
 */
using System.Collections.Generic;
using GalveDor;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.Login
{
    /// <summary>
    /// Account login: name and password inputs, the list of saved accounts (pick or delete one),
    /// the agreement toggle, and the way to the register panel.
    /// </summary>
    public class LoginPanel : BasePanel
    {
        public GameObject BtnClose;
        public GameObject BtnLogin;
        public GameObject BtnRegister;
        public UIInput InputName;
        public UIInput InputPwd;
        public UIToggle Toggle_YueDu;
        public GameObject UserListItem;

        private readonly List<GameObject> userItems = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = OnClose;
            UIEventListener.Get(BtnLogin).onClick = OnLogin;
            UIEventListener.Get(BtnRegister).onClick = Singleton<LoginController>.Instance.DoOpenRegisterPanel;
            // The stored value is set before the onChange delegate is added, so this first
            // assignment does not run OnToggleChange.
            Toggle_YueDu.value = YStorage.HasRead;
            EventDelegate.Add(Toggle_YueDu.onChange, OnToggleChange);
        }

        public void UpdateCheck()
        {
            Toggle_YueDu.value = YStorage.HasRead;
        }

        /// <summary>One row per saved account; the first fills the inputs.</summary>
        public void SetUserList(List<string> names)
        {
            // Rows from an earlier call are destroyed first, so repeated calls replace the list
            // instead of adding to it.
            foreach (GameObject item in userItems)
            {
                Destroy(item);
            }
            userItems.Clear();
            foreach (string name in names)
            {
                // Each row is a clone of the template, placed under the template's own parent at
                // unit scale so it lines up with the other rows.
                GameObject item = Instantiate(UserListItem) as GameObject;
                item.transform.parent = UserListItem.transform.parent;
                item.transform.localScale = Vector3.one;
                item.SetActive(true);
                item.transform.Find("Name").GetComponent<UILabel>().SetText(name);
                string userName = name;
                UIEventListener.Get(item).onClick = go => SelectUser(userName);
                // The delete button on a row asks the controller to remove that account by its
                // name.
                UIEventListener.Get(item.transform.Find("BtnDelete").gameObject).onClick = go => Singleton<LoginController>.Instance.DoDeleteNick(userName);
                userItems.Add(item);
            }
            // The template is hidden only after cloning, because the clones are activated one by
            // one above.
            UserListItem.SetActive(false);
            // With no saved accounts, both inputs are cleared.
            SelectUser(names.Count > 0 ? names[0] : string.Empty);
        }

        private void SelectUser(string name)
        {
            InputName.value = name;
            // The password comes from LoginModel for the chosen name, and stays empty when no name
            // is given.
            InputPwd.value = name == string.Empty ? string.Empty : LoginModel.Instance.GetUserPwd(name);
        }

        private void OnLogin(GameObject go)
        {
            // Only the name is trimmed; the password is checked and sent exactly as typed.
            string name = InputName.value.Trim();
            if (name == string.Empty || InputPwd.value == string.Empty)
            {
                SOLMEREN.Common.View.MessageToast.Show("请输入账号和密码");
                return;
            }
            Singleton<LoginController>.Instance.DoNickLogin(name, InputPwd.value, LoginModel.LoginTypeNick);
        }

        private void OnToggleChange()
        {
            YStorage.HasRead = Toggle_YueDu.value;
            // The controller refreshes its fast-login agreement check after each change.
            Singleton<LoginController>.Instance.UpdateFastLoginCheck();
        }

        private void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this);
        }

        public override void OnExit()
        {
            // Lets the controller drop its reference, so a later open creates a new panel.
            Singleton<LoginController>.Instance.CancelLoginPanel();
        }
    }
}
