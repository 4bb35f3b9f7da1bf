/*
 * Shows a prize counter at the centre of the 2D UI that rolls up towards num, and destroys it
 * after 3 seconds. The static instance reference lets isShowing report whether a popup is
 * currently up. The lateDead coroutine clears that reference when the popup is destroyed.
 */
using SOLMEREN.Common.Model;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class BaoFuLa : MonoBehaviour
    {
        private static GameObject instance = null;
        private long num;
        public UILabel labelNum;
        public UILabel labelNumFangDa;
        private long currentNum;

        void Start()
        {
            StartCoroutine(lateDead());
        }

        System.Collections.IEnumerator lateDead()
        {
            yield return new WaitForSeconds(3);
            instance = null;
            Destroy(gameObject);
        }
        void Update()
        {
            // While more than 100 below the target, the counter adds a random step between a tenth
            // and a third of the remaining gap. For example, with num 10000 and current 0, it adds
            // between 1000 and 3333. Once within 100, the label snaps to num.
            if (currentNum <= (num - 100))
            {
                currentNum += (long)Random.Range((num - currentNum) / 10, (num - currentNum) / 3);
                GalveDor.TextAddFunc.SetText(labelNum, currentNum.ToString());
                GalveDor.TextAddFunc.SetText(labelNumFangDa, currentNum.ToString());
            }
            else
            {
                GalveDor.TextAddFunc.SetText(labelNum, num.ToString());
                GalveDor.TextAddFunc.SetText(labelNumFangDa, num.ToString());
            }
        }

        public static void Show(long num)
        {
            GameObject go = ResManager.Load(ResPrefabEnum.Buyu_FX_BaoFuLa);
            instance = GameObject.Instantiate(go);
            instance.transform.parent = GameObject.Find("UI Root/Resolution/2DUI").transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            // num is assigned right after Instantiate, before the component's first Update runs,
            // so Update never counts towards zero.
            instance.GetComponent<BaoFuLa>().num = num;
            SoundCommon.PlayUnlockPaoSuccess();
        }

        public static bool isShowing()
        {
            return instance != null;
        }
    }
}
