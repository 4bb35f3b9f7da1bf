/*
 * Shows the current scene's jackpot at the top of the screen while a Fish_JinZhu fish is present.
 * Show spawns the panel under the 2DUI root, sets the label to the scene's stock and tweens it
 * there. Update destroys the panel once no such fish remains; otherwise it rewrites the label from
 * the model's fake stock value for the current game type.
 */
using SOLMEREN.Activity;
using SOLMEREN.GameBuyu;
using Msg;
using UnityEngine;
using DG.Tweening;

namespace SOLMEREN
{
    public class JinZhuTopPanel : MonoBehaviour
    {
        public static JinZhuTopPanel Instance;
        public TweenTransform tt;

        public UILabel CurrNum;
        /// <summary>
        /// 本地算法控制帧率
        /// </summary>
        private int frame;
        /// <summary>
        /// Last value passed to SetText, used as the start of the next tween; it is 0 before the
        /// first call.
        /// </summary>
        private long oldUserGold;

        public static void Show()
        {
            GameObject topPanelPrefab = ResManager.Load(ResPrefabEnum.JinZhuTopPanel);
            GameObject go = Instantiate(topPanelPrefab) as GameObject;
            go.transform.SetParent(GameObject.Find("UI Root/Resolution/2DUI").transform, false);
            go.transform.localPosition = Vector3.one;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            Instance = go.GetComponent<JinZhuTopPanel>();
            Instance.CurrNum.text = JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).GetCurrSceneStockNum(Game.GetOne().GetGameType()) + string.Empty;
            UIManager.RChangeSortOrder(go.transform, 300);
            Instance.tt.enabled = true;
            Instance.SetText(JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).GetCurrSceneStockNum(Game.GetOne().GetGameType()));
            Instance.JiangChiAutoSetNum();
        }

        private void JiangChiAutoSetNum()
        {
        }

        void Update()
        {
            if (!Singleton<FishManager>.Instance.ContainsFishType(FishType.Fish_JinZhu))
            {
                Instance = null;
                Destroy(this.gameObject);
            }
            frame++;

            // frame counts up to 4 before it resets, so the label updates on every fourth Update.
            if (frame > 3)
            {
                CurrNum.text = JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).fakeSceneStockNumDic[Game.GetOne().GetGameType()] + string.Empty;
                frame = 0;
            }
        }

        public void SetText(long num)
        {
            // Reuses the TweenText on CurrNum, restarting it from the previous value to num.
            TweenText tween = CurrNum.GetComponent<TweenText>();
            tween.enabled = true;
            tween.ResetToBeginning();
            tween.from = oldUserGold;
            tween.to = num;
            tween.PlayForward();
            oldUserGold = num;
        }
    }
}
