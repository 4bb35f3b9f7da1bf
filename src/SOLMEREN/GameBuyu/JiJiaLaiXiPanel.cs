/*
 * A notice panel whose text is config message 17000036. The close and start buttons both just hide
 * it. The toggle flips BuyuSceneModel.JiJiaPanelShow and shows its check sprite to match the new
 * value.
 */
using UnityEngine;
using SOLMEREN.Lib;
namespace SOLMEREN.GameBuyu
{
    public class JiJiaLaiXiPanel : MonoBehaviour
    {
        public GameObject mCloseButton;
        public GameObject mToggle;
        public GameObject mStartPlayButton;
        public UILabel mLabel;

        void Start()
        {
            UIEventListener.Get(mCloseButton).onClick = OnClickCloseButton;
            UIEventListener.Get(mToggle).onClick = OnClickToggle;
            UIEventListener.Get(mStartPlayButton).onClick = OnClickStartPlay;
            mLabel.text = Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(17000036);
        }

        void OnClickStartPlay(GameObject btu)
        {
            gameObject.SetActive(false);
        }
        void OnClickToggle(GameObject btn)
        {
            // The model flag is flipped first, and the sprite is then set from the stored value so
            // it shows what was saved.
            bool b = Singleton<BuyuSceneModel>.Instance.JiJiaPanelShow;
            Singleton<BuyuSceneModel>.Instance.JiJiaPanelShow = !b;
            Global.FindChild(btn.transform, "Sprite").SetActive(Singleton<BuyuSceneModel>.Instance.JiJiaPanelShow);
        }

        void OnClickCloseButton(GameObject btn)
        {
            gameObject.SetActive(false);
        }
    }
}
