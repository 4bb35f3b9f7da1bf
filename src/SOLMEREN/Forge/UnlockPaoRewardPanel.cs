/*
 * Shows a short-lived reward popup and a coin drop. Show builds the popup from a prefab under the
 * 2DUI root only when no instance exists, then sets its label and scatters coins from the player's
 * cannon. The popup's Start records it in the static Instance and destroys it after three seconds,
 * clearing Instance so that the next Show builds a new one.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.Forge
{
    public class UnlockPaoRewardPanel : MonoBehaviour
    {
        public static GameObject Instance;
        public UILabel labelRewardNum;

        void Start()
        {
            Instance = gameObject;
            StartCoroutine(lateDestroy());
        }

        System.Collections.IEnumerator lateDestroy()
        {
            yield return new WaitForSeconds(3);
            Destroy(gameObject);
            Instance = null;
        }

        public static void Show(long jinbiNum = 0)
        {
            // A Show while the popup is still up only rewrites the label. The three-second timer
            // started by the first popup is not restarted.
            if (!(Instance != null))
            {
                GameObject prefab = ResManager.Load(ResPrefabEnum.Buyu_PaoUnlockRewardPanel);
                Instance = GameObject.Instantiate(prefab);
                Instance.transform.parent = GameObject.Find("UI Root/Resolution/2DUI").transform;
                Instance.transform.localPosition = new Vector3(470, -218, 0);
                Instance.transform.localEulerAngles = Vector3.zero;
                Instance.transform.localScale = Vector3.one;
            }

            Instance.GetComponent<UnlockPaoRewardPanel>().labelRewardNum.text = jinbiNum + YLanguage.Translate("金币");

            //掉落金币
            var rewardNum = 30;
            // The coin drop uses 30 coins whatever jinbiNum is, starting from the position
            // returned by the player's cannon.
            LuoJinbi.Show(rewardNum, Cannon.GetRolePao().GetPaoUpPos());
        }
    }
}
