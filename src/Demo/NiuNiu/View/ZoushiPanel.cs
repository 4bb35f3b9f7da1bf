/*
 * Shows a grid of icon clones built from a list of GameWinLostRecord entries, with one column per
 * record and four rows, one for each of player1 to player4. A caller passes the list in with
 * setData and then calls show, which activates the panel and rebuilds the grid. The exit button
 * only hides the panel. Each rebuild first destroys the clones from the previous one, so repeated
 * show calls never stack grids.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.NiuNiu.Network;
using Demo.NiuNiu.Model;
using Demo.Common.View;
using Demo.Common.Network;
namespace Demo.NiuNiu.View
{
    public class ZoushiPanel : MonoBehaviour
    {
        void Start()
        {
            UIEventListener.Get(buttonExit).onClick = onClose;
        }

        /// <summary>
        /// Holds the list passed to setData itself, not a copy, so changes the caller makes to it
        /// afterwards appear at the next show.
        /// </summary>
        List<GameWinLostRecord> data = new List<GameWinLostRecord>();
        public void onClose(GameObject go)
        {
            gameObject.SetActive(false);
        }
        public void setData(List<GameWinLostRecord> dataTmp)
        {
            data = dataTmp;
        }
        public void show()
        {
            gameObject.SetActive(true);
            // The grid is rebuilt on every show, after activation, so it reflects whatever list
            // setData last supplied.
            setContent();

        }

        public GameObject buttonExit;
        public GameObject itemPrefab;
        /// <summary>
        /// Tracks every clone made by setContent so the next rebuild can destroy them; four entries
        /// are added per record.
        /// </summary>
        List<GameObject> cloneGameObject = new List<GameObject>();
        void setContent()
        {
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();

            int count = 0;
            // Walks the list from its last entry to its first, so the last record lands in the
            // leftmost column; with three records, index 2 sits at x offset 0, index 1 at 106 and
            // index 0 at 212.
            for (int i = data.Count - 1; i >= 0; i--)
            {
                GameObject item;
                item = Instantiate(itemPrefab) as GameObject;
                // Clones share the prefab's parent and are placed relative to the prefab's own
                // local position, so the prefab marks the top-left cell of the grid.
                item.transform.parent = itemPrefab.transform.parent;
                item.transform.localScale = Vector3.one;
                item.transform.localEulerAngles = Vector3.zero;
                item.transform.localPosition = itemPrefab.transform.localPosition + new Vector3(count * 106, 0, 0);
                cloneGameObject.Add(item);

                // Activation is needed because the prefab is switched off at the end of every
                // rebuild, and Instantiate carries that inactive state over to later clones.
                item.SetActive(true);
                // A value of 1 or 2 selects one of the two sprites; any other value leaves the
                // clone with the prefab's sprite.
                if (data[i].player1 == 1)
                {
                    item.GetComponent<UISprite>().spriteName = "icon-sheng";
                }
                else if (data[i].player1 == 2)
                {
                    item.GetComponent<UISprite>().spriteName = "icon-fu";
                }

                item = Instantiate(itemPrefab) as GameObject;
                item.transform.parent = itemPrefab.transform.parent;
                item.transform.localScale = Vector3.one;
                item.transform.localEulerAngles = Vector3.zero;
                // Each player row sits 120 units below the one before it: player1 at 0, player2 at
                // -120, player3 at -240 and player4 at -360.
                item.transform.localPosition = itemPrefab.transform.localPosition + new Vector3(count * 106, -120, 0);
                cloneGameObject.Add(item);


                item.SetActive(true);
                if (data[i].player2 == 1)
                {
                    item.GetComponent<UISprite>().spriteName = "icon-sheng";
                }
                else if (data[i].player2 == 2)
                {
                    item.GetComponent<UISprite>().spriteName = "icon-fu";
                }

                item = Instantiate(itemPrefab) as GameObject;
                item.transform.parent = itemPrefab.transform.parent;
                item.transform.localScale = Vector3.one;
                item.transform.localEulerAngles = Vector3.zero;
                item.transform.localPosition = itemPrefab.transform.localPosition + new Vector3(count * 106, -240, 0);
                cloneGameObject.Add(item);


                item.SetActive(true);
                if (data[i].player3 == 1)
                {
                    item.GetComponent<UISprite>().spriteName = "icon-sheng";
                }
                else if (data[i].player3 == 2)
                {
                    item.GetComponent<UISprite>().spriteName = "icon-fu";
                }

                item = Instantiate(itemPrefab) as GameObject;
                item.transform.parent = itemPrefab.transform.parent;
                item.transform.localScale = Vector3.one;
                item.transform.localEulerAngles = Vector3.zero;
                item.transform.localPosition = itemPrefab.transform.localPosition + new Vector3(count * 106, -360, 0);
                cloneGameObject.Add(item);


                item.SetActive(true);
                if (data[i].player4 == 1)
                {
                    item.GetComponent<UISprite>().spriteName = "icon-sheng";
                }
                else if (data[i].player4 == 2)
                {
                    item.GetComponent<UISprite>().spriteName = "icon-fu";
                }

                count++;

            }
            // Hides the template so only clones show; this also runs when the list is empty, which
            // leaves an empty grid.
            itemPrefab.SetActive(false);
        }

    }
}
