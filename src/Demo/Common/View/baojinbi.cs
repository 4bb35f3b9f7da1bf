/*
 * Spawns a coin-burst effect under the UI root at a given position, turns on one of its effect
 * children chosen by index, and destroys the effect after four seconds.
 */
using System.Collections;
using Demo.Lib;
using UnityEngine;

/**************************************
 * 文件名    : baojinbi.cs
 * 编写时间  : 2016-5-9
 ***************************************/
namespace Demo.Common.View
{
    public class baojinbi : MonoBehaviour
    {
        public GameObject[] xiaoguo;
        #region 调用接口
        /// <summary>
        /// An out-of-range index is clamped into the array: with three effects, 5 becomes 2 and -1
        /// becomes 0.
        /// </summary>
        public static void Show(int xiaoGuo = 0, Vector3 position = new Vector3() )
        {
            var prefab = ResManager.getOne().Load(ResKey.Common_Widget_baojinbi, string.Empty) as GameObject;
            var instance = Instantiate<GameObject>(prefab);
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = position;
            instance.transform.localScale = new Vector3(540, 540, 540);
            if (instance.GetComponent<baojinbi>().xiaoguo.Length <= xiaoGuo)
            {
                xiaoGuo = instance.GetComponent<baojinbi>().xiaoguo.Length - 1;
            }
            if (0 > xiaoGuo)
            {
                xiaoGuo = 0;
            }
            DebugLog.Info("爆金币效果" + xiaoGuo);
            instance.GetComponent<baojinbi>().xiaoguo[xiaoGuo].SetActive(true);

            // Show is static, so the timer coroutine is started on the new instance, and it ends
            // together with that object.
            instance.GetComponent<baojinbi>().StartCoroutine(instance.GetComponent<baojinbi>().AutoOnCancel(4f));
        }

        IEnumerator AutoOnCancel( float time = 0f )
        {
            yield return new WaitForSeconds(time);
            OnCancel(null);
        }

        void OnCancel(GameObject button)
        {
            Destroy(gameObject);
        }
        #endregion
    }
}
