/*
 * Shows a popup whose number counts up toward num and removes it after 4.5 seconds. Show does
 * nothing for num of 0 or less; otherwise it instantiates the prefab, sets num and plays a sound.
 * isShowing reports true until lateDead clears the static instance.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;
using Demo.Common.Model;

namespace Demo.GameBuyu
{
    public class FaDaCaiLe : MonoBehaviour
    {
        private long num = 0;
        public  UILabel labelNum;
        private long currentNum = 0;
        private static GameObject instance = null;
        // Use this for initialization
        void Start()
        {
            StartCoroutine(lateDead());
        }

        void Update()
        {
            if (currentNum <= num)
            {
                // The step is a random value between a tenth and a third of the remaining gap,
                // using integer division, so a gap of 900 gives 90 to 300. A step that truncates
                // to 0 becomes 3, and after currentNum passes num the label shows num exactly.
                long d = (long)UnityEngine.Random.Range((float)((num - currentNum) / 10), (float)((num - currentNum) / 3));
                currentNum = (d == 0 ? 3 : d) + currentNum;
                labelNum.text = currentNum.ToString();
            }else
            {
                labelNum.text = num.ToString();
            }
            
        }

        IEnumerator lateDead()
        {
            yield return new WaitForSeconds(4.5f);
            instance = null;
            GameObject.Destroy(gameObject);
        }

        public static void Show(long num)
        {
            if(num <= 0)
            {
                return;
            }
            GameObject resource = ResManager.getOne().Load(ResKey.Buyu_FX_FaDaCaiLe, string.Empty) as GameObject;
            // Each call replaces the static reference, so isShowing tracks only the latest popup.
            instance = GameObject.Instantiate(resource) as GameObject;
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water", string.Empty, true).transform;
            instance.transform.localPosition = new Vector3(960, 540, 0);
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.GetComponent<FaDaCaiLe>().num = num;
            SoundCommon.PlayUnlockPaoSuccess();
        }

        public static bool isShowing()
        {
            return instance != null;
        }

    
    }

   

}
