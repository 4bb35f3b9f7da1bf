/*
 * Declares a MonoBehaviour whose Start body is empty, so it adds no behavior.
 */
using Demo.Buyu.Logic;
using Demo.Buyu.Model;
using Demo.Common.Model;
using UnityEngine;

namespace Demo.Buyu.View
{
    public class BulletPanel : MonoBehaviour
    {

        void Start()
        {
            
        }


    }

}
