/*
 * Turns a row of cards into an endless carousel. Every LateUpdate scales each card by its distance
 * from the panel's offset, dims cards more than half a cell away, and wraps cards that drift past
 * 1.5 cells to the other end of the row. The card list stays empty until Update, once user data is
 * present, builds it from GameObjectArray minus one card and springs the panel to a chosen card
 * through turnToGrid.
 */
using Demo.Common.Model;
using Demo.Lib;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Common.View
{
    class ScrollViewEx : MonoBehaviour
    {
        public GameObject[] GameObjectArray;
        private List<GameObject> GameObjectList = new List<GameObject>();

        public float cellWidth = 570f;

        public float cellSuoFang = 0.3f;

        void Start()
        {
  
        }

        void LateUpdate()
        {
            for (int i = 0; i < GameObjectList.Count; i++)
            {
                // Distance is |panel x + card x|, which is zero for a centred card. With cellWidth
                // 570 and cellSuoFang 0.3, a centred card scales to 1 and a card one cell away
                // scales to 0.7.
                float scale = 1 - Math.Abs(transform.localPosition.x - (-(GameObjectList[i].transform.localPosition.x))) * cellSuoFang / cellWidth;

                GameObjectList[i].transform.Find("Sprite").transform.localScale = new Vector3(scale, scale, 1f);

                // Shifting by cellWidth times the card count keeps the spacing, so the row loops
                // without end in both directions.
                if (transform.localPosition.x - (-(GameObjectList[i].transform.localPosition.x)) > cellWidth * 1.5f)
                {
                    GameObjectList[i].transform.localPosition = new Vector3(GameObjectList[i].transform.localPosition.x - cellWidth * GameObjectList.Count, GameObjectList[i].transform.localPosition.y);
                }

                if (transform.localPosition.x - (-(GameObjectList[i].transform.localPosition.x)) < -cellWidth * 1.5f)
                {
                    GameObjectList[i].transform.localPosition = new Vector3(GameObjectList[i].transform.localPosition.x + cellWidth * GameObjectList.Count, GameObjectList[i].transform.localPosition.y);
                }



                // Below 1 - cellSuoFang/2 (0.85 by default), that is more than half a cell off
                // centre, the card is greyed, its TweenScale is stopped and reset, and its scale
                // is forced to 1. Each card needs the Sprite child labels, a TweenScale and a
                // GameInfo.
                if (scale < 1 - cellSuoFang / 2)
                {
                    Color color = new Color(0.8f, 0.8f, 0.8f, 1f);
                    GameObjectList[i].transform.Find("Sprite").GetComponent<UISprite>().color = color;
                    GameObjectList[i].transform.Find("Sprite/LabelLimit").GetComponent<UILabel>().color = color;
                    GameObjectList[i].transform.Find("Sprite/LabelUserCount").GetComponent<UILabel>().color = color;
                    GameObjectList[i].transform.Find("Sprite/Label1").GetComponent<UILabel>().color = color;
                    GameObjectList[i].transform.Find("Sprite/Label2").GetComponent<UILabel>().color = color;
                    GameObjectList[i].GetComponent<TweenScale>().enabled = false;
                    GameObjectList[i].GetComponent<TweenScale>().ResetToBeginning();
                    GameObjectList[i].transform.localScale = Vector3.one;
                    // Cards with gameType -100 swap which of their two linghuafei objects is
                    // visible as they leave or reach the centre.
                    if (GameObjectList[i].GetComponent<GameInfo>().gameType == -100)
                    {
                        GameObjectList[i].transform.Find("linghuafei").gameObject.SetActive(true);
                        GameObjectList[i].transform.Find("Sprite/linghuafei").gameObject.SetActive(false);
                    }
                }
                else
                {
                    GameObjectList[i].transform.Find("Sprite").GetComponent<UISprite>().color = Color.white;
                    GameObjectList[i].transform.Find("Sprite/LabelLimit").GetComponent<UILabel>().color = Color.white;
                    GameObjectList[i].transform.Find("Sprite/LabelUserCount").GetComponent<UILabel>().color = Color.white;
                    GameObjectList[i].transform.Find("Sprite/Label1").GetComponent<UILabel>().color = Color.white;
                    GameObjectList[i].transform.Find("Sprite/Label2").GetComponent<UILabel>().color = Color.white;
                    GameObjectList[i].GetComponent<TweenScale>().enabled = true;
                    if (GameObjectList[i].GetComponent<GameInfo>().gameType == -100)
                    {
                        GameObjectList[i].transform.Find("linghuafei").gameObject.SetActive(false);
                        GameObjectList[i].transform.Find("Sprite/linghuafei").gameObject.SetActive(true);
                    }
                }

            }
        }

        public void turnToGrid(GameObject go)
        {
            // Cards not in the list, such as the one removed by aaaa, are ignored.
            if (GameObjectList.Contains(go))
            {
                // The panel's x is set to minus the card's x, the offset at which LateUpdate gives
                // that card distance zero.
                transform.GetComponent<SpringPanel>().target = new Vector3(-go.transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
                transform.GetComponent<SpringPanel>().enabled = true;
            }
        }
        public void turnToGrid(int index)
        {
            if (GameObjectList.Count > index)
            {
                turnToGrid(GameObjectList[index]);
            }
        }

        /// <summary>
        /// Makes Update's setup run only once, on the first frame where Role is set and
        /// MyCurrentMaxPaoBeishu is positive.
        /// </summary>
        private bool isSetted = false;
        void Update()
        {
            if (UserInfo.Role != null && UserInfo.MyCurrentMaxPaoBeishu > 0 && !isSetted)
            {
                isSetted = true;
                // The value picks which card is removed and which is centred. For example, 150
                // takes the second branch: card 0 is removed and the new index 0 is centred.
                // Indexes passed to turnToGrid refer to the shortened list.
                if (UserInfo.MyCurrentMaxPaoBeishu >= 300 && UserInfo.Role.Gold > 100000)
                {
                    aaaa(0);
                    turnToGrid(1);
                }
                else if (UserInfo.MyCurrentMaxPaoBeishu >= 100)
                {
                    aaaa(0);
                    turnToGrid(0);
                }
                else if (UserInfo.MyCurrentMaxPaoBeishu >= 30)
                {
                    aaaa(2);
                    turnToGrid(2);
                }
                else
                {
                    aaaa(2);
                    turnToGrid(1);
                }
            }
        }

        private void aaaa(int index)
        {
            GameObjectList = new List<GameObject>(GameObjectArray);
            if (GameObjectList.Count > index)
            {
                GameObjectList[index].SetActive(false);
                // The last card takes the removed card's slot so no gap is left. With four cards
                // and index 0, card 3 moves to card 0's position and the list becomes cards 1, 2,
                // 3.
                GameObjectList[GameObjectList.Count - 1].transform.localPosition = GameObjectList[index].transform.localPosition;
                GameObjectList.RemoveAt(index);
            }
        }
    }
}
