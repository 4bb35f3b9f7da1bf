/*
 * Floats a text label upward while fading it out, then destroys it. Show places the label at a
 * user's cannon pit, and ShowPosition places it at a given point. Both subtract (960, 540) from
 * the point and choose one of two labels by type. Both then add alpha and position tweens that
 * share one duration, with destruction hooked to the alpha tween's finish.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Buyu.View;
using Demo.Buyu.Logic;

namespace Demo.Common.View{
    public class MissDongHua : MonoBehaviour
    {
        public UILabel labelContent;
        public UILabel labelContentDec;


        public static void Show(uint userId = 0, string content = "闪避", float time = 1,int type =0)
        {
            // User id 0 means no user, and nothing is shown.
            if (userId == 0)
            {
                return;
            }


            int x = Pao.GetUserPao(userId).PitX;
            int y = Pao.GetUserPao(userId).PitY;
            // For example, pit (1000,100) becomes local position (40,-440).
            Vector3 postion = new Vector3(x, y) -  new Vector3(960 , 540);


            GameObject prefab = ResManager.getOne().Load(ResKey.Buyu_Widget_Miss, string.Empty) as GameObject;
            GameObject o = GameObject.Instantiate(prefab) as GameObject;
            // This passes the full path to GOManager, while ShowPosition passes only the last node
            // name.
            o.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject").transform;
            o.transform.localPosition = postion;
            o.transform.localScale = Vector3.one;
            o.transform.localEulerAngles = Vector3.zero;

            // Type 0 uses labelContent, and any other type uses labelContentDec. The unused label
            // is hidden.
            if(type == 0){
                o.GetComponent<MissDongHua>().labelContent.text = content;
                o.GetComponent<MissDongHua>().labelContent.gameObject.SetActive(true);
                o.GetComponent<MissDongHua>().labelContentDec.gameObject.SetActive(false);
            }else{
                o.GetComponent<MissDongHua>().labelContentDec.text = content;
                o.GetComponent<MissDongHua>().labelContentDec.gameObject.SetActive(true);
                o.GetComponent<MissDongHua>().labelContent.gameObject.SetActive(false);
            }


            TweenAlpha tweenAlpha = o.AddComponent<TweenAlpha>();
            tweenAlpha.from = 1;
            tweenAlpha.to = 0;
            // Both tweens use the same time, so the label has risen 200 units as it reaches full
            // transparency. With time 1, that takes one second.
            tweenAlpha.duration = time;


            TweenPosition tweenPosition = o.AddComponent<TweenPosition>();
            tweenPosition.from = postion;
            tweenPosition.to = postion + new Vector3(0,200);
            tweenPosition.duration = time;

            // The position tween has the same duration, so both finish as the object is destroyed.
            tweenAlpha.AddOnFinished(o.GetComponent<MissDongHua>().DestroySelf);

        }

        /// <summary>
        /// Works like Show but takes the point directly, so there is no user lookup and no zero
        /// check.
        /// </summary>
        public static void ShowPosition(Vector3 pos ,string content = "闪避", float time =1,int type = 0)
        {
            
            
            Vector3 postion = pos -  new Vector3(960 , 540);
            
            GameObject prefab = ResManager.getOne().Load(ResKey.Buyu_Widget_Miss, string.Empty) as GameObject;
            GameObject o = GameObject.Instantiate(prefab) as GameObject;
            o.transform.parent = GOManager.getOne().Get("3DGameObject").transform;
            o.transform.localPosition = postion;
            o.transform.localScale = Vector3.one;
            o.transform.localEulerAngles = Vector3.zero;


            if(type == 0){
                o.GetComponent<MissDongHua>().labelContent.text = content;
                o.GetComponent<MissDongHua>().labelContent.gameObject.SetActive(true);
                o.GetComponent<MissDongHua>().labelContentDec.gameObject.SetActive(false);
            }else{
                o.GetComponent<MissDongHua>().labelContentDec.text = content;
                o.GetComponent<MissDongHua>().labelContentDec.gameObject.SetActive(true);
                o.GetComponent<MissDongHua>().labelContent.gameObject.SetActive(false);
            }

            
            
            TweenAlpha tweenAlpha = o.AddComponent<TweenAlpha>();
            tweenAlpha.from = 1;
            tweenAlpha.to = 0;
            tweenAlpha.duration = time;
            
            
            TweenPosition tweenPosition = o.AddComponent<TweenPosition>();
            tweenPosition.from = postion;
            tweenPosition.to = postion + new Vector3(0,200);
            tweenPosition.duration = time;
            
            tweenAlpha.AddOnFinished(o.GetComponent<MissDongHua>().DestroySelf);

        }
        
        /// <summary>
        /// Called by the alpha tween's finish event.
        /// </summary>
        void DestroySelf()
        {
            Destroy(gameObject);
        }
    }
}
