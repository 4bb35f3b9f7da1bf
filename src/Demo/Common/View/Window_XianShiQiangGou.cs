/*
 * Declares an empty component with no fields or behaviour.
 */
using UnityEngine;
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common;
using Demo.Lib;


namespace Demo.Common.View
{
    public class Window_XianShiQiangGou : MonoBehaviour
    {
    }
}
