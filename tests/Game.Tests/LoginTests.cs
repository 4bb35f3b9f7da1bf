using System.Linq;
using SOLMEREN;
using SOLMEREN.Common.View;
using SOLMEREN.Login;
using SOLMEREN.Register;
using SOLMEREN.UserInfo;
using UnityEngine;
using Xunit;

[Collection("game")]
public class LoginTests
{
    const string Lobby = "UI Root/Resolution/LobbyPanel", Login = "UI Root/Resolution/LoginPanel";

    static void LogOut()
    {
        ManagerRoot.Instance.DoLogout(null);
        GameFixture.Shown("UI Root/Resolution/FastLoginPanel");
        // Waiting for the lobby to go keeps a later Entered from finding the old lobby and reading
        // the old id.
        GameFixture.Until(() => Engine.Find(Lobby) == null);
    }

    static void Type(string path, string text)
    {
        GameFixture.Shown(path).GetComponent<UIInput>().value = text;
    }

    static int Entered()
    {
        GameFixture.Shown(Lobby);
        // The lobby alone is not enough, so frames also run until the id is positive.
        GameFixture.Until(() => UserInfoModel.Instance.Id > 0);
        return UserInfoModel.Instance.Id;
    }

    [Fact]
    public void GuestLoginOpensTheLobbyAsTheSameStoredGuest()
    {
        GameFixture.Lobby();
        LogOut();
        Singleton<LoginController>.Instance.DoGuestLogin(null);
        int id = Entered();
        // A guest's nick is "游客" followed by its id, for example 游客7 for id 7.
        GameFixture.Until(() => UserInfoModel.Instance.UserInfo.Nick == "游客" + id);
        LogOut();
        Singleton<LoginController>.Instance.DoGuestLogin(null);
        // The second guest login must come back with the same id, not a new guest.
        Assert.Equal(id, Entered());
    }

    [Fact]
    public void AccountLoginTakesTheRegisteredNameAndRefusesAWrongPassword()
    {
        GameFixture.Lobby();
        LogOut();
        // The tick count modulo 1000000 gives a name that changes between runs, for example tick
        // 123456789 gives 玩家456789.
        string name = "玩家" + System.Environment.TickCount % 1000000;
        RegisterController.Instance.DoFastModelNickRegister(name, "pw1234", "pw1234");
        int id = Entered();
        LogOut();
        GameFixture.Click("UI Root/Resolution/FastLoginPanel/BtnLogin");
        Type(Login + "/InputName", name);
        Type(Login + "/InputPwd", "wrong");
        GameFixture.Click(Login + "/BtnLogin");
        // A wrong password shows this toast and leaves the lobby closed.
        GameFixture.Until(() => GameFixture.Toast("账号或密码错误"));
        Assert.Null(Engine.Find(Lobby));
        Type(Login + "/InputPwd", "pw1234");
        GameFixture.Click(Login + "/BtnLogin");
        Assert.Equal(id, Entered());
        GameFixture.Until(() => UserInfoModel.Instance.UserInfo.Nick == name);
        Assert.Null(Engine.Find(Login));
    }
}
