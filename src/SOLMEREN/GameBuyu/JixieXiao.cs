/*
 * Places small mechanical fish in fixed slots around a player's turret and tracks them per turret.
 * SetSelfTransForm picks a slot from the fish id and the owner's pit, and records the id under
 * that pit in the static JiXieYuMap. ClearByUser uses that map to make a player's fish disappear,
 * and ClearById drops one id from every list. Each instance also adds its GameObject to the scene
 * model's SmallJiJias list when placed and removes it when destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.GameBuyu.Model;
namespace SOLMEREN.GameBuyu
{
    /// <summary>
    /// 小机械
    /// </summary>
    public class JixieXiao : FishBase
    {
        /// <summary>
        /// 按炮台保存场景内机械鱼的id
        /// </summary>
        public static Dictionary<int, List<int>> JiXieYuMap = new Dictionary<int, List<int>>();
        /// <summary>
        /// 金币对象
        /// </summary>
        public GameObject jinbi;
        //所属玩家的炮台位置
        private int ownerPit;
        //材料一种花纹通过颜色改变外观
        public Material materialNormal_bigger;
        public Material materialNormal_normal;
        /// <summary>
        /// Looks up the user's pit and goes through each id stored under it. A fish gets Disapear
        /// only if it is still in FishManager, is a JixieXiao and still has that pit as owner, so
        /// stale ids are passed over. A pit with no entry does nothing.
        /// </summary>
        public static void ClearByUser(int userId)
        {
            //获取玩家的炮台
            int onerPit = UserData.UserMap[(uint)userId].Pit;


            //如果保存了该炮台的机械鱼，则销毁场景内机械鱼
            if (JiXieYuMap.ContainsKey(onerPit))
            {
                Debug.Log("==============     " + JiXieYuMap[onerPit].Count);
                foreach (int id in JiXieYuMap[onerPit])
                {
                    //如果场景内的机械鱼，所属炮台等于用户炮台，则销毁
                    if (Singleton<FishManager>.Instance.fishMap.ContainsKey(id) && Singleton<FishManager>.Instance.GetFish(id) is JixieXiao && ((JixieXiao)Singleton<FishManager>.Instance.GetFish(id)).ownerPit == onerPit && Singleton<FishManager>.Instance.GetFish(id) != null)
                    {
                        Singleton<FishManager>.Instance.GetFish(id).Disapear();
                    }
                }
            }
        }
        /// <summary>
        /// Removes fishId from every pit's list; keys with emptied lists stay in the map.
        /// </summary>
        public static void ClearById(int fishId)
        {
            foreach (int onerId in JiXieYuMap.Keys)
            {
                JiXieYuMap[onerId].RemoveAll(id => id == fishId);
            }
        }
        void OnDestroy()
        {
            //清除列表
            Singleton<BuyuSceneModel>.Instance.SmallJiJias.Remove(gameObject);


        }
        /// <summary>
        /// Replaces path setup with a fixed placement: scale comes from the configured FishScale
        /// and the slot from SetSelfTransForm.
        /// </summary>
        protected override void SetFishPath()
        {
            //根据配置表设置机械鱼大小
            this.gameObject.transform.localScale = Vector3.one * (float)CfgFishModel.FishScale;
            //根据pit位置计算机械鱼的位置坐标
            SetSelfTransForm();

            //添加到列表保存
            Singleton<BuyuSceneModel>.Instance.SmallJiJias.Add(this.gameObject);
        }

        protected override void _init()
        {
            base._init();

            // Type 406 keeps the bigger look; any other type is turned into the normal one, which
            // sets Data.type to 405.
            if (Data.type == 406)
            {
                ChangeBigger();
            }

            else
            {
                ChangeNormal();
            }
            YLog.Log("小机甲id：" + Data.id);

        }
        /// <summary>
        /// 设置小机械鱼自己位置
        /// </summary>
        /// <returns></returns>
        private void SetSelfTransForm()
        {
            // Ids 1 to 12 form four groups of three. For example, id 5 gives group (5-1)/3 = 1. If
            // getUserPit(1) returns 2, the slot is 2*3 + (5-1)%3 = 7, which places the fish at
            // pos8 with rotate8.
            int id = Data.id;
            if (id >= 1 && id <= 12)
            {
                //每三只机械鱼属于同一个玩家
                ownerPit = UserData.getUserPit((id - 1) / 3);
                // Only pits 0 to 3 have slots; for other values the position is left unchanged.
                if (ownerPit >= 0 && ownerPit <= 3)
                {
                    // Index i in both arrays is slot i, so posN and rotateN pair up as slot N-1.
                    Vector3[] positions =
                    {
                        XiaoJiXiePath.pos1, XiaoJiXiePath.pos2, XiaoJiXiePath.pos3,
                        XiaoJiXiePath.pos4, XiaoJiXiePath.pos5, XiaoJiXiePath.pos6,
                        XiaoJiXiePath.pos7, XiaoJiXiePath.pos8, XiaoJiXiePath.pos9,
                        XiaoJiXiePath.pos10, XiaoJiXiePath.pos11, XiaoJiXiePath.pos12
                    };
                    Vector3[] rotates =
                    {
                        XiaoJiXiePath.rotate1, XiaoJiXiePath.rotate2, XiaoJiXiePath.rotate3,
                        XiaoJiXiePath.rotate4, XiaoJiXiePath.rotate5, XiaoJiXiePath.rotate6,
                        XiaoJiXiePath.rotate7, XiaoJiXiePath.rotate8, XiaoJiXiePath.rotate9,
                        XiaoJiXiePath.rotate10, XiaoJiXiePath.rotate11, XiaoJiXiePath.rotate12
                    };
                    //炮台决定三个位置为一组，机械鱼在组内的序号决定具体位置
                    int slot = ownerPit * 3 + (id - 1) % 3;
                    this.transform.localPosition = positions[slot];
                    this.transform.localEulerAngles = rotates[slot];
                }
            }

            //添加到map保存
            if (!JiXieYuMap.ContainsKey(ownerPit))
            {
                JiXieYuMap[ownerPit] = new List<int>();
            }
            // The id is recorded whether or not a slot was set, under the current ownerPit;
            // ClearById later takes it out with RemoveAll.
            JiXieYuMap[ownerPit].Add(Data.id);
        }
        /// <summary>
        /// 外观切换为大号，并显示金币
        /// </summary>
        public void ChangeBigger()
        {
            // Scale 8 here versus 6 in ChangeNormal, plus the material and the coin object, make
            // the difference between the two looks.
            rendererObj.GetComponent<Renderer>().material = materialNormal_bigger;
            jinbi.SetActive(true);
            transform.Find("Fish").localScale = new Vector3(8, 8, 8);
            this.Data.type = 406;
            // The config is reloaded so Data matches type 406; ChangeNormal sets type 405 without
            // reloading it.
            this.Data.config = Singleton<CfgModel>.Instance.GetCfgFish(this.Data.type);

        }
        public void ChangeNormal()
        {
            rendererObj.GetComponent<Renderer>().material = materialNormal_normal;
            jinbi.SetActive(false);
            transform.Find("Fish").localScale = new Vector3(6, 6, 6);
            this.Data.type = 405;
        }
    }

    /// <summary>
    /// 小机械鱼在各炮台周围的位置和角度
    /// </summary>
    internal static class XiaoJiXiePath
    {
        /// <summary>
        /// Positions 1–3 belong to pit 0, 4–6 to pit 1, 7–9 to pit 2 and 10–12 to pit 3. Pits 0 and
        /// 1 sit at x 1320–1540 and pits 2 and 3 at x 380–600. Pits 0 and 3 use y 300–370, and pits
        /// 1 and 2 use y 700–750.
        /// </summary>
        public static Dictionary<int, Vector3> xiaojixiePos;
        public static Vector3 pos1 = new Vector3(1540f, 300f, 0f);
        public static Vector3 pos2 = new Vector3(1430f, 370f, 0f);
        public static Vector3 pos3 = new Vector3(1320f, 300f, 0f);
        public static Vector3 pos4 = new Vector3(1540f, 750f, 0f);
        public static Vector3 pos5 = new Vector3(1430f, 700f, 0f);
        public static Vector3 pos6 = new Vector3(1320f, 750f, 0f);
        public static Vector3 pos7 = new Vector3(380f, 750f, 0f);
        public static Vector3 pos8 = new Vector3(490f, 700f, 0f);
        public static Vector3 pos9 = new Vector3(600f, 750f, 0f);
        public static Vector3 pos10 = new Vector3(380f, 300f, 0f);
        public static Vector3 pos11 = new Vector3(490f, 370f, 0f);
        public static Vector3 pos12 = new Vector3(600f, 300f, 0f);
        /// <summary>
        /// Groups near y 750 are turned 180 degrees from those near y 300, and within each group
        /// the outer two slots tilt 45 degrees to either side of the middle one.
        /// </summary>
        public static Vector3 rotate1 = new Vector3(0f, 0f, -45f);
        public static Vector3 rotate2 = new Vector3(0f, 0f, 0f);
        public static Vector3 rotate3 = new Vector3(0f, 0f, 45f);
        public static Vector3 rotate4 = new Vector3(0f, 0f, 225f);
        public static Vector3 rotate5 = new Vector3(0f, 0f, 180f);
        public static Vector3 rotate6 = new Vector3(0f, 0f, 135f);
        public static Vector3 rotate7 = new Vector3(0f, 0f, 135f);
        public static Vector3 rotate8 = new Vector3(0f, 0f, 180f);
        public static Vector3 rotate9 = new Vector3(0f, 0f, 225f);
        public static Vector3 rotate10 = new Vector3(0f, 0f, 45f);
        public static Vector3 rotate11 = new Vector3(0f, 0f, 0f);
        public static Vector3 rotate12 = new Vector3(0f, 0f, -45f);
    }
}
