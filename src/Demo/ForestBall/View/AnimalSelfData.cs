/*
 * Stores an integer type on a game object for other scripts to read.
 */
using UnityEngine;

namespace Demo.ForestBall.View
{
    public class AnimalSelfData : MonoBehaviour {

        public int type;

    }
}
