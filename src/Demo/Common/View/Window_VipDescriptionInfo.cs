/*
 * Shows a detail pager for VIP benefits: one full-width block per non-zero VIP level, 1600 units
 * apart, each listing its benefits in two columns, with left and right buttons that spring the
 * strip one block at a time. show creates the panel once under the UI root, restacks its three
 * sub-panels, then rebuilds the blocks and jumps to the requested page. Every block carries its
 * own close button wired to OnClose, which destroys the panel and clears instance.
 * Window_VipDescription calls show with the level of the tapped block.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.View
{
    public class Window_VipDescriptionInfo : MonoBehaviour
    {  
        public GameObject LeftButton;
        public GameObject RightButton;
        public static GameObject instance = null;

        public GameObject VipBlock;
        /// <summary>
        /// One-based page index; page k shows the k-th placed block, which matches VIP level k when
        /// the config lists levels 1 upward in order.
        /// </summary>
        int current = 1;
        /// <summary>
        /// Width of one page; block positions and scroll offsets are multiples of it.
        /// </summary>
        float VipJianju = 1600.0f;

        /// <summary>
        /// Blocks from the previous rebuild, destroyed at the start of the next one.
        /// </summary>
        List<GameObject> cloneGameObject = new List<GameObject>();
 
        void Start()
        {

            UIEventListener.Get(LeftButton).onClick = TrunLeft;
            UIEventListener.Get(RightButton).onClick = TrunRight;
        }

        public static Window_VipDescriptionInfo GetOne()
        {
            return instance.GetComponent<Window_VipDescriptionInfo>();
        }

        /// <summary>
        /// Reuses an open panel, so a second call only restacks it, rebuilds the blocks and scrolls
        /// to the new level.
        /// </summary>
        public static void show(int VipNum = 1)
        {
            if (instance == null)
            {
                GameObject obj = ResManager.getOne().Load(ResKey.Common_Window_VipDescriptionInfo, string.Empty) as GameObject;
                instance = GameObject.Instantiate(obj) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.transform.localScale = Vector3.one;
            }
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
            instance.transform.Find("Body/ScrollView").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.transform.Find("Body/ScrollView").GetComponent<UIPanel>().sortingOrder = 400;
            // The background sub-panel gets its own depth, as do the root and the scroll view.
            instance.transform.Find("Body/Bg").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.transform.Find("Body/Bg").GetComponent<UIPanel>().sortingOrder = 400;
            GetOne().VipDescsSetToContent(VipNum);
        }

        void OnClose(GameObject button)
        {
            instance = null;
           
            GameObject.Destroy(gameObject);

        }
     
        void VipDescsSetToContent(int VipNum = 1)
        {
            Dictionary<int, VipConfig> VipDict = UserInfo.GetVipLevelConfig();
            if (VipDict.Count > 0)
            {
                for (int i = 0; i < GetOne().cloneGameObject.Count; i++)
                {
                    GameObject.Destroy(GetOne().cloneGameObject[i]);
                }
                cloneGameObject.Clear();
                int ii = 0;
                foreach (VipConfig vip in UserInfo.GetVipLevelConfig().Values)
                {
                    if (vip.vipLevel == 0)
                    {
                        continue;
                    }
                    GameObject go;
                    Vector3 pos = new Vector3(VipBlock.transform.localPosition.x + VipJianju * ii, VipBlock.transform.localPosition.y, VipBlock.transform.localPosition.z);
                    go = GameObject.Instantiate(VipBlock) as GameObject;
                    go.transform.parent = VipBlock.transform.parent;
                    go.transform.localPosition = pos;
                    go.transform.localEulerAngles = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    cloneGameObject.Add(go);
                    // Close buttons live inside each cloned block, so every clone is wired here
                    // rather than in Start.
                    UIEventListener.Get(go.transform.Find("ButtonClose").gameObject).onClick = OnClose;
                    go.transform.Find("vipLevel").GetComponent<UISprite>().spriteName = "" + vip.vipLevel;
                    // The fuli child is the template for benefit lines; it is cleared here and
                    // hidden after cloning, leaving only the clones visible.
                    go.transform.Find("fuli").GetComponent<UILabel>().text = "";

                    // The description holds benefit entries separated by '|', each of the form
                    // messageId:args:flag, with args separated by commas.
                    string[] fulili = vip.description.Split('|');
                    for (int i = 0; i < fulili.Length; i++)
                    {
                        // When item sending is disabled, the last entry of every level above 1 is
                        // dropped; its slot stays empty because positions follow i.
                        if (!Items.cpsForSendItemConfig.CanSendItem && vip.vipLevel > 1 && i == fulili.Length - 1)
                        {
                            continue;
                        }
                        // Entries without exactly three fields are skipped.
                        string[] fuliX = fulili[i].Split(':');
                        if (fuliX.Length == 3)
                        {
                            GameObject sprite = GameObject.Instantiate(go.transform.Find("fuli").gameObject) as GameObject;
                            sprite.transform.parent = go.transform.Find("fuli").parent;
                            sprite.transform.localEulerAngles = Vector3.zero;
                            sprite.transform.localScale = Vector3.one;
                            // Even indexes go to the left column (x -230) and odd ones to the
                            // right (x 310), two per row, with rows 100 units apart starting at y
                            // 170; e.g. i = 3 lands at (310, 70).
                            if (i % 2 == 0)
                            {
                                sprite.transform.localPosition = new Vector3(-230, 170 - 100 * (i / 2), 0);
                            }
                            else
                            {
                                sprite.transform.localPosition = new Vector3(310, 170 - 100 * (i / 2), 0);
                            }
                            // The text comes from Handle_CMD_GET_CLIENT_MSG_REP.getMSG with the
                            // message id and argument list; int.Parse throws on a non-numeric id.
                            sprite.GetComponent<UILabel>().text = Handle_CMD_GET_CLIENT_MSG_REP.getMSG(int.Parse(fuliX[0]), fuliX[1].Split(','));
                            // Flag "1" shows the Label child; any other value shows the Sprite
                            // child.
                            sprite.transform.Find("Label").gameObject.SetActive(fuliX[2] == "1");
                            sprite.transform.Find("Sprite").gameObject.SetActive(fuliX[2] != "1");
                        }
                    }
                    go.transform.Find("fuli").gameObject.SetActive(false);


                    go.SetActive(true);
     
                    ii++;
                }
            }
            VipBlock.SetActive(false);
            // Jumps straight to the requested page: the clip offset and the container position
            // move by the same amount in opposite directions, so the content stays aligned with
            // the clip area; VipNum 3 gives offset 3200 and position -3200. setcurrent then aims
            // the spring at that same spot and refreshes the buttons.
            current = VipNum;
            VipBlock.transform.parent.GetComponent<UIPanel>().clipOffset = new Vector2(VipJianju * (current - 1), VipBlock.transform.parent.localPosition.y);
            VipBlock.transform.parent.localPosition = new Vector3(-VipJianju * (current - 1), VipBlock.transform.parent.localPosition.y);
            setcurrent();


        }

        void TrunLeft(GameObject button)
        {
            if (current > 1)
            {
                current -= 1;
                setcurrent();
            }
        }

        void TrunRight(GameObject button)
        {
            // The last page is Count - 1, because level 0 has no block.
            if (current < UserInfo.GetVipLevelConfig().Count - 1)
            {
                current += 1;
                setcurrent();
            }
        }

        void setcurrent()
        {
            // The target x is minus one page width for each page past the first.
            VipBlock.transform.parent.GetComponent<SpringPanel>().target = new Vector3(-VipJianju * (current - 1), VipBlock.transform.parent.localPosition.y, 0);
            VipBlock.transform.parent.GetComponent<SpringPanel>().enabled = true;
            // At either end the button's collider is turned off and it shows the disabled sprite;
            // otherwise the collider is on, and both UIButton.normalSprite and the current sprite
            // are reset so the button regains its normal look after having been disabled.
            if (current == 1)
            {
                LeftButton.GetComponent<BoxCollider>().enabled = false;
                LeftButton.GetComponent<UISprite>().spriteName = "anniu-huandaobucheng";
            }
            else
            {
                LeftButton.GetComponent<BoxCollider>().enabled = true;
                LeftButton.GetComponent<UIButton>().normalSprite = "anniu-huadong";
                LeftButton.GetComponent<UISprite>().spriteName = "anniu-huadong";
            }

            if (current == UserInfo.GetVipLevelConfig().Count - 1)
            {
                RightButton.GetComponent<BoxCollider>().enabled = false;
                RightButton.GetComponent<UISprite>().spriteName = "anniu-huandaobucheng";
            }
            else
            {
                RightButton.GetComponent<BoxCollider>().enabled = true;
                RightButton.GetComponent<UIButton>().normalSprite = "anniu-huadong";
                RightButton.GetComponent<UISprite>().spriteName = "anniu-huadong";
            }
        }
    }
}
