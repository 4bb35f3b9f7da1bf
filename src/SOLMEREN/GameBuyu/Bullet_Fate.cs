/*
 * Switches a bullet between its normal object and its explosion object, keeping exactly one of
 * them shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace SOLMEREN.GameBuyu
{
    public class Bullet_Fate:MonoBehaviour
    {
        // Start is called before the first frame update
        public GameObject ZiDan;
        public GameObject Baozha;
        void Start()
        {
            setBulletStateNormal(true);
        }
        /// <summary>
        /// Both objects are hidden first, so only the requested one ends up active.
        /// </summary>
        private void setBulletStateNormal(bool isNormal){
            ZiDan.SetActive(false);
            Baozha.SetActive(false);
            if(isNormal){
                ZiDan.SetActive(true);
            }else{
                Baozha.SetActive(true);
            }
        }
        public void killself(){
            setBulletStateNormal(false);
        }
        IEnumerator lateKillSelf(){
            // After two seconds, destroys this bullet's game object, along with the child objects
            // under it.
            yield return new WaitForSeconds (2);
            Destroy(this.gameObject);
        }
    }
}
