/*
 * Spawns an effect prefab at the center of the Water node, and each JinDanHaoLe destroys its own
 * object 6 seconds after its Start.
 */
using UnityEngine;
using System.Collections;

namespace SOLMEREN.GameBuyu {
    public class JinDanHaoLe : MonoBehaviour {
        /// <summary>
        /// Lifetime in seconds, counted from Start.
        /// </summary>
        private float keepTime = 6;
        // Use this for initialization
        void Start() {
            StartCoroutine(lateDestroy());
        }

        IEnumerator lateDestroy() {
            yield return new WaitForSeconds(keepTime);
            Destroy(this.gameObject);
        }

        public static void Show() {
            var gObj = ResManager.Load(ResPrefabEnum.Buyu_FX_JinDanHaoLa) as GameObject;
            // The spawned copy removes itself only if the prefab carries this component, because
            // that component's Start begins the countdown.
            var obj = GameObject.Instantiate(gObj) as GameObject;
            obj.transform.parent = GameObject.Find("UI Root/Resolution/3DGameObject/Water").transform;
            obj.transform.localPosition = new Vector3(960, 540, 0);
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
        }

    }
}
