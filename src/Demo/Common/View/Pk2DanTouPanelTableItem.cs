/*
 * Handles one table tile in the race lobby grid. It stores its table number and each seat's user
 * id as GameObjectData values, draws each seat's nick, avatar and ready marker, and sends an enter
 * request when clicked. Pk2DanTouPanel creates the tiles and calls SetBaseInfo once. It then calls
 * SetTableUser, EmptyTableUser and UpdateTable as users arrive, leave and change state. A seat
 * counts as taken when its user object is active, and 0u in its data means no user.
 */
using Demo.Buyu.Network;
using Demo.Common.View;
using Demo.Lib;
using SOLMEREN.Lib;
using UnityEngine;
using GameObjectData = Demo.Lib.GameObjectData;

namespace Demo.Common.View
{
    public class Pk2DanTouPanelTableItem : MonoBehaviour
    {
        public GameObject LabelOnTable;     // 桌子编号
        public GameObject site1;
        public GameObject site2;
        public GameObject site1user;
        public GameObject site2user;
        public GameObject site1empty;
        public GameObject site1avatar;
        public GameObject site1nick;
        public GameObject site1already;
        public GameObject site2empty;
        public GameObject site2avatar;
        public GameObject site2nick;
        public GameObject site2already;
        
        // Start is called before the first frame update
        void Start()
        {
            UIEventListener.Get(gameObject).onClick = onShowTableInfo;

            // Seats start at 0u; the value must stay a uint, since EmptyTableUser and UpdateTable
            // unbox it as uint.
            GameObjectData.Get(site1).SetValue(0u);
            GameObjectData.Get(site2).SetValue(0u);
        }
        
        // 2个座位都满的时候 弹出提示
        private void onShowTableInfo(GameObject go)
        {
            // Whether the table is full is judged from which seat user objects are visible, not
            // from the panel's maps.
            if (site1user.activeSelf && site2user.activeSelf)
            {
                MessageToast.Show("人数已满，无法进入",MessageToast.speed.normal,"[73BDEE]");
                return;
            }           
            // 点击桌子上桌子
            int tableId = (int)GameObjectData.Get(gameObject).Data;
            // Sends the int table number that SetBaseInfo stored, starting at 1.
            RequestSender.Pk2Dantou_Send_ENTER_RACE_TABLE_REQUEST(tableId);
        }

        public void SetBaseInfo(int tableNum)
        {
            // 作为数据存储
            GameObjectData.Get(gameObject).SetValue(tableNum);
            // 表格编号
            LabelOnTable.GetComponent<UILabel>().text = tableNum.ToString();
        }
        
        // 玩家侧上桌子
        public void SetTableUser(InTableUser user)
        {
            // Fills seat 1 first, then seat 2. Status 1 shows the ready marker and any other
            // status hides it; a third user only logs.
            if (site1user.activeSelf == false)
            {
                site1user.SetActive(true);
                site1empty.SetActive(false);
                
                site1nick.GetComponent<UILabel>().text = user.nick;
                site1avatar.GetComponent<UISprite>().spriteName = user.headImg.ToString();
                GameObjectData.Get(site1).SetValue(user.userId);
                if (user.status == 1)
                {
                    site1already.SetActive(true);
                }
                else
                {
                    site1already.SetActive(false);
                }
                
            }
            else if(site2user.activeSelf == false)
            {
                site2user.SetActive(true);
                site2empty.SetActive(false);
                
                site2nick.GetComponent<UILabel>().text = user.nick;
                site2avatar.GetComponent<UISprite>().spriteName = user.headImg.ToString();
                GameObjectData.Get(site2).SetValue(user.userId);
                if (user.status == 1)
                {
                    site2already.SetActive(true);
                }
                else
                {
                    site2already.SetActive(false);
                }
                
            }
            else
            {
                YLog.Error("============== Bug 人已经坐满了 =====================");
            }
        }
        
        // 设置真正的用户上桌子的时候
        public void EmptyTableUser(InTableUser user)
        {
            // Matches by stored user id, so a user in seat 2 is found even after seat 1 has
            // emptied; the matched seat goes back to 0u and shows its empty state.
            if ((uint) GameObjectData.Get(site1).GetValue() == user.userId)
            {
                GameObjectData.Get(site1).SetValue(0u);
                site1user.SetActive(false);
                site1empty.SetActive(true);
                site1already.SetActive(false);
            }
            else if ((uint) GameObjectData.Get(site2).GetValue() == user.userId)
            {
                GameObjectData.Get(site2).SetValue(0u);
                site2user.SetActive(false);
                site2empty.SetActive(true);
                site2already.SetActive(false);
            }
            else
            {
                YLog.Error("============== Bug 人已经坐满了 =====================");
            }
        }

        // 玩家侧桌子的信息更新
        public void UpdateTable(InTableUser tableUser)
        {
            // An empty seat reads as 0u, which never matches a real user id.
            uint siteUser1 = (uint)GameObjectData.Get(site1).GetValue();
            uint siteUser2 = 0;
            if (GameObjectData.Get(site2) != null)
            {
                siteUser2 = (uint)GameObjectData.Get(site2).GetValue();
            }
            if (siteUser1 == tableUser.userId)
            {
                // 游戏状态是加载中
                site1already.SetActive(true);
            }
            else if (siteUser2 == tableUser.userId)
            {
                site2already.SetActive(false);
            }

            // The label changes only when both seat users are in TableUserMap with status 2.
            // Nothing here puts the table number back; SetBaseInfo writes it.
            if (Pk2DanTouPanel.TableUserMap.ContainsKey(siteUser1))
            {
                if (Pk2DanTouPanel.TableUserMap[siteUser1].status == 2)
                {
                    if (Pk2DanTouPanel.TableUserMap.ContainsKey(siteUser2))
                    {
                        if (Pk2DanTouPanel.TableUserMap[siteUser2].status == 2)
                        {
                            LabelOnTable.GetComponent<UILabel>().text = "正在游戏...";

                        }
                    }
                }
            }
           
        }

    }
}
