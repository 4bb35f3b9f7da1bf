/*
 * Hands out rising NGUI panel depths from one shared counter; the first call returns 501.
 */
using UnityEngine;

namespace Demo.Common.View
{
    public class PanelDepth
    {

        private static int depth = 500;

        public static int getDepth()
        {
            depth++;
            return depth;
        }
    }
}
