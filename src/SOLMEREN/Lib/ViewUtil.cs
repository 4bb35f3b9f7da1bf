/*
 * Static view helpers for the UI. They cover currency names and units (the units depend on a
 * shopping-mall client check), item and frame image names, and NGUI progress bars driven through
 * child objects named count and bar. They also parse reward strings into ItemReward lists and
 * throttle clicks, and ArrayHelperUtil adds simple in-place sorts. The only shared state is
 * lastClick, used by canClick.
 */
using SOLMEREN.Common;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using GalveDor;
namespace SOLMEREN.Lib {
    public class ViewUtil {

        /// <summary>
        /// Tick count (100 ns units) of the last accepted click. Every caller shares it, so one
        /// accepted click blocks all others for the window.
        /// </summary>
        private static long lastClick = 0;
        private const int DEFUALT_DIFF_MS = 500;

        /// <summary>
        /// 获取真实货币
        /// </summary>
        /// <param name="type">默认使用的是元宝</param>
        /// <returns></returns>
        public static string GetRealGoodsName(int type = 3) {
            string str = string.Empty;
            // Codes other than 2, 3, 4 and 9 match no case and return an empty string.
            switch (type) {
                case 4:
                    str = YLanguage.Translate("钻石");
                    break;
                case 3:
                    str = YLanguage.Translate("金币");
                    break;
                case 2:
                    str = YLanguage.Translate("元宝");
                    break;
                case 9://皮肤
                    str = YLanguage.Translate("皮肤");
                    break;
            }
            return str;
        }

        //根据客户端名称返回货币单位
        public static string GetMonetaryUnitByClient() {
            string moneyName = YLanguage.Translate("元");
            // In that client type the literal string below is returned as is, without Translate.
            if (Singleton<ShoppingMall.ShoppingMallModel>.Instance.IsYuanBaoClient()) {
                moneyName = "元宝";
            }
            return moneyName;
        }

        //根据客户端名称返回货币单位
        public static string GetMoneyUnit() {
            string moneyUnit = "YLM";
            if (Singleton<ShoppingMall.ShoppingMallModel>.Instance.IsYuanBaoClient()) {
                moneyUnit = "YBLM";
            }
            return moneyUnit;
        }

        public static bool IsPCClient() {
            // Always returns true.
            bool isPC = true;
            return isPC;
        }




        /// <summary>
        /// 获取图片资源
        /// </summary>
        /// <param name="itemId">物品ID</param>
        /// <param name="isNormal">是走正常路线</param>
        /// <param name="isRound">是获取圆形图标</param>
        /// <returns>图片ID</returns>
        public static string GetItemImage(int itemId, bool isNormal = false, bool isRound = false) {
            string imageName;
            Cfg_Item oQSItem = CfgModel.Instance.GetCfgItem(itemId);
            // The base name is the configured PicID; a round icon appends _r, so PicID 305 gives
            // 305_r.
            imageName = oQSItem.PicID.ToString();
            if (isRound) {
                //如果获取圆形头像
                imageName += "_r";
            }

            if (!isNormal) {
                //如果不是走正常路线
                switch (itemId) {
                    case 1:
                        imageName = "18";
                        break;
                    case 2:
                        imageName = "24";
                        break;
                }
            }

            return imageName;
        }

        /// <summary>
        /// 根据品质取品质底框
        /// </summary>
        /// <param name="frameType"></param>
        /// <returns></returns>
        public static string GetImageByFrameType(int frameType) {
            string icon = "2";
            // Any frame type other than 3 and 4 gives 2, the same as type 2.
            switch (frameType) {
                case 2:
                    icon = "2";
                    break;
                case 3:
                    icon = "3";
                    break;
                case 4:
                    icon = "4";
                    break;
            }
            return icon;
        }

        /// <summary>
        /// 加载进度条
        /// </summary>
        /// <param name="go"></param>
        /// <param name="cur"></param>
        /// <param name="max"></param>
        /// <param name="barWidth"></param>
        public static void setJinDuTiao(GameObject go, long cur, int max, float barWidth = 0) {
            if (go == null)
                return;

            // cur is clamped to max, so neither the label nor the bar goes past full.
            if (cur > max)
                cur = max;

            //子节点
            var countTran = go.transform.Find("count");
            if (countTran) {
                UILabel lab = countTran.GetComponentInChildren<UILabel>();
                lab.SetText(cur + "/" + max);
            }

            //进度条
            var barTran = go.transform.Find("bar");
            if (barTran) {
                UISprite bar = barTran.gameObject.GetComponent<UISprite>();
                if (bar) {
                    // With no barWidth the bar is scaled on x by cur/max; otherwise its pixel
                    // width is set. Example: cur 30 and max 120 give an x scale of 0.25, or a
                    // width of 50 when barWidth is 200.
                    if (barWidth == 0)
                        barTran.localScale = new UnityEngine.Vector3(((float)cur) / ((float)max), barTran.localScale.y, barTran.localScale.z);
                    else
                        bar.width = (int)(barWidth * ((float)cur / (float)max));
                }
            }
        }

