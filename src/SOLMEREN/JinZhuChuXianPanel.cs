/*
 * Pops up a panel showing the current scene's stock count for the running game type, but only
 * while the JinZhuJiangFuModel.ID activity exists. The pop-up then runs its own Close coroutine.
 */
using SOLMEREN.Activity;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using System.Collections;
using UnityEngine;

namespace SOLMEREN
{
    public class JinZhuChuXianPanel : MonoBehaviour
    {
        public UILabel CurrentLabel;
        /// <summary>
        /// Only one instance is tracked. A second Show before Close finishes overwrites it; each
        /// pop-up still destroys only itself.
        /// </summary>
        private static GameObject instance = null;
        public static void Show()
        {
            if (Singleton<ActivityBaseModel>.Instance.activityModelMap.ContainsKey(JinZhuJiangFuModel.ID) == false)
            {
                return;
            }
            var prefab = ResManager.Load(ResPrefabEnum.JinZhuChuXianPanel);
            instance = Object.Instantiate(prefab);
            // Parented under the 2D UI root with worldPositionStays false, then given sort order
            // 300. The coroutine runs on the new instance, so it stops if that object is
            // destroyed.
            instance.transform.SetParent(GameObject.Find("UI Root/Resolution/2DUI").transform, false);
            instance.transform.localPosition = Vector3.one;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.GetComponent<JinZhuChuXianPanel>().CurrentLabel.text = JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).GetCurrSceneStockNum(Game.GetOne().GetGameType()) + string.Empty;
            UIManager.RChangeSortOrder(instance.transform, 300);
            instance.GetComponent<JinZhuChuXianPanel>().StartCoroutine(instance.GetComponent<JinZhuChuXianPanel>().Close());
        }

        IEnumerator Close()
        {
            // After 2 s JinZhuTopPanel is shown, and 1 s later the pop-up destroys itself, 3 s in
            // all.
            yield return new WaitForSeconds(2);
            JinZhuTopPanel.Show();
            yield return new WaitForSeconds(1);
            Destroy(gameObject);
            if (instance == gameObject)
            {
                instance = null;
            }
        }
    }
}
