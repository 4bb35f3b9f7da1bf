/*
 * Pops up the gold reward for unlocking a cannon. Show places the prefab under the 2D UI camera at
 * a fixed position, fills in the amount and drops coins from the player's cannon. Each instance
 * destroys itself three seconds after Start.
 */
using System.Collections;
using Demo.Common.View;
using UnityEngine;

namespace Demo.GameBuyu
{
    /// <summary>
    /// 解锁新炮台的奖励显示.
    /// </summary>
    public class UnlockPaoRewardPanel : MonoBehaviour
    {
        public UILabel labelRewardNum;

        // Use this for initialization
        void Start()
        {
            StartCoroutine(lateDestroy());
        }

        private IEnumerator lateDestroy()
        {
            yield return new WaitForSeconds(3f);
            Destroy(gameObject);
        }

        public static void Show(long jinbiNum = 0)
        {
            GameObject UIRes = Lib.ResManager.getOne().Load(Lib.ResKey.Common_Window_PaoUnlockRewardPanel) as GameObject;
            GameObject go = Instantiate(UIRes) as GameObject;
            go.transform.parent = Demo.Lib.GOManager.getOne().Get("UI Root/Resolution/2DUI/Camera").transform;
            go.transform.localPosition = new Vector3(420, -272);
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.GetComponent<UnlockPaoRewardPanel>().labelRewardNum.text = jinbiNum.ToString();
            int luoNum = 0;
            // The number of coins depends on the amount, using strict tiers: above 5000 gives 120,
            // above 2000 gives 100, above 1000 gives 80, and anything else gives 50. For example,
            // exactly 2000 gives 80, and the default of 0 gives 50.
            if (jinbiNum > 5000)
            {
                luoNum = 120;
            }
            else if (jinbiNum > 2000)
            {
                luoNum = 100;
            }
            else if (jinbiNum > 1000)
            {
                luoNum = 80;
            }
            else
            {
                luoNum = 50;
            }
            //落金币
            LuoJinbi.Show(luoNum, Buyu.View.Pao.GetRolePao().GetPaoUpPos());
        }

    }
}