        public static void setJinDuTiaoFill(GameObject go, float cur, float max) {
            if (go == null)
                return;

            if (cur > max)
                cur = max;

            //子节点
            var countTran = go.transform.Find("count");
            if (countTran) {
                UILabel lab = countTran.GetComponentInChildren<UILabel>();
                lab.SetText(cur + "/" + max);
            }

            //进度条
            var barTran = go.transform.Find("bar");
            if (barTran) {
                UISprite bar = barTran.gameObject.GetComponent<UISprite>();
                if (bar) {
                    // Type and direction are set on every call so that fillAmount takes effect
                    // even if the sprite was set up otherwise; for example, cur 3 and max 4 fill
                    // 0.75.
                    bar.type = UIBasicSprite.Type.Filled;
                    bar.fillDirection = UIBasicSprite.FillDirection.Horizontal;
                    bar.fillAmount = cur / max;
                }
            }
        }

        public static List<ItemReward> getListByString(string config) {
            List<ItemReward> rewardlist = new List<ItemReward>();

            // The format is id:count entries joined by |; for example, 1001:5|1002: gives (1001,
            // 5) and (1002, 0), because an empty part counts as 0.
            string[] aryData = config.Split('|');
            foreach (var data in aryData) {
                ItemReward itemdata;
                itemdata = new ItemReward();
                var temp = data.Split(':');
                // An entry with fewer than two parts still adds an ItemReward left as constructed;
                // a non-numeric part makes Parse throw.
                if (temp != null && temp.Length >= 2) {
                    itemdata.itemId = int.Parse(temp[0] == String.Empty ? "0" : temp[0]);
                    itemdata.itemNum = long.Parse(temp[1] == String.Empty ? "0" : temp[1]);
                }
                rewardlist.Add(itemdata);
            }

            return rewardlist;
        }

        /// <summary>
        /// 防频繁点击
        /// </summary>
        /// <param name="defaultDiff"></param>
        /// <returns></returns>
        public static bool canClick(long defaultDiff = DEFUALT_DIFF_MS) {
            // Ticks are 100 ns, so ms * 10 * 1000 converts milliseconds to ticks: the default 500
            // ms is 5,000,000 ticks. A refused click leaves lastClick unchanged, so the window
            // runs from the last accepted click.
            if (DateTime.Now.Ticks - ViewUtil.lastClick < defaultDiff * 10 * 1000)
                return false;
            ViewUtil.lastClick = DateTime.Now.Ticks;
            return true;
        }
    }

    /// <summary>
    /// Ascending in-place exchange sorts. For each position, every later element smaller than it is
    /// swapped in, which costs about n²/2 comparisons. Empty or one-element inputs are left
    /// unchanged.
    /// </summary>
    public class ArrayHelperUtil {

        /// <summary>
        /// Picks the key that OrderBy4 and OrderBy5 compare.
        /// </summary>
        public delegate TKey SelectHandler<T, TKey>(T t);

        /// <summary>
        /// 数组排序方法
        /// </summary>
        /// <param name="array"></param>
        public static void OrderBy1(int[] array) {
            //外层循环从第一个开始依次向后比较， 数组的长度减去1，因为最后一个元素不用再比较
            for (int i = 0; i < array.Length - 1; i++) {
                // The sort is not stable: [2a, 2b, 1] becomes [1, 2b, 2a] because the swap at i =
                // 0 moves 2a behind 2b.
                for (int j = i + 1; j < array.Length; j++) {
                    //当前面的元素大时交换
                    if (array[i].CompareTo(array[j]) > 0) {
                        var temp = array[i];
                        array[i] = array[j];
                        array[j] = temp;
                    }
                }
            }
        }
        public static void OrderBy2(string[] array) {
            //外层循环从第一个开始依次向后比较， 数组的长度减去1，因为最后一个元素不用再比较
            for (int i = 0; i < array.Length - 1; i++) {
                for (int j = i + 1; j < array.Length; j++) {
                    //当前面的元素大时交换
                    if (array[i].CompareTo(array[j]) > 0) {
                        var temp = array[i];
                        array[i] = array[j];
                        array[j] = temp;
                    }
                }
            }
        }
        /// <summary>
        /// The key selector runs twice per comparison, so it is called about n² times and should be
        /// cheap and return the same key each time.
        /// </summary>
        public static void OrderBy4<T, TKey>(T[] array, SelectHandler<T, TKey> handler) where TKey : IComparable<TKey> {
            for (int i = 0; i < array.Length - 1; i++) {
                for (int j = i + 1; j < array.Length; j++) {
                    if (handler(array[i]).CompareTo(handler(array[j])) > 0) {
                        var t = array[i];
                        array[i] = array[j];
                        array[j] = t;
                    }
                }
            }

        }
        /// <summary>
        /// Same as OrderBy4 but sorts a List in place.
        /// </summary>
        public static void OrderBy5<T, TKey>(List<T> array, SelectHandler<T, TKey> handler) where TKey : IComparable<TKey> {
            for (int i = 0; i < array.Count - 1; i++) {
                for (int j = i + 1; j < array.Count; j++) {
                    if (handler(array[i]).CompareTo(handler(array[j])) > 0) {
                        var t = array[i];
                        array[i] = array[j];
                        array[j] = t;
                    }
                }
            }

        }
    }
}
