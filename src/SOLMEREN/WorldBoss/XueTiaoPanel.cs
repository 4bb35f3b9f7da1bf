/*
 * Shows the boss shield bar. A static Show creates the panel once from its prefab, seeds the total
 * and current values, and after that only raises its depth. SetXueTiaoNum fills the bar, moves the
 * marker, shows the drop as floating HUD text, and calls WorldBossController.PoDunBack when the
 * value runs out.
 */
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.WorldBoss
{
    public class XueTiaoPanel : BasePanel
    {
        /// <summary>
        /// Holds the panel's GameObject rather than the component; GetOne fetches the XueTiaoPanel
        /// from it.
        /// </summary>
        public static GameObject instance = null;
        public UISprite mXueTiao;
        public HUDText mHUD;
        public UILabel mXueTiaoLabel;
        public Transform mTrans;
        /// <summary>
        /// mZongHuDun is the divisor for the fill ratio; mOldHuDun is the last value shown, used to
        /// work out how much was lost.
        /// </summary>
        private long mZongHuDun = 10000;
        private long mOldHuDun = 10000;
        private long i = 10000;

        void Start()
        {
        }

        public static XueTiaoPanel GetOne()
        {
            if (instance == null)
            {
                return null;
            }
            return instance.GetComponent<XueTiaoPanel>();
        }

        public static void Show(long totalHP, long curHP)
        {
            // Only the first call sets the values. Later calls, while the panel exists, only bring
            // it to the top depth.
            if (instance == null)
            {
                instance = Instantiate(Resources.Load(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.XueTiaoPanel))) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                GetOne().mZongHuDun = totalHP;
                GetOne().mOldHuDun = curHP;
                GetOne().i = totalHP;
                GetOne().mXueTiaoLabel.text = curHP + "/" + totalHP;
                GetOne().SetXueTiaoNum(curHP);
            }
            instance.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth();
        }

        /// <summary>
        /// With a total of 10000 and num of 5000, the fill is 0.5, x is 205 and the marker sits at
        /// 209. At 9900, x is 405.9, capped to 402, giving 406. Below a 0.07 fill ratio the marker
        /// is hidden, and nothing here shows it again.
        /// </summary>
        public void SetXueTiaoNum(long num)
        {
            mXueTiao.fillAmount = num * 1f / (mZongHuDun * 1f);
            if (num * 1f / (mZongHuDun * 1f) >= 0.07f)
            {
                float x = num * 1f / (mZongHuDun * 1f) * 410;
                if (x > 402)
                {
                    x = 402;//防止特效遮了
                }
                mTrans.localPosition = new Vector3(x + 4, mTrans.localPosition.y, mTrans.localPosition.z);
            }
            else
            {
                mTrans.gameObject.SetActive(false);
            }
            // A drop from 10000 to 9000 updates the label to 9000/10000 and adds -1000 as HUD
            // text; an unchanged value skips both.
            long jianshao = mOldHuDun - num;
            if (jianshao != 0)
            {
                mXueTiaoLabel.text = num + "/" + mZongHuDun;
                mHUD.Add(-jianshao, ColorUtil.GetColorByString("74EAF4FF"), 0.001f);
                mOldHuDun = num;
            }
            if (num <= 0 || mXueTiao.fillAmount <= 0)
            {
                PoDunBack();
            }
        }

        public void PoDunBack()
        {
            DevelopEngine.MonoSingleton<WorldBossController>.Instance.PoDunBack();
        }

        /// <summary>
        /// Clearing the static reference lets the next Show build a new panel.
        /// </summary>
        public void Close()
        {
            instance = null;
            Destroy(gameObject);
        }


    }
}
