/*
 * Loads a prefab from Resources using the path that ResPrefabData maps to the given enum, and
 * returns null after logging an error when that path is empty.
 */
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN
{
    public class ResManager
    {
        public static GameObject Load(ResPrefabEnum res)
        {
            if (ResPrefabData.DicPrefabPath[res] == string.Empty)
            {
                YLog.Error("路径不存在？");
                return null;
            }

            return Resources.Load<GameObject>(ResPrefabData.DicPrefabPath[res]);
        }
    }
}
