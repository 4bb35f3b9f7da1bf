/*
 * Draws one debug button with Unity's immediate-mode GUI. Each click destroys the copies spawned
 * by the last click, then clones the template gem sixteen times under the template's own parent.
 * It then asks that parent's UIGrid to lay the children out again.
 */
using System.Collections.Generic;
using UnityEngine;

public class BombGemPanel : MonoBehaviour
{
    public GameObject gemItem;
    List<GameObject> lstGems = new List<GameObject>();
    private void OnGUI()
    {
        if (GUI.Button(new Rect(100, 100, 100, 100), "开关"))
        {
            foreach (var go in lstGems)
            {
                Destroy(go);
            }
            lstGems.Clear();
            for (int i = 0; i < 16; i++)
            {
                var item = Instantiate(gemItem) as GameObject;
                item.SetActive(true);
                item.transform.parent = gemItem.transform.parent;
                item.transform.localEulerAngles = Vector3.zero;
                item.transform.localPosition = new Vector3(2000, 4000, 0);
                item.transform.localScale = Vector3.one;
                lstGems.Add(item);
            }
            gemItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

        }
    }
}
