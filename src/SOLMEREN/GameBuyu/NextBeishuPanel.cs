/*
 * Declares an empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class NextBeishuPanel : MonoBehaviour
    {

    }
}
