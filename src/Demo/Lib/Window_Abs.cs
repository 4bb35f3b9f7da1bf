/*
 * Empty abstract MonoBehaviour base that window components derive from.
 */
using UnityEngine;

namespace Demo.Lib
{
    public abstract class Window_Abs : MonoBehaviour
    {
    }
}
