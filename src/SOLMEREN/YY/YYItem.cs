/*
 * One reward row in the YY panel. showType picks which requirement label is shown and records the
 * reward kind. setDetailNum records the requirement value and writes it into all three labels.
 * showBtn picks the button state. A click sends the claim request that matches the recorded kind
 * and value, so showType and setDetailNum must run before the row is clicked.
 */
using Demo.Lib;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN;
namespace SOLMEREN.YY
{
    public class YYItem : MonoBehaviour
    {
        public static GameObject instance = null;
        /// <summary>
        /// Parallel slot arrays; showData fills exactly three of each.
        /// </summary>
        public GameObject[] rewardIcons;
        public GameObject[] rewardNames;
        public GameObject getBtn;
        public GameObject grayBtn;
        public GameObject alreBtn;

        public GameObject loginLab;//累计登录
        public GameObject paobeiLab;//泡倍
        public GameObject levelLab;//yy等级

        private int typeId;//点击奖励的类型
        private int currentId;//点击奖励的ID

        // Use this for initialization
        void Start()
        {
            // The grayed button also sends a claim, so the server decides whether the claim is
            // allowed.
            UIEventListener.Get(getBtn).onClick = OnSubmit;
            UIEventListener.Get(grayBtn).onClick = OnSubmit;
        }

        /// <summary>
        /// 0 shows the grayed button, 1 the claim button and 2 the already-claimed marker. Any
        /// other value leaves the buttons as they were.
        /// </summary>
        public void showBtn(int state)
        {
            switch (state)
            {
                case 0:
                    getBtn.SetActive(false);
                    grayBtn.SetActive(true);
                    alreBtn.SetActive(false);
                    break;
                case 1:
                    getBtn.SetActive(true);
                    grayBtn.SetActive(false);
                    alreBtn.SetActive(false);
                    break;
                case 2:
                    getBtn.SetActive(false);
                    grayBtn.SetActive(false);
                    alreBtn.SetActive(true);
                    break;
            }
        }
        //累计登录  泡倍  等级的设置
        public void setDetailNum(int num)
        {
            currentId = num;
            // The bracketed hex codes are NGUI color tags and [-] closes the nearest one, so only
            // the number is drawn in the second color.
            loginLab.GetComponent<UILabel>().text = "[2D61B0FF]累计登录 [DE0400FF]" + num + "[-] [2D61B0FF]天[-]";
            paobeiLab.GetComponent<UILabel>().text = "[2D61B0FF]解锁 [DE0400FF]" + num + "[-] [2D61B0FF]倍炮[-]";
            levelLab.GetComponent<UILabel>().text = "[2D61B0FF]YY等级达到 [DE0400FF]" + num + "[-] [2D61B0FF]级[-]";
        }
        public void showData(string reward)
        {
            // Expects at least three parsed items; fewer entries, or fewer than three slots, makes
            // the index below throw.
            System.Collections.Generic.List<Demo.Common.Network.CommonItemNum> data = ArrayUtil.GetItemList(reward);
            for (int i = 0; i < 3; i++)
            {
                rewardIcons[i].GetComponent<UISprite>().spriteName = CfgModel.Instance.GetItemPic(data[i].itemId, true);
                rewardNames[i].GetComponent<UILabel>().text = data[i].itemNum.ToString();
            }
        }

        //累计 泡倍 yy等级的设置
        public void showType(int state)
        {
            typeId = state;
            switch (state)
            {
                case 0:
                    loginLab.SetActive(true);
                    paobeiLab.SetActive(false);
                    levelLab.SetActive(false);
                    break;
                case 1:
                    loginLab.SetActive(false);
                    paobeiLab.SetActive(true);
                    levelLab.SetActive(false);
                    break;
                case 2:
                    loginLab.SetActive(false);
                    paobeiLab.SetActive(false);
                    levelLab.SetActive(true);
                    break;
            }
        }


        /// <summary>
        /// The login claim sends no value, while the other two send currentId as the requirement
        /// number; a typeId outside 0 to 2 sends nothing.
        /// </summary>
        private void OnSubmit(GameObject go)
        {
            switch (typeId)
            {
                case 0:
                    YYNet.Instance.GetYYLoginRewardReq();
                    break;
                case 1:
                    YYNet.Instance.GetYYMultipleRewardReq(currentId);
                    break;
                case 2:
                    YYNet.Instance.GetYYLevelRewardReq(currentId);
                    break;
            }
        }
    }

}
