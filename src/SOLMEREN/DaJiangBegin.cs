/*
 * Spawns the big-race banner prefab under the Water node at local (960, 540). It shows either the
 * begin or the finish child, then destroys itself after 2 seconds. Show stores the type on the new
 * component before Unity calls Start, so Start sees the requested type.
 */
using System.Collections;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN
{
    public class DaJiangBegin : MonoBehaviour
    {
        public GameObject begin;
        public GameObject finish;
        /// <summary>
        /// A value of 0 shows the begin child. Any other value shows the finish child.
        /// </summary>
        private int type;

        // Use this for initialization
        private void Start()
        {
            if (type == 0)
            {
                begin.SetActive(true);
                finish.SetActive(false);
            }
            else
            {
                begin.SetActive(false);
                finish.SetActive(true);
            }


            // The object removes itself, so a caller never has to clean it up.
            StartCoroutine(Suicide());
        }

        private IEnumerator Suicide()
        {
            yield return new WaitForSeconds(2);
            Destroy(gameObject);
        }

        public static void Show(int type = 0)
        {
            var begin =
                Instantiate(
                    ResManager.Load(ResPrefabEnum.BigRaceBegin)) as GameObject;
            begin.transform.SetParent(GameObject.Find("UI Root/Resolution/3DGameObject/Water").transform);
            begin.transform.localPosition = new Vector3(960, 540);
            begin.transform.localEulerAngles = Vector3.zero;
            begin.transform.localScale = Vector3.one;
            // This assignment happens before Start runs, so the banner shows the child chosen
            // here.
            begin.GetComponent<DaJiangBegin>().type = type;
        }
    }
}
