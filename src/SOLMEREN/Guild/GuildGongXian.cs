/*
 * Shows the weekly rank list in a popup. Show creates the panel once, then SetContent builds one
 * GuildGongXianItem row per entry from a hidden template. An Empty placeholder is shown when the
 * list has no entries. The static instance field ties Show, GetOne and Close together, so one
 * panel is tracked at a time.
 */
using Msg;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.Guild
{
    public class GuildGongXian : BasePanel
    {
        public GameObject BtnClose;
        public GameObject Item;
        public GameObject Empty;

        private List<GameObject> cloneGameObject = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = Close;
        }

        static GuildGongXian instance = null;

        public static void Show(List<GuildGongXianWeekRankInfo> data)
        {
            if (instance == null)
            {
                instance = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GuildGongXian, true) as GuildGongXian;
            }
            GetOne().SetContent(data);
        }

        void SetContent(List<GuildGongXianWeekRankInfo> data)
        {
            // Rows from the previous Show are destroyed, so repeated calls replace the list
            // instead of appending to it.
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                GameObject.Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();

            for (int i = 0; i < data.Count; i++)
            {
                GameObject go = GameObject.Instantiate(Item);
                go.transform.parent = this.Item.transform.parent;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localPosition = Vector3.zero;
                go.SetActive(true);
                cloneGameObject.Add(go);

                // The template must carry a GuildGongXianItem component, which writes the row's
                // labels and rank badge.
                go.GetComponent<GuildGongXianItem>().SetData(data[i]);
            }

            Item.SetActive(false);

            // An empty list leaves no rows and shows Empty; a list of 3 entries hides it.
            if (data.Count > 0)
            {
                Empty.SetActive(false);
            }
            else
            {
                Empty.SetActive(true);
            }
            // The grid lays out the new rows on its next update.
            this.Item.transform.parent.GetComponent<UIGrid>().repositionNow = true;

        }

        public static GuildGongXian GetOne()
        {
            return instance;
        }

        public static void Close()
        {
            if (GetOne() != null)
            {
                GetOne().Close(null);
            }
        }

        void Close(GameObject go)
        {
            // Clearing instance lets a later Show push a new panel.
            instance = null;
            UIManager.GetInstance.CloseWin(this);
        }
    }
}
