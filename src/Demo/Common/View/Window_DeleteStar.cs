/*
 * Destroys its object once the local y has reached the y target of its TweenPosition.
 */
using UnityEngine;
using Demo.Common.Model;

namespace Demo.Common.View
{
    public class Window_DeleteStar : MonoBehaviour
    {
        void Update()
        {
            if (transform.localPosition.y == transform.GetComponent<TweenPosition>().to.y)
            {
                Destroy(gameObject);
            }
        }
    }
}
