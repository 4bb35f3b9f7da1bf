/*
 * Displays one guild safe cell in one of two modes. UpViewByData shows the player's own safe from
 * a GuildSafeSelfInfo with claim and copy buttons. ShowFindItem shows another player's safe with a
 * claim-by-password button. The claim handlers rely on the fields the last of these two calls
 * filled: selfData for own safes, and otherId, otherNick and otherState for searched ones.
 */
using UnityEngine;
using Msg;
using SOLMEREN.Guild;
using SOLMEREN.Common.View;
using SOLMEREN.Bag;
using SOLMEREN.Common;

public class GuildBaoXianGuiItem : MonoBehaviour
{
    public UISprite PlayerHead;
    public UILabel ItemName;
    public UISprite BoxIcon;
    public UISprite LockIcon;
    public UILabel ItemUid;

    public GameObject OtherLingQuBtn;
    public GameObject SelfLingQuBtn;
    public GameObject SelfCopyBtn;

    private GuildSafeSelfInfo selfData;
    private int otherId;
    private int otherState;
    private string otherNick=string.Empty;

    void Start()
    {
        AddEventListener();
    }
    private void AddEventListener()
    {
        UIEventListener.Get(OtherLingQuBtn).onClick = OnOterLingQuClick;
        UIEventListener.Get(SelfLingQuBtn).onClick = OnSelfLingQuClick;
        UIEventListener.Get(SelfCopyBtn).onClick = OnSlefCopyClick;
    }

    public void UpViewByData(GuildSafeSelfInfo data, int cid) {

        // This path is always own-safe mode, and the button visibility below follows from that.
        bool IsSelf = true;
        selfData = data;
        PlayerHead.spriteName = data.HeadImg;
        // cid is a zero-based grid index, so cid 0 is labelled as safe 1.
        ItemName.text = (cid + 1) + "号保险柜";
        ItemUid.text = "编号："+data.Id;
        OtherLingQuBtn.SetActive(!IsSelf);
        SelfLingQuBtn.SetActive(IsSelf);
        SelfCopyBtn.SetActive(IsSelf);
        // Status 2 shows the lock icon.
        LockIcon.gameObject.SetActive(data.Status == 2);
    }

    public void ShowFindItem(int id, string head, string nick, int ns)
    {
        otherId = id;
        otherNick = nick;
        otherState=ns;
        bool IsSelf = false;
        PlayerHead.spriteName = head;
        ItemName.text = "保险柜";
        ItemUid.text = "编号："+id;
        OtherLingQuBtn.SetActive(!IsSelf);
        SelfLingQuBtn.SetActive(IsSelf);
        SelfCopyBtn.SetActive(IsSelf);
        LockIcon.gameObject.SetActive(otherState == 2);
    }

    private void OnOterLingQuClick(GameObject obj)
    {
        // Status 2 or 3 blocks the claim with message 1395. Otherwise the password dialog opens
        // with this safe's remaining lock seconds from the guild panel's safe view.
        if (otherState == 2 || otherState == 3)
        {
            MessageToast.Show(CfgModel.Instance.GetErrMsg(1395), MessageToast.speed.normal, "FFFFFF");
        }
        else
        {
            string Uidmsg = "[FF6600]" + otherNick + "[-][207CAF]的编号[-][0DA42D]"+otherId+"[-][207CAF]保险柜,输入正确密码可领取保险柜内物品[-]";
            GuildSafeMessagePanel.ShowUiView(0,Uidmsg, string.Empty);
            GuildSafeMessagePanel.Init.UpLingQuData(otherId, GuildPanel.GetOne().BaoXianGuiView.GetLockLingQuTime(otherId));
        }
    }

    private void OnSelfLingQuClick(GameObject obj)
    {
        // Only the confirm button carries a callback, so closing or cancelling sends nothing.
        MessageBox.Show("是否领取该保险柜物品？", MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal,
           "关闭", null, null,
           "取消", null, null,
           "确定", SelfLingQuItem, null
           );
    }

    private void SelfLingQuItem(GameObject obj) {
        GuildNet.Instance.Send_Safe_ItemGet(selfData.Id, selfData.Pw);
    }

    private void OnSlefCopyClick(GameObject obj)
    {
        // A TextEditor is used to place the safe number and password on the system clipboard.
        TextEditor textEditor = new TextEditor();
        textEditor.text = "编号："+selfData.Id+",密码："+selfData.Pw;
        textEditor.SelectAll();
        textEditor.Copy();
        MessageToast.Show(CfgModel.Instance.GetErrMsg(17002007), MessageToast.speed.normal, "FFFFFF");

    }
}
