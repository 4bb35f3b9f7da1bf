/*
 * Drives a pop-up sharing panel. Start wires the close, secondary-close, share-count-close and
 * copy buttons. OnShare opens ShareNumPanel unless the daily flag is set, and hooks its two
 * buttons to the SDK share call for a friend or the timeline. The static OnShareBack receives the
 * SDK result and, on success, asks the server for share reward 1 or 2. Binding a friend and
 * claiming friend rewards each send one request through ShareNet.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common.View;
using SdkConnect;
using Debug = SOLMEREN.Lib.YLog;
using YStorage = SOLMEREN.Lib.YStorage;
namespace SOLMEREN.Share
{
  public  class SharePanel:BasePanel
    {
      #region 对象
      public GameObject BtnClose;
      public GameObject BtnShare;
      public GameObject ShareRecard;
      public GameObject BtnGetRecard;
      public GameObject BtnBindingID;
      public GameObject BindingRecards;
      public UIInput FriendID;
      public UILabel UserID;
      public UILabel UserID2;
      public GameObject RecardItem;//奖励子项

      public GameObject BindingPanel;//绑定玩家界面
      public GameObject MoreRewards;
      public GameObject SecondClose;
      public GameObject SecondShare;
      public GameObject FriendNum;//好友个数
      public GameObject ShareNumPanel;
      public GameObject ShareNumClose;
      public GameObject ShareWX;
      public GameObject ShareWXMoments;
      public GameObject BtnCopy;
      #endregion

      private List<GameObject> RecardItemList = new List<GameObject>();
      /// <summary>
      /// The base constructor receives the PopOut UI type, which classifies this panel for its base
      /// class.
      /// </summary>
      public SharePanel():base(UIType.PopOut)
      {

      }
      /// <summary>
      /// Read only by OnShare: while true, pressing share shows a toast and ShareNumPanel stays
      /// hidden.
      /// </summary>
      private bool IsAlreadyGetDailyReward = false;//是否领过程度的分享奖励
      private bool IsHasBinding = false;//是否绑定过
      private bool IsHasFriendReward = false;//是否有好友奖励

    public void Start()
      {
        // The two share-target buttons are not wired here; OnShare wires them when it opens
        // ShareNumPanel.
        UIEventListener.Get(this.BtnClose).onClick = OnClose;
        UIEventListener.Get(this.SecondClose).onClick = OnCloseSecond;
        UIEventListener.Get(this.ShareNumClose).onClick = OnCloseShare;
        UIEventListener.Get(this.BtnCopy).onClick = OnCopyKey;
      }
      public void SetInfo()
      {
        
      }
      void SetReward()
      {
          

      }
      
      public void OnBindingID(GameObject go)
      {
      
          int id;
          // Input that is not a valid int, such as empty text or letters, returns silently with no
          // request and no message.
          if (!int.TryParse(this.FriendID.value, out id))
          {
              return;
          }
          ShareNet.Instance.SendSetShareParent(id);

      }
      void OnCopyKey(GameObject go)
      {
        
        TextEditor te = new TextEditor();
        te.text = UserID2.text;
        // TextEditor.Copy copies only the current selection, so SelectAll must come first or
        // nothing reaches the clipboard.
        te.SelectAll();
        te.Copy();
          MessageToast.Show("已复制到剪切板", MessageToast.speed.normal);
      }

      /// <summary>
      /// 领取分享的奖励
      /// </summary>
      /// <param name="go"></param>
      public void OnGetRecard(GameObject go)
      {
          ShareNet.Instance.SendGetFriendReward();
      }
      public void OnShare(GameObject go)
      {
          if (IsAlreadyGetDailyReward == true)
          {
              MessageToast.Show("明天再来吧，每天只能领取一次分享奖励", MessageToast.speed.normal);
          }
          else
          {
              ShareNumPanel.SetActive(true);
              // Assigning onClick with = replaces any earlier handler, so opening the panel
              // several times never stacks duplicate share calls.
              UIEventListener.Get(this.ShareWX).onClick = OnShareToWX;
              UIEventListener.Get(this.ShareWXMoments).onClick = OnShareToWXMoments;
          }
      }

      void OnShareToWXMoments(GameObject go)
      {
          UNITY2SDK.instance.Share(ShareToWhere.ShareToWxTimeline);
          
      }
      void OnShareToWX(GameObject go)
      {
          UNITY2SDK.instance.Share(ShareToWhere.ShareToWxFriend);
      }
      /// <summary>
      /// Static, so the SDK result can reach it without a panel instance. A failed share sends
      /// nothing, and any target other than ShareToWxFriend, including the timeline, sends reward
      /// type 2.
      /// </summary>
      public static void OnShareBack(bool isSuccess,ShareToWhere shareToWhere)
      {
          if (isSuccess == true)
          {
              if (shareToWhere == ShareToWhere.ShareToWxFriend)
              {
                  HonBaoShareNet.Instance.SendShareReward(1);
              }
              else
              {
                  HonBaoShareNet.Instance.SendShareReward(2);
              }
              
          }
      }

      /// <summary>
      /// 关闭
      /// </summary>
      /// <param name="go"></param>
      public void OnClose(GameObject go)
      {
        UIManager.GetInstance.CloseWin(this);
      }
      void OnCloseSecond(GameObject go)
      {
        // Hides only the MoreRewards sub-panel; the share panel itself stays open.
        this.MoreRewards.SetActive(false);
      }
      void OnCloseShare(GameObject go)
      {
        this.ShareNumPanel.SetActive(false);
      }


    }
}
