/*
 * Handles the cannon unlock tip. Show turns on the player's PaoUnlockSprite while no instance is
 * recorded. Clicking the panel, or calling Close while an instance is recorded, removes the panel
 * and turns that sprite off again. Once the player's current multiple reaches 1000, both tip
 * objects are hidden and a click also shows a toast.
 */
using UnityEngine;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.Common.View;
using SOLMEREN.Common;
using SOLMEREN.UserInfo;
using SOLMEREN.Lib;
using SOLMEREN.Bag;

namespace SOLMEREN.GameBuyu
{
    /// <summary>
    /// 解锁炮台提示类
    /// </summary>
    public class UnlockCannonTipsPanel : MonoBehaviour
    {
        public GameObject tips1;
        public GameObject tips2;

        static GameObject instance;

        void Start()
        {
            // The limit is inclusive: a multiple of exactly 1000 already hides both tips.
            if (Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple >= 1000)
            {
                tips1.SetActive(false);
                tips2.SetActive(false);
            }

            UIEventListener.Get(gameObject).onClick = openJiesuo;
        }

        void openJiesuo(GameObject go)
        {
            if (Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple >= 1000)
			{
                SOLMEREN.Common.View.MessageToast.Show("请到大厅通过【锻造】解锁更高级炮倍", SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
			}


            // The panel is destroyed whether or not the toast was shown. The static instance is
            // cleared, so isShowing returns false afterwards.
            Destroy(gameObject);
            instance = null;
            GameObject sp = Cannon.GetRolePao().PaoUnlockSprite;
            sp.SetActive(false);
        }

        public static void Close()
        {
            if (instance != null)
            {
                Destroy(instance);
                instance = null;
                GameObject sp = Cannon.GetRolePao().PaoUnlockSprite;
                sp.SetActive(false);
            }
        }

        /// <summary>
        /// Uses Unity's overloaded comparison, so a destroyed panel counts as not showing.
        /// </summary>
        public static bool isShowing()
        {
            return instance != null;
        }


        public static void Show()
        {
            if (!(instance != null))
            {
                GameObject sp = Cannon.GetRolePao().PaoUnlockSprite;
                sp.SetActive(true);
            }
        }
    }
}
