/*
 * Lists the guild's tables from the room model and sends a table choice to the game network.
 * showUI destroys earlier clones, then clones the template row for each table whose ID is above
 * the guild level times 100. Each row gets its number, occupancy and fill bar, and the table ID is
 * stored on it before the grid repositions. Clicking a row sends that ID unless
 * RoomCreateModel.isMan returns true for it. The start button sends -1 instead of a table ID.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.GameBuyu;

namespace SOLMEREN.Guild
{
    public class GuildRoom : MonoBehaviour
    {
        List<GameObject> ItemList = new List<GameObject>();
       public GameObject Item;
       public GameObject BtnSart;
       public UILabel RuleDesc;
       // Use this for initialization
       void Start()
       {
          UIEventListener.Get(BtnSart).onClick = OnStart;
        }
       //加载桌子界面
       public void showUI()
       {
           // Old rows are destroyed first, so repeated calls do not stack duplicate rows.
           for (int i = 0; i < ItemList.Count; i++)
           {
               Destroy(ItemList[i]);
           }
           ItemList.Clear();
           Dictionary<int, Msg.TableInfo> tableinfo = RoomCreateModel.Instance.tableData;
           RuleDesc.text = CfgModel.Instance.GetErrMsg(17001005);
           foreach (var item in tableinfo)
           {
               Debug.Log("<color=green>-----ti.TableId---" + item.Value.TableId + " , item.IsPwd --> " + item.Value.IsPwd + " ,ti.PeopleCount" + item.Value.PeopleCount + "</color>");
               // Example: at guild level 2 only tables above 200 are kept, and table 201 is
               // labeled "1" through TableId % 100.
               if (item.Value.TableId > GuildModel.Instance.guildInfoRep.GuildLevel * 100)
               {
                   GameObject Clone_item = GameObject.Instantiate(Item) as GameObject;
                   Clone_item.transform.parent = Item.transform.parent;
                   Clone_item.transform.localScale = Vector3.one;
                   Clone_item.transform.localPosition = Vector3.zero;
                   Clone_item.SetActive(true);
                   Clone_item.transform.Find("Index").GetComponent<UILabel>().text = (item.Value.TableId % 100).ToString();
                   GameObjectData.Get(Clone_item).SetValue(item.Value.TableId);
                   Clone_item.transform.Find("jindu/count").GetComponent<UILabel>().text = item.Value.PeopleCount + "/" + item.Value.MaxCount;
                   // A full table shows the Max marker instead of filling the bar. Otherwise the
                   // bar is people over max, so 3 of 4 gives 0.75.
                   if (item.Value.PeopleCount >= item.Value.MaxCount)
                   {
                       Clone_item.transform.Find("jindu/Max").gameObject.SetActive(true);
                   }
                   else
                   {
                       Clone_item.transform.Find("jindu/Max").gameObject.SetActive(false);
                       Clone_item.transform.Find("jindu").GetComponent<ProgressBar>().SetProgress((item.Value.PeopleCount) * 1f / (item.Value.MaxCount));
                   }
                   UIEventListener.Get(Clone_item).onClick = OnChooseRoom;
                   Clone_item.SetActive(true);
                   ItemList.Add(Clone_item);
               } 
            }
            // The template stays hidden so only clones show, and the grid lays them out on its
            // next update.
            Item.SetActive(false);
            Item.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }
       
       void OnChooseRoom(GameObject go)
       {
           // Reads the table ID that showUI stored on the row.
           int tableId =  (int)GameObjectData.Get(go).Data;
           if ( RoomCreateModel.Instance.isMan(tableId) ) 
           {
               SOLMEREN.Common.View.MessageToast.Show(CfgModel.Instance.GetErrMsg(15000009), Common.View.MessageToast.speed.normal);
               return;
           }
           
           Debug.Log("<color=green>-----ti.TableId---</color>" + tableId);
           HallController.needShowPanel = ShowPanel.GuildRoom;
           GamePuTongNet.Instance.SendSelectTable(tableId,string.Empty);
       }
       
       void OnStart(GameObject go)
       {
           GamePuTongNet.Instance.SendSelectTable(-1,string.Empty);
       }

    }
}
