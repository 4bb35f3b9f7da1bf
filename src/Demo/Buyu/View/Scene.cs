/*
 * Sets up the fishing scene and tracks its timing. Awake records the scene start tick that
 * getPastTime measures from and clears the last summoning user. Start closes the loading window,
 * tilts the UI and clears gold animations. It also picks a random background unless the JuLong
 * phase is running, and starts a coroutine that asks the server for its time every 3 seconds.
 * GetOne finds the Scene component by its path and caches it. Update runs only in the JingDian
 * mode and checks elapsed time once every 100 frames.
 */
using UnityEngine;
using System.Collections;
using Demo.Buyu.View;
using Demo.Buyu.Logic;
using Demo.Buyu.Network;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.Lib;

namespace Demo.Buyu.View
{
    class Scene : MonoBehaviour
    {
        public GameObject[] userInfo;
        public UISprite spriteBackground;
        public GameObject ButtonJingJiChang;
        public GameObject ButtonDaoDan;
        public GameObject ButtonKuangBao;
        private UIAtlas bg;
        static Scene _instance;
        public bool showButtonJingJiChang;
        private bool isPushedBydjsLiBao;
        public static long sceneStartTime = 0;
        /// <summary>
        /// The start tick is subtracted and the division is done on longs, so the result is
        /// truncated before it becomes a float: a difference of 25,000,000 ticks gives 2, not 2.5.
        /// </summary>
        public static float getPastTime() {
            return (ServerTime.GetOne().GetLocalTimeTick()
                   - sceneStartTime)/10000000L;
        }

        IEnumerator UpdateServerDeviation()
        {

            while (true) {
                yield return new WaitForSeconds(3);
                // The exception is swallowed so one failed send does not end the loop, which runs
                // until the coroutine is stopped or the object is destroyed.
                try
                {
                    // 向服务端询问服务器当前时间
                    RequestSender.Send_TIME_CHECK_REQUEST();
                }
                catch (System.Exception e2)
                {}
            }
        }

        void Awake()
        {
            sceneStartTime = ServerTime.GetOne().GetLocalTimeTick();
            FishBase.lastCallFishUserId = 0;     // 重置召唤鱼的谁写的，不然匹配他就会立即销毁
        }
        void Start()
        {

            //关闭加载界面
            Window_Loading.OnClose(0.5f, 75);
            //开启UI为斜视角
            GameObject.Find("UI Root/Resolution").transform.localEulerAngles = new Vector3(75, 0, 0);
            //获取场景背景图的图集
            bg = Global.FindChild<UISprite>(spriteBackground.parent.transform, "background").atlas;
            //清除金币动画，金币绑定动画
            GoldAnimation.Clear();
            JinbiFrame.Clear();
            //获取服务器当前时间
            this.StartCoroutine(UpdateServerDeviation());
            //如果不在巨龙鱼阶段
            if (!Game.GetOne().isPlayingJuLong())
            {
                //将图集赋值
                spriteBackground.atlas = bg;
                //随机获取图集图片
                int r = Random.Range(0, WaterWave.maxBGNum);
                //将图集图片赋值
                spriteBackground.spriteName = "bg_" + r;
                //记录索引
                WaterWave.currentBGIndex = r;
            }
            //新手指引1
            NewbieGuide.Step1();
            //请求世界boss信息
            RequestSender.Send_WorldBossComeNotifyReq();
            RequestSender.Send_WorldBossComeReq();

        }

        //单件模式
        public static Scene GetOne()
        {
            // If the object is missing, the cache stays null and the lookup is retried on the next
            // call.
            if (_instance == null)
            {
                //通过调用父物体下名字查找获取填入方法体内的对象
                GameObject go = GOManager.getOne().Get("UI Root/Resolution/2DUI/Scene");
                if (go != null)
                {
                    _instance = go.GetComponent<Demo.Buyu.View.Scene>();
                }
                else {
                    _instance = null;
                }
            }
            return _instance;
        }
        int frame;
        void Update()
        {
            if (Game.GetOne().isPlayingJingDianType())
            {
                frame++;
                // The check runs on every 100th frame in this mode, and the flag makes the
                // 180-second condition take effect only once.
                if (frame >= 100)
                {
                    if (!isPushedBydjsLiBao && getPastTime() > 180)//开始游戏3分钟后弹首冲
                    {
                        isPushedBydjsLiBao = true;
                    }
                    frame = 0;
                }
            }

        }
        //排位赛按钮启动
        void JingJiChangCallback()
        {
            ButtonJingJiChang.SetActive(true);
            // 可领取提示框在显示按钮后显示
            TaskDanTouTipsPanel.Show(3, 4);
        }
    }
}
