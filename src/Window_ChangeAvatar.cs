/*
 * Runs the avatar picker with a normal tab and a VIP tab. show creates the window under UI
 * Root/Resolution on first use, raises its depth and calls setInfo. setInfo picks the tab for the
 * current avatar, binds each avatar cell to selectAvatar and marks the current one. Each cell's
 * avatar id is the number in its Avatar sprite name, and ids above 12 are VIP-only. selectAvatar
 * sends the change to the server, and ChangeAvatar marks the chosen cell afterwards.
 */
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using UnityEngine;
using EventDelegate = UIEventListener.VoidDelegate;

public class Window_ChangeAvatar: MonoBehaviour
{
    public static GameObject instance = null;
    public GameObject BtnClose;
    public GameObject BtnNormal;
    public GameObject BtnVIP;
    public GameObject Normal;
    public GameObject VIP;

    GameObject goAvatar;
    /// <summary>
    /// Id of the avatar last shown or picked; setInfo sets it and selectAvatar's parse overwrites
    /// it.
    /// </summary>
    private uint my_avatar = 1;

    void Start()
    {
        UIEventListener.Get(BtnClose).onClick = Close;
        UIEventListener.Get(BtnNormal).onClick = OnNormal;
        UIEventListener.Get(BtnVIP).onClick = OnVIP;
    }

    private void OnVIP(GameObject go)
    {
        setContent(true);
    }

    private void OnNormal(GameObject go)
    {
        setContent(false);
    }

    public static Window_ChangeAvatar GetOne()
    {
        // Needs instance to exist; show creates it before calling this.
        return instance.GetComponent<Window_ChangeAvatar>();
    }

    public static void show(uint avatarId)
    {
        if (instance == null)
        {
            GameObject mObject =
                ResManager.getOne().Load(ResKey.Common_Window_ChangeAvatarPanel, string.Empty) as GameObject;
            instance = GameObject.Instantiate<GameObject>(mObject);
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = new Vector3(0, 0, 0);
            instance.transform.localEulerAngles = new Vector3(0, 0, 0);
            instance.transform.localScale = new Vector3(1, 1, 1);
        }
        instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
        instance.GetComponent<UIPanel>().sortingOrder = 400;
        GetOne().setInfo(avatarId);
    }

    public void setContent(bool vip)
    {
        BtnNormal.transform.Find("Choose").gameObject.SetActive(!vip);
        BtnVIP.transform.Find("Choose").gameObject.SetActive(vip);
        Normal.SetActive(!vip);
		VIP.SetActive(vip);
    }

    public void setInfo(uint avatarId)
    {
        my_avatar = avatarId;

        HideAll();

        // Ids 1 to 12 belong to the normal tab, so for example 13 opens the VIP tab.
        if (avatarId > 12)
        {
            setContent(true);
        }
        else
        {
            setContent(false);
        }

        foreach (Transform child in Normal.transform)
        {
            UIEventListener.Get(child.gameObject).onClick = selectAvatar;
            // uint.Parse throws if a cell's sprite name is not a number.
            if (avatarId == uint.Parse(child.Find("Avatar").GetComponent<UISprite>().spriteName))
            {
                child.Find("Choose").gameObject.SetActive(true);
            }
        }
        foreach (Transform child in VIP.transform)
        {
            UIEventListener.Get(child.gameObject).onClick = selectAvatar;
            if (avatarId == uint.Parse(child.Find("Avatar").GetComponent<UISprite>().spriteName))
            {
                child.Find("Choose").gameObject.SetActive(true);
            }
        }
    }

    public void selectAvatar(GameObject go)
    {
        
		HideAll();
        goAvatar = go;
        // If the name does not parse, TryParse leaves my_avatar at 0.
        uint.TryParse(go.transform.Find("Avatar").GetComponent<UISprite>().spriteName, out my_avatar);
		// Roles below VIP level 1 cannot take ids above 12; the dialog offers a jump to mall page
		// 10, and nothing is sent.
		if (UserInfo.Role.viplv < 1 && my_avatar > 12)
		{
			MessageBox.Show("贵族级别不足", "只有贵族用户才能使用这些头像", 4, "返回", null, null, "去充值", button => {
				Window_Mall.show(10);
			});
			return;
		}

        // Nick and sex are sent again unchanged, so only the picture id differs.
        PackSender.Send_CMD_UPDATE_HEAD_PIC_NICK_REQ(new ChangeUserInfo_REQ() { picid = my_avatar, nick = UserInfo.Role.NickName, Sex = UserInfo.Role.Sex.ToString() });
	}

    public void ChangeAvatar()
    {
        // goAvatar is null until selectAvatar runs, so this must follow a pick; HideAll cleared
        // every mark there, so this marks only the chosen cell.
        goAvatar.transform.Find("Choose").gameObject.SetActive(true);
    }

	void HideAll()
	{
		foreach (Transform child in Normal.transform)
		{
			child.Find("Choose").gameObject.SetActive(false);
		}
		foreach (Transform child in VIP.transform)
		{
			child.Find("Choose").gameObject.SetActive(false);
		}
	}

	void Close(GameObject go)
    {
        // Clearing instance lets the next show rebuild the window.
        instance = null;
        Destroy(gameObject);
    }
}
