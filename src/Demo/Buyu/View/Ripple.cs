/*
 * Animates a sprite by cycling its name through "0" to "31" at five frames per second of
 * accumulated time.
 */
using UnityEngine;
namespace Demo.Buyu.View
{
    public class Ripple : MonoBehaviour
    {
        float time = 0;
        int MaxFrame = 32;
        int framePerSec = 5;

        // Update is called once per frame
        void Update()
        {
            time += Time.deltaTime;
            int index = (int)(time * framePerSec);
            // The index is shifted by one and wrapped, so at 6.2 s the raw index 31 becomes 0.
            index = (index + 1) % MaxFrame;
            this.gameObject.GetComponent<UISprite>().spriteName = index.ToString();
        }
    }
}
