/*
 * Shows one chat bubble for a room seat. SetInfo fills the label, swaps in a face sprite when the
 * text holds a face code, sizes the background, and restarts a five-second timer after which the
 * bubble hides itself. The child label and sprites are looked up on first use and cached in the
 * fields.
 */
using System.Collections;
using UnityEngine;

namespace SOLMEREN.Friend
{
    public class ChatRoomItem : MonoBehaviour
    {
        private UILabel msg;

        private UISprite spFace;

        private UISprite spBg;

        private long task;

        public void SetInfo(string str, int pit)
        {
            if (gameObject.activeInHierarchy == false) { gameObject.SetActive(true); }
            if (msg == null) { msg = transform.Find("Text").GetComponent<UILabel>(); }
            if (spFace == null) { spFace = transform.Find("face").GetComponent<UISprite>(); }
            if (spBg == null) { spBg = transform.Find("Image").GetComponent<UISprite>(); }
            msg.text = str;
            checkFace(str);
            // Background height is the label's vertical offset plus its height plus padding: 15
            // for seats 0 and 3, 8 otherwise. For example, offset -20, height 30 and seat 0 give
            // 20 + 30 + 15 = 65.
            spBg.height = (int)Mathf.Abs(msg.transform.localPosition.y) + msg.height + (pit == 0 || pit == 3 ? 15 : 8);
            // Restarting the coroutine gives each new message a full five seconds on screen.
            StopCoroutine("lateDestroy");
            StartCoroutine("lateDestroy");
        }
        private IEnumerator lateDestroy()
        {
            yield return new WaitForSeconds(5f);
            this.gameObject.SetActive(false);
        }
        /// <summary>
        /// Shows either the face sprite or the text, not both.
        /// </summary>
        private void checkFace(string Msg)
        {
            if (SOLMEREN.Friend.FriendAndChatController.Instance.isHaveFace(Msg))
            {
                spFace.spriteName = SOLMEREN.Friend.FriendAndChatController.Instance.getFaceSpriteName(Msg);
                spFace.gameObject.SetActive(true);
                msg.gameObject.SetActive(false);
            }
            else
            {
                spFace.gameObject.SetActive(false);
                msg.gameObject.SetActive(true);
            }
        }
    }
}
