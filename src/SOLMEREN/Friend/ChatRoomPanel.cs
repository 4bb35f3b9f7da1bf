/*
 * Places room chat bubbles at four fixed seat positions on one shared panel. Show creates the
 * panel from its prefab on first use, at the current maximum depth, and calls init to position and
 * hide the bubbles. Later calls reuse the static instance. SetInfo maps a user ID to its seat
 * through UserData.UserMap and hands the text to that seat's ChatRoomItem.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.Friend
{
    public class ChatRoomPanel : BasePanel
    {
        /// <summary>
        /// Bubbles indexed by seat number; init gives each one the position with the same index, so
        /// the list can hold at most four.
        /// </summary>
        public List<GameObject> mRoomChatBg = new List<GameObject>();
        private List<Vector3> lstPostion = new List<Vector3>();
        public static GameObject instance = null;

        private long task_0;
        private long task_1;
        private long task_2;
        private long task_3;

        void Start()
        {


        }

        public void init()
        {
            // By sign of x and y, seats run lower right, upper right, upper left, lower left for
            // indices 0 to 3.
            lstPostion.Add(new Vector3(365, -400, 0));
            lstPostion.Add(new Vector3(365, 360, 0));
            lstPostion.Add(new Vector3(-575, 360, 0));
            lstPostion.Add(new Vector3(-575, -400, 0));
            // Show calls init once, when it creates the panel; each call appends four more
            // positions to lstPostion.
            for (int i = 0; i < mRoomChatBg.Count; i++)
            {
                mRoomChatBg[i].transform.localPosition = lstPostion[i];
                mRoomChatBg[i].SetActive(false);
            }

        }

        public static void Show(int id, string msg)
        {
            if (instance == null)
            {
                GameObject baseUIForms = (GameObject)Resources.Load("Panel/FriendAndChat/RoomChatPanel");
                instance = GameObject.Instantiate(baseUIForms);
                instance.transform.SetParent(UIManager.GetInstance.CanvasTransform, false);
                instance.transform.localScale = Vector3.one;
                instance.transform.localPosition = Vector3.one;
                instance.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth();
                instance.GetComponent<UIPanel>().sortingOrder = instance.GetComponent<UIPanel>().depth;
                instance.GetComponent<ChatRoomPanel>().init();
            }
            // An empty message skips SetInfo, so such a call only makes sure the panel exists.
            if (msg != string.Empty) { instance.GetComponent<ChatRoomPanel>().SetInfo(id, msg); }
        }


        /// <summary>
        /// 设置信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="msg"></param>
        public void SetInfo(int id, string msg)
        {
            // The user ID is cast to uint for the UserMap lookup. The seat number Pit then indexes
            // mRoomChatBg directly, so it must be within 0 to Count - 1.
            int pit = SOLMEREN.GameBuyu.Model.UserData.UserMap[(uint)id].Pit;
            mRoomChatBg[pit].GetComponent<ChatRoomItem>().SetInfo(msg, pit);
        }
        public static void clear()
        {
            if (instance != null)
            {
                GameObject.Destroy(instance);
            }
        }
    }
}
