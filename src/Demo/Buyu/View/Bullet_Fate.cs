/*
 * Shows a projectile object in flight and swaps it for an explosion object when killself is
 * called. setBulletStateNormal turns both off first, so exactly one of the two is active
 * afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Buyu.View
{
    public class Bullet_Fate : MonoBehaviour
    {
        public GameObject ZiDan;
        public GameObject Baozha;


        void Start()
        {
            setBulletStateNormal(true);
        }

        void setBulletStateNormal(bool isNormal)
        {
            ZiDan.SetActive(false);
            Baozha.SetActive(false);
            if (isNormal)
            {
                ZiDan.SetActive(true);
            }
            else
            {
                Baozha.SetActive(true);
            }
        }

        public void killself()
        {
            setBulletStateNormal(false);
        }

        IEnumerator lateKillSelf()
        {
            yield return new WaitForSeconds(2);
            Destroy(this.gameObject);
        }
    }

}
