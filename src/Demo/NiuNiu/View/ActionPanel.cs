/*
 * Shows a start-bet or stop-bet banner with its sound, then hides itself one second after each
 * enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.NiuNiu.Model;
namespace Demo.NiuNiu.View
{
    public class ActionPanel : MonoBehaviour
    {

        public GameObject actionImg;

        /// <summary>
        /// The timer starts on every enable, so each showing lasts about one second.
        /// </summary>
        void OnEnable ()
        {
            StartCoroutine(lateClose());
        }

        /// <summary>
        /// true selects the start-bet sprite and sound, and false the stop-bet ones.
        /// </summary>
        public void show(bool type)
        {
            NiuNiuController.instance.showActionPanel();
        if (type)
        {
            actionImg.GetComponent<UISprite>().spriteName = "zi-kaishixiazhu";
            SoundNiuNiu.PlayStartBetSound();
        }
        else
        {
            actionImg.GetComponent<UISprite>().spriteName = "zi-tingzhixiazhu";
            SoundNiuNiu.PlayStopBetSound();
        }
    }

        private IEnumerator lateClose()
        {
            yield return new WaitForSeconds(1);
            onClose(null);
        }

        public void onClose(GameObject go)
        {
            gameObject.SetActive(false);
        }
    }
}
