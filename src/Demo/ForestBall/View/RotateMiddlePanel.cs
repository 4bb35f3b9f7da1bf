/*
 * Runs the spinning wheel for a round. It lights the leaf ring and places animal models from the
 * controller's colorSort and animalSort, and it plays a three-second countdown. RotatePointer
 * spins the pointer to a slot of the goal colour, and RotateAnimals then spins the animal ring
 * relative to that slot. GetAxisByType picks a random matching slot and stores it in the static
 * finalNumber. RotateAnimals reads finalNumber right after its own lookup to find the winning
 * model. It then queues follow-ups in order: the rotation sound stops, the colour light shows, and
 * the dancing panel plays.
 */
using System.Collections;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Model;
using Demo.ForestBall.Model;
using UnityEngine;


namespace Demo.ForestBall.View
{
    /*
	 *描述：转盘界面
	*/
    public class RotateMiddlePanel : MonoBehaviour
    {
        public GameObject threeSeconds;
        public GameObject dsydsx;
        public GameObject Pointer;
        public GameObject AnimalsKuang;
        public GameObject[] yeziList;
        public AnimalSelfData[] animalList;
        public GameObject[] animalPrefab;
        /// <summary>
        /// Index of the slot last chosen by GetAxisByType; static, so it is shared by all
        /// instances.
        /// </summary>
        public static int finalNumber;
        public GameObject betStateBtn;
        void Start()
        {
            // Clicking the bet state button closes the bet panel.
            UIEventListener.Get(betStateBtn).onClick = ForestBallController.GetOne().betPanel.onClose;
        }

        /// <summary>
        /// 初始化动物状态
        /// </summary>
        public void SetAnimalInit()
        {
            // Nothing is built until the controller has an animal order.
            if (ForestBallController.GetOne().animalSort.Count > 0)
            {
                AnimalInit(ForestBallController.GetOne().animalSort);
            }
        }

        /// <summary>
        /// 初始化叶子的状态
        /// </summary>
        public void SetColorInit()
        {
            if (ForestBallController.GetOne().colorSort.Count > 0)
            {
                StartCoroutine(YeZiState(ForestBallController.GetOne().colorSort));
            }
        }

        /// <summary>
        /// 每隔0.03秒变亮一个叶子
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        private IEnumerator YeZiState(List<int> color)
        {
            // All leaves go grey first. After 0.03 seconds each leaf takes its colour in turn, one
            // every 0.03 seconds. color must hold at least as many entries as yeziList.
            for (int i = 0; i < yeziList.Length; i++)
            {
                yeziList[i].GetComponent<UISprite>().spriteName = "hui";
            }
            yield return new WaitForSeconds(0.03f);
            for (int i = 0; i < yeziList.Length; i++)
            {
                yeziList[i].GetComponent<UISprite>().spriteName = SetYeZiSprite(color[i]);
                yield return new WaitForSeconds(0.03f);
            }
        }

