/*
 * Keeps a strip of at most ten visible result records. Each AddRecord first switches the previous
 * newest item from its flash sprite back to its normal sprite. It then spawns a new item at (650,
 * 270) with the flash sprite for its type and slides it to x = -450 + 100 × its position. When an
 * eleventh item arrives, every item slides left one slot, the oldest to -600, and destroyFirst
 * removes that oldest item after a queued delay of 1.
 */
using Demo.Common.View;
using Demo.Lib;
using System;
using System.Collections.Generic;
using UnityEngine;
using Demo.ShuiHuZhuan.Network;

namespace Demo.ShuiHuZhuan.View
{
    /// <summary>
    /// 开奖记录界面显示控制
    /// </summary>
    public class RecordPanel : MonoBehaviour
    {
        /// <summary>
        /// 每一个历史记录条状物
        /// </summary>
        public GameObject jiluItemPrefab;

        private List<GameObject> jiluList = new List<GameObject>();

        /// <summary>
        /// Type of the newest item, used to pick which normal sprite it returns to. Its initial
        /// value is read only when the list is non-empty, and by then AddRecord has set it.
        /// </summary>
        private SzTypeEnum lastType = SzTypeEnum.BUY_TIE;

        public void AddRecord(SzTypeEnum type)
        {

            if (jiluList.Count > 0)
            {
                //先将之前的红闪绿闪取消掉
                if (lastType == SzTypeEnum.BUY_BIG)
                {
                    jiluList[jiluList.Count - 1].GetComponent<UISprite>().spriteName = "jiluDaNormal";
                }
                else if (lastType == SzTypeEnum.BUY_SMALL)
                {
                    jiluList[jiluList.Count - 1].GetComponent<UISprite>().spriteName = "jiluXiaoNormal";
                }
                else if (lastType == SzTypeEnum.BUY_TIE)
                {
                    jiluList[jiluList.Count - 1].GetComponent<UISprite>().spriteName = "jiluHeNormal";
                }
            }
            //添加新纪录
            GameObject record = UnityEngine.Object.Instantiate(jiluItemPrefab);
            record.transform.parent = this.gameObject.transform;
            record.transform.localPosition = new Vector3(650f, 270f);
            record.transform.localScale = UnityEngine.Vector3.one;
            // Types other than these three keep the prefab's own sprite.
            if (type == SzTypeEnum.BUY_BIG)
            {
                record.GetComponent<UISprite>().spriteName = "jiluDaFlash";
            }
            else if (type == SzTypeEnum.BUY_SMALL)
            {
                record.GetComponent<UISprite>().spriteName = "jiluXiaoFlash";
            }
            else if (type == SzTypeEnum.BUY_TIE)
            {
                record.GetComponent<UISprite>().spriteName = "jiluHeFlash";
            }

            lastType = type;
            jiluList.Add(record);
     
            // For example, with 11 items, item 0 goes to -600 and items 1 to 10 go to -450 through
            // 450. The new record, index 10, also lands at 450.
            if (jiluList.Count > 10)
            {
                //向左平移1个位置，删除第一个
                iTween.MoveTo(jiluList[0], iTween.Hash(
                      "x", -600,
                      "speed", 500,
                      "isLocal", true,
                      "easetype", iTween.EaseType.linear));

                for (int i = 1; i < jiluList.Count; i++)
                {
                    iTween.MoveTo(jiluList[i], iTween.Hash(
                      "x", -450 + (i - 1) * 100,
                      "speed", 500,
                      "isLocal", true,
                      "easetype", iTween.EaseType.linear));
                }

                // Until destroyFirst runs, the list holds 11 items. It removes index 0, the
                // oldest.
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(destroyFirst), 1f);
                //向左平移1个位置
                iTween.MoveTo(record, iTween.Hash(
                            "x", -450 + (jiluList.Count - 2) * 100,
                            "speed", 500,
                            "isLocal", true,
                            "easetype", iTween.EaseType.linear));
            }
            else
            {
                //向左平移1个位置
                iTween.MoveTo(record, iTween.Hash(
                            "x", -450 + (jiluList.Count - 1) * 100,
                            "speed", 500,
                            "isLocal", true,
                            "easetype", iTween.EaseType.linear));
            }


        }

        /// <summary>
        /// Destroys the first item's GameObject and then removes it from the list, so the remaining
        /// items keep their positions as the visible ten.
        /// </summary>
        void destroyFirst()
        {
            UnityEngine.Object.Destroy(jiluList[0]);
            jiluList.RemoveAt(0);
        }
    }
}
