/*
 * Shows a small prize number at a given position on the water layer at 0.3 scale, and destroys it
 * after 3 seconds. The static instance reference drives isShowing.
 */
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class BaoFuLa_Xiao : MonoBehaviour
    {
        private static GameObject instance = null;
        private long num;
        public UILabel labelNum;

        void Start()
        {
            // Start runs after Show has returned, so num is already set when the label is filled.
            labelNum.text = num.ToString();
            StartCoroutine(lateDead());
        }

        System.Collections.IEnumerator lateDead()
        {
            yield return new WaitForSeconds(3);
            instance = null;
            Destroy(gameObject);
        }

        public static void Show(long num, Vector3 pos)
        {
            GameObject go = ResManager.Load(ResPrefabEnum.Buyu_FX_BaoFuLa_Xiao);
            instance = GameObject.Instantiate(go);
            instance.transform.parent = GameObject.Find("UI Root/Resolution/3DGameObject/Water").transform;
            instance.transform.localPosition = pos;
            instance.transform.localScale = Vector3.one * 0.3f;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.GetComponent<BaoFuLa_Xiao>().num = num;
        }

        public static bool isShowing()
        {
            return instance != null;
        }
    }

    
}
