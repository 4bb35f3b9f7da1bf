/*
 * Shows a passive KuangBao indicator for the local player and hides it after a countdown.
 * ShowBeiDong creates one instance, placed according to the game mode, and restarts its countdown
 * on every call (10 seconds by default). When the countdown ends, lateDestroy removes the
 * indicator and clears isBeiDongKuangBao on the owner of the role's cannon.
 */
using System.Collections;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class KuangBaoBeiDong : MonoBehaviour
    {
        private static KuangBaoBeiDong _instance;


        private void Start()
        {

        }

        public static void ShowBeiDong(int delayTime = 10)
        {
            if (_instance == null)
            {
                GameObject gb = ResManager.Load(ResPrefabEnum.Fx_KuangBaoBeiDong);
                GameObject obj = Instantiate(gb);
                obj.transform.SetParent(GameObject.Find("UI Root/Resolution/2DUI").transform);
                // Only the y offset differs: -300 in DaJiang, -235 in ShenHaiXunBaoSai and -359
                // otherwise.
                if (Game.GetOne().GetGameType() == GameType.DaJiang)
                {
                    obj.transform.localPosition = new Vector3(-30f, -300f, 0f);
                }
                else if (Game.GetOne().isPlayingShenHaiXunBaoSai())
                {
                    obj.transform.localPosition = new Vector3(-30f, -235f, 0f);
                }
                else
                {
                    obj.transform.localPosition = new Vector3(-30f, -359f, 0f);
                }

                obj.transform.localEulerAngles = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                _instance = obj.GetComponent<KuangBaoBeiDong>();
            }
            _instance.startTime(delayTime);

        }

        /// <summary>
        /// 重新开始销毁倒计时
        /// </summary>
        public void startTime(int time)
        {
            StopCoroutine("lateDestroy");
            // The string form passes time into lateDestroy and lets the StopCoroutine call above
            // cancel a running countdown. Calling ShowBeiDong again therefore extends the display.
            StartCoroutine("lateDestroy", time);
        }

        private IEnumerator lateDestroy(int lastTime)
        {
            yield return new WaitForSeconds(lastTime);
            if (_instance != null)
            {
                Destroy(_instance.gameObject);

                _instance = null;
                Cannon pao = Cannon.GetRolePao();
                // The flag is cleared only when the role's cannon and its owner both exist.
                if (pao && pao.owner != null)
                {
                    if (pao.owner.isBeiDongKuangBao)
                    {
                        pao.owner.isBeiDongKuangBao = false;
                        Debug.Log((pao.owner != null ? "自己 " + pao.owner.Id : string.Empty) + " 被动狂暴结束");
                    }
                }
            }
        }
    }
}
