/*
 * Switches the line highlight objects on and off by index into lines.
 */
using Demo.Common.View;
using UnityEngine;

namespace Demo.ShuiHuZhuan.View
{
    public class LinePanel : MonoBehaviour
    {
        /// <summary>
        /// 九条线
        /// </summary>
        public GameObject[] lines;

        /// <summary>
        /// 上一个闪烁的索引
        /// </summary>
        int lastIndex = 0;

        public void TurnOnLight(int index)
        {
            lines[index].SetActive(true);
        }

        public void TurnOffLight(int index)
        {
            lines[index].SetActive(false);
        }

        public void TurnOffAllLight()
        {
            // The count is fixed at 9, so lines must hold at least nine entries or this throws
            // IndexOutOfRangeException.
            for (int i = 0; i < 9; i++)
            {
                lines[i].SetActive(false);
            }
        }

    }
}
