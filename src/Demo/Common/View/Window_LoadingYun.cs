/*
 * Shows a persistent cloud overlay built the same way as the loading bar but drawn above it. Each
 * show restarts lateShow, which shows yunguan for 1.5 s and then leaves yunbudong up. OnClose
 * waits 2 s and switches to yunkai. After another 1.5 s it clears the static instance and destroys
 * the panel, so a full close takes 3.5 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Lib;
namespace Demo.Common.View {
    //加载进度条云
    public class Window_LoadingYun : MonoBehaviour {
        public static GameObject instance = null;
        public GameObject yunkai;
        public GameObject yunguan;
        public GameObject yunbudong;
        //获取存在的实例
        public static Window_LoadingYun GetOne() {
            return instance.GetComponent<Window_LoadingYun>();
        }
        public static void show(float jinDu, string Tips = "") {
            if (instance == null) {
                //实例化
                GameObject obj = ResManager.getOne ().Load (Lib.ResKey.Common_Window_LoadingYunPanel_Window) as GameObject;
                instance = Instantiate (obj) as GameObject;

                instance.transform.parent = GOManager.getOne ().Get ("nodie").transform.parent;

                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one * 0.001851852f;

                // Unlike the loading bar, only this one game-mode check tilts the panel 75
                // degrees.
                if (Main.IsBuyuGaming ()) {
                    instance.transform.localEulerAngles = new Vector3 (75, 0, 0);
                } else {
                    instance.transform.localEulerAngles = Vector3.zero;
                }
                //不销毁
                DontDestroyOnLoad (instance);
            }
            //深度
            instance.GetComponent<UIPanel> ().depth = PanelDepth.getDepth ();
            // 700 keeps the clouds above the loading bar's 600.
            instance.GetComponent<UIPanel>().sortingOrder = 700;
            GetOne().StartCoroutine(GetOne().lateShow());
        }

        public static void OnClose() {
            if ((instance != null)) {
                GetOne().StartCoroutine(GetOne().lateClose(2f));
               
            }
        }

        /// <summary>
        /// All three objects are set explicitly, so only yunguan is visible for the first 1.5 s
        /// whatever an earlier run left showing.
        /// </summary>
        IEnumerator lateShow() {
            yunkai.SetActive(false);
            yunbudong.SetActive(false);
            yunguan.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            yunbudong.SetActive(true);
            yunguan.SetActive(false);
        }

        IEnumerator lateClose(float waitTime) {
            yield return new WaitForSeconds(waitTime);
            yunbudong.SetActive(false);
            yunkai.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            instance = null;
            Destroy(this.gameObject);
        }
    }
}