        /// <summary>
        /// 动物基础信息初始化.
        /// </summary>
        /// <param name="ani"></param>
        private void AnimalInit(List<int> ani)
        {
            // Each slot hides its own sprite and gets a child named model, cloned from
            // animalPrefab at the order's value. The model is created only on the first call;
            // later calls just reactivate it, so a slot keeps its first animal. animalList must be
            // at least as long as ani.
            for (int i = 0; i < ani.Count; i++)
            {
                animalList[i].gameObject.GetComponent<UISprite>().enabled = false;
                if (animalList[i].transform.Find("model") == null)
                {
                    GameObject one = Instantiate(this.animalPrefab[ani[i]]);
                    one.transform.parent = animalList[i].gameObject.transform;
                    one.transform.name = "model";
                    one.transform.localPosition = new Vector3(0, -40, -50);
                    one.transform.localEulerAngles = new Vector3(0, 180, 0);
                    one.transform.localScale = Vector3.one * 1.3f;
                }
                else
                {
                    animalList[i].transform.Find("model").gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Unknown colour values give the grey leaf, the same sprite YeZiState starts from.
        /// </summary>
        private string SetYeZiSprite(int color)
        {
            string resSprite = string.Empty;
            switch (color)
            {
                case 0:
                    resSprite = "hong";
                    break;
                case 1:
                    resSprite = "huang";
                    break;
                case 2:
                    resSprite = "lv";
                    break;
                default:
                    resSprite = "hui";
                    break;
            }
            return resSprite;
        }

        /// <summary>
        /// Values outside 0 to 4 give an empty sprite name.
        /// </summary>
        public static string SetAnimalSprite(int type)
        {
            string resSprite = string.Empty;
            switch (type)
            {
                case 0:
                    resSprite = "leon0";
                    break;
                case 1:
                    resSprite = "panda0";
                    break;
                case 2:
                    resSprite = "monkey0";
                    break;
                case 3:
                    resSprite = "rebbit0";
                    break;
                case 4:
                    resSprite = "dasixitu";
                    break;
            }
            return resSprite;
        }

        public void ShowTimer()
        {
            threeSeconds.SetActive(true);
            StartCoroutine(PlaySeconds(3));
        }

        /// <summary>
        /// For 3 the clock plays 3, 2 and 1 one second apart, then 0, and the countdown object is
        /// hidden.
        /// </summary>
        private IEnumerator PlaySeconds(int second)
        {
            int i = second;
            while (i > 0)
            {
                SoundForestBall.PlayClock2(i);
                yield return new WaitForSeconds(1);
                --i;
            }
            SoundForestBall.PlayClock2(0);
            threeSeconds.SetActive(false);
        }

        /// <summary>
        /// 转动指针 颜色
        /// </summary>
        public void RotatePointer(int colorGoal, int animalGoal, int resultC)
        {
            // offest is the chosen colour slot's index times 15. Taking it from 1440, four full
            // turns, stops the pointer on that slot; slot 2 gives a target of 1410.
            int offest = GetAxisByType(ForestBallController.GetOne().colorSort, colorGoal);
            int rotateAngle = 1440 - offest;
            TweenUtil.TweenRotation(Pointer, Pointer.transform.localEulerAngles.z, rotateAngle, 8, 3, UITweener.Style.Once, UITweener.Method.EaseInOut);
            // The animal ring gets the same offset so it lands relative to where the pointer
            // stops.
            RotateAnimals(animalGoal, offest, resultC);
            GlobalTaskQueue.AddTask(() =>
            {
                SoundForestBall.StopRotate();
            }, 10.5f);

        }

        public void RotateAnimals(int animalGoal, int offset, int color)
        {
            // The animal slot angle minus the offset, less 360, goes through %, which keeps the
            // sign in C#; 360 more is then taken off. For angles 0 to 345 the target lies in
            // (-720, -360], so the ring always turns at least once. Example: animal angle 75 and
            // offset 30 give (75 - 30 - 360) % 360 = -315, so the target is -675.
            int rotateAngle = (GetAxisByType(ForestBallController.GetOne().animalSort, animalGoal) - offset - 360) % 360 - 360;//保证负数
            TweenUtil.TweenRotation(AnimalsKuang, AnimalsKuang.transform.localEulerAngles.z, rotateAngle, 7, 3, UITweener.Style.Once, UITweener.Method.EaseInOut);
            // Colour 3 gets no back light.
            if (color != 3)
            {
                GlobalTaskQueue.AddTask(() =>
                {
                    ForestBallController.GetOne().backLightPanel.ShowColorByResult(color, true);
                }, 11);
            }
            //文案的载体
            GameObject go = animalList[finalNumber].transform.Find("model").gameObject;
            // The model was looked up before queueing, at finalNumber as just set by the animal
            // lookup. That slot must already have a model child from AnimalInit, or reading
            // gameObject throws. The queued delays of 10.5, 11 and 12 keep sound stop, light and
            // dance in order.
            GlobalTaskQueue.AddTask(() =>
            {
                ForestBallController.GetOne().dancingPanel.Show(animalGoal, go, color);
            }, 12);

        }


        public void OpenDSYDSX()
        {
            dsydsx.SetActive(true);
        }
        public void CloseDSYDSX()
        {
            dsydsx.SetActive(false);
        }


        /// <summary>
        /// 求指针和转盘重合的唯一角度 [0,360);只是适合特定情况下，非通用方法
        /// </summary>
        /// <param name="sort">顺序</param>
        /// <param name="type">取值的种类</param>
        /// <returns></returns>
        private int GetAxisByType(List<int> sort, int type)
        {
            // Collects every index where sort holds type. type must occur in sort, otherwise
            // indexing the empty list throws.
            List<int> only = new List<int>();
            for (int i = 0; i < sort.Count; i++)
            {
                if (type == sort[i])
                {
                    only.Add(i);
                }
            }
            // When type occurs more than once, one match is picked at random; matches at 3 and 9
            // give 45 or 135.
            finalNumber = only[Random.Range(0, only.Count)];
            return finalNumber * 15;
        }

        /// <summary>
        /// Turns clicks on the bet state button on and off through its collider.
        /// </summary>
        public void OpenCollider()
        {
            betStateBtn.GetComponent<BoxCollider>().enabled = true;
        }
        public void CloseCollider()
        {
            betStateBtn.GetComponent<BoxCollider>().enabled = false;
        }
    }
}
