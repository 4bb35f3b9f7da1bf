/*
 * A MonoBehaviour that publishes itself as the static Instance when Start runs and holds a static
 * map from string keys to lists of GameObjects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Lib
{
    public class GlobalPoolManager : MonoBehaviour
    {
        static Dictionary<string, List<GameObject>> _pools = new Dictionary<string, List<GameObject>>();

        public static GlobalPoolManager Instance = null;

        void Start()
        {
            Instance = this.gameObject.GetComponent<GlobalPoolManager>();
        }

        void Update()
        {

        }
    }
}
