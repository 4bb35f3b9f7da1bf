/*
 * Controls the button for summoning the mech beast, which uses item 310. A click sends skill
 * request 310. Each BackBagInfo event refreshes the item count label. Start creates a glow effect
 * under the button and keeps it inactive. JiJiaShouNet turns it on and off through ShowFx as the
 * server reports when summoning is allowed. The button is only shown while a JiJiaShou game is
 * being played.
 */
using SOLMEREN.Bag;
using SOLMEREN.Common;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class CallJiJiaShouButton : MonoBehaviour
    {
        public static CallJiJiaShouButton Instance = null;

        public GameObject fx;
        public GameObject buttonJiJiaShou;  
        public UILabel labelItemNum;
        public GameObject mJiJiaLaiXiPanel;

        // Use this for initialization
        private void Start()
        {
            Instance = gameObject.GetComponent<CallJiJiaShouButton>();
            UIEventListener.Get(buttonJiJiaShou).onClick = callJiJiaShou;
            // This listener is removed in OnDestroy, so the pair must stay together.
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.BackBagInfo, JiJiaNumsChange);

            #region 召唤机甲兽的移交

            var prefab = ResManager.Load(ResPrefabEnum.haojiao_effect);
            // The fx field is replaced with a fresh instance, parented to the button and reset to
            // zero offset, unit scale and no rotation.
            fx = Instantiate(prefab) as GameObject;
            fx.SetActive(true);
            fx.transform.parent = buttonJiJiaShou.transform;
            fx.transform.localPosition = Vector3.zero;
            fx.transform.localScale = Vector3.one;
            fx.transform.localEulerAngles = Vector3.zero;
            // The effect is activated first so its setup runs, then hidden until the server allows
            // a summon.
            fx.SetActive(false);
            if (Game.GetOne().isPlayingJiJiaShou())
            {
                buttonJiJiaShou.SetActive(true);
            }
            else
            {
                buttonJiJiaShou.SetActive(false);
            }
            SetBtn_JiJiaNums();



            #endregion
        }

        private void OnDestroy()
        {
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.BackBagInfo, JiJiaNumsChange);
        }

        private void callJiJiaShou(GameObject go)
        {
            SkillNet.Instance.UseSkillReq(310, null);
        }

        private void JiJiaNumsChange(object _data)
        {
            SetBtn_JiJiaNums();
        }

        public void SetBtn_JiJiaNums()
        {
            // A count of zero or less shows an empty label instead of "0". If no label is
            // assigned, nothing happens.
            if (labelItemNum)
                GalveDor.TextAddFunc.SetText(labelItemNum,
                    UserItemsModel.Instance.GetCountById(310) > 0
                        ? UserItemsModel.Instance.GetCountById(310).ToString()
                        : string.Empty);
        }

        #region 召唤机甲兽

        /// <summary>
        /// Requires Start to have run first, because fx is only set there.
        /// </summary>
        public void ShowFx(bool isShow)
        {
            fx.SetActive(isShow);
        }

        #endregion
    }
}
