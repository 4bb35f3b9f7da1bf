/*
 * Shows a small popup next to a player with nickname, VIP level and head image, offering a friend
 * request. AddNotice creates the single shared popup on first use, then moves it to the given
 * world position, lifts it above the current maximum depth and fills it through init, which stores
 * the target user ID. onAdd sends an add request unless the user is already a friend, in which
 * case it shows a toast, and it closes the popup in both cases. Close clears the static instance
 * so the next call builds a new popup.
 */
using System.Collections;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Friend;
using DG.Tweening;
using Msg;
using UnityEngine;

namespace SOLMEREN
{
    public class FriendAddPanel : MonoBehaviour
    {
        public static GameObject instance = null;
        string notice = string.Empty;
        private int userId = 0;
        public UILabel txtNick;
        public UILabel txtVip;
        public UISprite imgHead;
        public GameObject btnAdd;
        void Start()
        {
            UIEventListener.Get(btnAdd).onClick = onAdd;
        }

        /// <summary>
        /// Lets other code dismiss the popup without holding a reference; does nothing when none is
        /// open.
        /// </summary>
        public static void mustClose()
        {
            if (instance != null)
            {
                instance.GetComponent<FriendAddPanel>().Close();
            }
        }

        public static void AddNotice(Vector3 pos, string nickName, int userId, int vipLevel, int headId)
        {

            if (instance == null)
            {
                GameObject baseUIForms = (GameObject)Resources.Load("Panel/FriendAndChat/FriendAddPanel");
                instance = GameObject.Instantiate(baseUIForms);
                // Keeping the world position while parenting, then setting position in world
                // space, puts the popup exactly at pos whatever the canvas transform is.
                instance.transform.SetParent(UIManager.GetInstance.CanvasTransform, true);
                instance.transform.localScale = Vector3.one;
            }
            instance.transform.position = pos;
            // Depth and sorting order are refreshed on every call, not only on creation, so a
            // reused popup still sits above panels opened since.
            instance.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth() + 1;
            instance.GetComponent<UIPanel>().sortingOrder = instance.GetComponent<UIPanel>().depth;
            instance.GetComponent<FriendAddPanel>().init(nickName, userId, vipLevel, headId);
        }
        public void init(string nickName, int uid, int vipLevel, int headId)
        {
            txtNick.text = nickName;
            txtVip.text = vipLevel + string.Empty;
            // The head ID is used as the sprite name as is, so 5 selects sprite "5".
            imgHead.spriteName = headId + string.Empty;
            userId = uid;
        }

        void onAdd(GameObject go)
        {
            // Someone already in dicFriend gets a toast instead of a duplicate request.
            if (FriendAndChatModel.Instance.dicFriend.ContainsKey(userId))
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(11000020), MessageToast.speed.normal, "FFFFFF");
            }
            else
            {
                FriendsActionReq friendsActionReq = new FriendsActionReq();
                friendsActionReq.Type = FriendsAction.FriendsAction_Add;
                friendsActionReq.TargetUserID = userId;
                FriendAndChatNet.Instance.Send_FriendsActionReq(friendsActionReq);
            }
            Close();
        }

        void StartNotice(string n)
        {
            notice = n;
            StopCoroutine("lateClose");
            StartCoroutine("lateClose");
        }

        /// <summary>
        /// Puts the head image back at the origin and raises it by 40 × ScaleCoefficient_Y over one
        /// second, then closes two seconds after starting. StartNotice stops any running copy
        /// before starting it again.
        /// </summary>
        public IEnumerator lateClose()
        {
            imgHead.transform.localPosition = new Vector3(0, 0, 0);
            imgHead.transform.DOLocalMoveY(imgHead.transform.localPosition.y + 40 * ManagerRoot.ScaleCoefficient_Y, 1f);
            yield return new WaitForSeconds(2.0f);
            Close();
        }
        public void Close()
        {
            instance = null;
            Destroy(this.gameObject);
        }

    }
}
