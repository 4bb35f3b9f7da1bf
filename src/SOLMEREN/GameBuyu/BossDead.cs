/*
 * Plays a boss death effect at a position on the water layer. Show picks the prefab from the type
 * (1, 2 or 3), with level-specific variants when isPlayingJuLong or isPlayingShenMi is true. It
 * then instantiates the prefab and calls PlayFx, which plays a boom sound and schedules the
 * object's destruction after DeadTime seconds.
 */
using SOLMEREN.Common.Model;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.GameBuyu
{
    public class BossDead : MonoBehaviour
    {
        /// <summary>
        /// This is the number of seconds between PlayFx and the object's destruction.
        /// </summary>
        private float DeadTime = 5;

        private void PlayFx()
        {
            SoundCommon.PlayBoom();
            DelayedTask.Instance.AddDelayedTask(() =>
            {
                // The Unity bool check skips Destroy if the object is already gone, for example
                // after a scene change, when the delayed task fires.
                if (this)
                    Destroy(gameObject);
            }, DeadTime);
        }

        private static List<GameObject> bossDeadList = new List<GameObject>();

        public static void ClearAll()
        {
            bossDeadList.Clear();
        }

        public static void Show(Vector3 pos, int type = 1, bool isSelf = true)
        {
            ResPrefabEnum enumtype;

            if (type == 1)
            {
                // Type 1 shows nothing while either of these levels is playing.
                if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingShenMi())
                    return;

                enumtype = ResPrefabEnum.Buyu_FX_BossDead1;
            }
            else if (type == 3)
            {
                enumtype = ResPrefabEnum.Buyu_FX_BossDead3;

                // 53 54关卡
                if (Game.GetOne().isPlayingJuLong())
                    enumtype = ResPrefabEnum.Buyu_FX_BossDeadLongJing3;

                // This check comes after the JuLong one, so if both report true, the BingJing
                // variant is used.
                if (Game.GetOne().isPlayingShenMi())
                    enumtype = ResPrefabEnum.Buyu_FX_BossDeadBingJing3;
            }
            else if (type == 2)
            {
                enumtype = ResPrefabEnum.Buyu_FX_BossDead2;

                // 53 54关卡
                if (Game.GetOne().isPlayingJuLong())
                    enumtype = ResPrefabEnum.Buyu_FX_BossDeadLongJing2;

                if (Game.GetOne().isPlayingShenMi())
                    enumtype = ResPrefabEnum.Buyu_FX_BossDeadBingJing2;
            }
            else return;

            GameObject go = ResManager.Load(enumtype);
            GameObject instace = null;

            instace = GameObject.Instantiate(go);
            instace.transform.parent = GameObject.Find("3DGameObject/Water").transform;
            instace.transform.localScale = Vector3.one;
            instace.transform.localEulerAngles = Vector3.zero;
            // The z coordinate is forced to 0; only x and y of pos are used.
            instace.transform.localPosition = new Vector3(pos.x, pos.y, 0);

            instace.GetComponent<BossDead>().PlayFx();
        }

    }
}
