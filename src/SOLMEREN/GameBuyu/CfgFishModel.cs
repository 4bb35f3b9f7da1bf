/*
 * Static, writable settings for fish placement: scale, depth spacing per layer, layer limits and
 * time per path point.
 */
using Msg;
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.GameBuyu
{
    public class CfgFishModel
    {
        public static int FishScale = 15;//鱼的缩放比例
        public static int layerZ = 300;//每层鱼距离主服务层的距离
        public static int layer = 0;//当前允许的前进层数
        public static int maxLayer = 40;
        public static float PATH_DELAY = 0.065f;//每个路径点的时间（秒）
    }
}
