/*
 * Shows one persistent loading-bar panel with a percentage label, a fill sprite and a hint line.
 * show builds the panel on its first call and then passes the requested percentage to
 * OnChangeJinDu. OnChangeJinDu starts setDisplayProgress, which counts the label and bar up one
 * step at a time. OnClose runs lateClose, which plays the close tween in reverse and then destroys
 * the panel. lateClose also resets the static instance and scale, so the next show builds a fresh
 * panel. Update rescales the width every frame from the screen's aspect ratio.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Lib;
namespace Demo.Common.View
{
    //加载进度条
    public class Window_Loading : MonoBehaviour
    {
        public static GameObject instance;

        public UISprite spriteTips;
        public GameObject Labeljindushu;
        public GameObject jindutiao;
        public UILabel labelTips;
        public TweenPosition closeTween;
        /// <summary>
        /// 加载提示
        /// </summary>
        private List<string> tipsList = new List<string>(){
            "贵族等级越高，福利越多，每日最高可领取500万金币",
            "5000倍以后捕获首领，概率获得最高品质的白金导弹",
            "快使用你的金箍棒挑战龙王吧！导弹金币送给你",
            "使用导弹概率获得最高5倍的金币，只能在捕鱼时才有效",
            "龙宫每日挑战次数和贵族等级相关，贵族等级越高，次数越多",
            "贵族等级越高，购买金币返利越多，最高返利30%",
            "1000倍以后捕获首领，概率获得黄金导弹！",
            "300倍以后捕获首领，概率获得各种品质的导弹",
            "购买月卡可持续领取大量金币和技能",
            "参加大奖赛、使用寻宝卡、捕获首领、抽奖均可获得导弹",
            "使用导弹后可以获得大量金币噢"
        };
        /// <summary>
        ///  默认提示
        /// </summary>
        private string ShowDefaultTips()
        {
            int index = UnityEngine.Random.Range(0, tipsList.Count);
            // GetOne goes through the static instance, so this works only after show has created
            // the panel. The banner suffix is 1, 2 or 3 because the integer Range excludes its
            // upper bound.
            GetOne().spriteTips.spriteName = "jindutiaoguanggao-" + UnityEngine.Random.Range(1, 4);
            return tipsList[index];
        }

        //获取存在的实例
        public static Window_Loading GetOne()
        {
            return instance.GetComponent<Window_Loading>();
        }
        public static void show(float jinDu, string Tips = "")
        {
            // Set on every call because lateClose resets the shared scale to 1, and Update
            // multiplies by it each frame.
            scale = 0.001851852f;
            if (instance == null)
			{
                //实例化
                GameObject obj = ResManager.getOne().Load(Lib.ResKey.Common_Window_LoadingPanel_Window) as GameObject;
                instance = Instantiate(obj) as GameObject;

                instance.transform.parent = GOManager.getOne().Get("nodie").transform.parent;

                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one * scale;

                if (Main.IsBuyuGaming() || Main.IsPaTaGaming())
                {
                    instance.transform.localEulerAngles = new Vector3(75, 0, 0);
                }
                else
                {
                    instance.transform.localEulerAngles = Vector3.zero;
                }
                //不销毁
                DontDestroyOnLoad(instance);
            }
            //深度
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 600;
            //默认文案
            if (Tips == string.Empty)
            {
                Tips = GetOne().ShowDefaultTips();
            }
            //异常进度条
            if (jinDu < 45)
            {
                // Any request under 45 becomes a random whole number from 25 to 44, so show(0)
                // starts the bar somewhere in that band rather than at zero.
                jinDu = UnityEngine.Random.Range(25, 45);
            }
            OnChangeJinDu(jinDu, Tips);
        }
        //0-100, 100 All done!
        public static void OnChangeJinDu(float jinDu, string Tips = "")
        {
            if ((instance != null))
            {
                //临时覆盖文字
                if (Tips != string.Empty)
                {
                    GetOne().labelTips.text = Tips;
                }
                
                // Values above 100 are ignored. The value is floored, so 67.9 counts up to 67.
                if (jinDu <= 100)
                {
                    int jinDuInt = (int)Mathf.Floor(jinDu);

                    instance.GetComponent<Window_Loading>().StartCoroutine(instance.GetComponent<Window_Loading>().setDisplayProgress(jinDuInt));
                }
            }
        }
        public static void OnClose(float waitTime = 0.0f, int EulerAngles = 75)
		{
			if ((instance != null))
			{
                if (waitTime > 0.0f)
				{
                    instance.transform.localEulerAngles = new Vector3(EulerAngles, 0, 0);
				}
                instance.GetComponent<Window_Loading>().StartCoroutine(instance.GetComponent<Window_Loading>().lateClose(waitTime));
			}
		}
        IEnumerator lateClose(float waitTime)
        {  
            yield return new WaitForSeconds(waitTime);
            // Swapping from and to makes PlayForward run the tween from its original end back to
            // its start. ResetToBeginning first puts it at the swapped start.
            Vector3 tmp = closeTween.from;
            closeTween.from = closeTween.to;
            closeTween.to = tmp;
            closeTween.ResetToBeginning();
            closeTween.enabled = true;
            closeTween.PlayForward();

            //开始倒计时切场景
            yield return new WaitForSeconds(0.5f);
            instance = null;
            scale = 1;
            Destroy(this.gameObject);
        }


        /// <summary>
        /// Starts from the number already on the label, so the label must hold an integer, and
        /// steps up by one every 0.02 s. Example: label 30 and target 60 give 30 steps, about 0.6
        /// s, ending with fillAmount 0.6. It never counts down. Once the label is past 89, any call
        /// finishes the bar at 100.
        /// </summary>
        IEnumerator setDisplayProgress(int toProgress)
        {
            int displayProgress = int.Parse(Labeljindushu.transform.GetComponent<UILabel>().text);
            if (displayProgress > 89)
            {
                toProgress = 100;
            }
            while (displayProgress < toProgress)
            {
                displayProgress++;
                // Several runs of this coroutine can overlap. Re-reading the label means a step is
                // drawn and waited on only when it is above what another run has already shown, so
                // the display never moves backwards.
                if (displayProgress > int.Parse(Labeljindushu.transform.GetComponent<UILabel>().text))
                {
                    Labeljindushu.transform.GetComponent<UILabel>().text = displayProgress.ToString();
                    jindutiao.transform.GetComponent<UISprite>().fillAmount = displayProgress * 0.01f;
                    yield return new WaitForSeconds(0.02f);
                }
            }
        }

        void Update()
        {
            // X scale is (width/16*9)/height times scale. 1920x1080 gives 1 and 2400x1080 gives
            // 1.25, so screens wider than 16:9 stretch the panel horizontally. Y and Z stay at
            // scale.
            transform.localScale = new Vector3(Screen.width / 16f * 9f / Screen.height, 1, 1) * scale;
        }
        private static float scale = 1;
    }
}
