using UnityEngine;

namespace SOLMEREN.Lib
{
    /// <summary>
    /// A value kept on a GameObject, such as the item a list cell or a button stands for.
    /// </summary>
    public class GameObjectData : MonoBehaviour
    {
        public object Data;

        public static GameObjectData Get(GameObject go)
        {
            GameObjectData data = go.GetComponent<GameObjectData>();
            if (data == null)
            {
                data = go.AddComponent<GameObjectData>();
            }
            return data;
        }

        public void SetValue(object value)
        {
            Data = value;
        }

        public object GetValue()
        {
            return Data;
        }
    }
}
