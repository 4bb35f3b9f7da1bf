/*
 * Looks up a GameObject under a parent by name. The search first walks all descendants depth
 * first, then falls back to Transform.Find, and the generic overload returns a component of
 * whatever was found.
 */
using UnityEngine;

namespace SOLMEREN.Lib
{
    public class Global
    {
        /// <summary>
        /// The descendant of parent with this name (depth first), else parent.Find(name).
        /// </summary>
        public static GameObject FindChild(Transform parent, string name)
        {
            // The depth-first search runs first, so a plain name also matches grandchildren and
            // deeper, not only direct children.
            Transform t = FindDeep(parent, name);
            if (t == null)
            {
                // Transform.Find also takes slash-separated paths such as "A/B", which the name
                // comparison in FindDeep never matches.
                t = parent.Find(name);
            }
            return t == null ? null : t.gameObject;
        }

        public static T FindChild<T>(Transform parent, string name) where T : Component
        {
            GameObject go = FindChild(parent, name);
            return go == null ? null : go.GetComponent<T>();
        }

        private static Transform FindDeep(Transform parent, string name)
        {
            // Each child is compared before its own subtree is searched, so the first match in
            // child order wins.
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                Transform found = FindDeep(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
