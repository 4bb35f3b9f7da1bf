/*
 * Prefab references for one dropped item; ThingDrops names the thing sprite after the item id.
 */
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class DropThing : MonoBehaviour
    {
        public UISprite thing;

        public GameObject bg;
        public GameObject count;
    }
}
