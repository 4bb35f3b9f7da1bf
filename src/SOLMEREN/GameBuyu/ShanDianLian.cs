/*
 * Draws a short-lived lightning chain: Show instantiates the chain prefab under the Water node,
 * copies the two endpoints into both the root line and its thin child line, and calls Start1 on
 * each. ShowMulti fans out from one start point, playing the chain sound once and placing a
 * lightning ball at the start and at every end point.
 */
using SOLMEREN.Common.Model;
using SOLMEREN.Lib;
using UnityEngine;
using System.Collections;

namespace SOLMEREN.GameBuyu
{
    public class ShanDianLian : MonoBehaviour
    {

        [HideInInspector]
        public Vector3 StartPoint;
        [HideInInspector]
        public Vector3 EndPoint;

        private LineRenderer line;

        Vector3 Screen2Real(Vector3 v)
        {
            //屏幕坐标转世界坐标。
            //确保此位置为摄影机的World space position
            Transform transBasePos = GameObject.Find("UI Root/Resolution/3DGameObject/Water").transform;
            Vector3 screenCenter;
            screenCenter = new Vector3();       
            screenCenter.x = v.x - 960  -170 ;
            screenCenter.y = v.y - 540 - 70;
            screenCenter.z = v.z;
          
            return v / 540 + transBasePos.position;
        }

        /// <summary>
        /// Called explicitly by Show after StartPoint and EndPoint are assigned; writes them to the
        /// first two LineRenderer positions.
        /// </summary>
        public void Start1()
        {
            line = gameObject.GetComponent<LineRenderer>();
            line.SetPosition(0, StartPoint);
            line.SetPosition(1, EndPoint);
            // In the multi-player NewPaTa story dungeon no removal is scheduled; everywhere else
            // the line is destroyed after 1.8 seconds, the same lifetime as the lightning balls.
            if (SOLMEREN.Game.GetOne().GetGameType() == GameType.NewPaTa_DuoRen && StoryModeController.Instance.IsFuBen)
            {
                // 剧情本
            }
            else
            {
                StartCoroutine("lateDestroy");
            }
        }
        IEnumerator lateDestroy()
        {
            yield return new WaitForSeconds(1.8f);
            Object.Destroy(gameObject);
        }
        
        public static void Show(Vector3 startPoint,Vector3 endPoint)
        {
            var prefab = ResManager.Load(ResPrefabEnum.Buyu_FX_ShanDianLian);
            var instance = UnityEngine.Object.Instantiate(prefab) as GameObject;
            instance.transform.parent = GameObject.Find("UI Root/Resolution/3DGameObject/Water").transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;

            ShanDianLian lian = instance.GetComponent<ShanDianLian>();
            // The thin child has its own ShanDianLian and needs its own endpoints and Start1 call;
            // destroying the root also removes it.
            ShanDianLian xiLian = instance.transform.Find("Buyu_FX_ShanDianLian_xi").GetComponent<ShanDianLian>();
            lian.StartPoint = startPoint;
            lian.EndPoint = endPoint;
            lian.Start1();

            xiLian.StartPoint = startPoint;
            xiLian.EndPoint = endPoint;
            xiLian.Start1();


        }

        public static void ShowMulti(Vector3 startPoint ,Vector3[] endPoints)
        {
            SoundCommon.PlayLightingChain();
            ShanDianQiu.ShowShanDianQiu(startPoint);
            // An empty array still plays the sound and shows the start ball.
            foreach(var v in endPoints)
            {
                ShanDianLian.Show(startPoint,v);
                ShanDianQiu.ShowShanDianQiu(v);
            }
        }
  

    }
}
