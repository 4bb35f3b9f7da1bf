/*
 * Flies a lucky star along an arc toward the ChenChuan scene button, then resets a ChenChuanModel
 * flag and refreshes that button. The flight begins at the static startPos. Because that field is
 * shared by every instance, it must hold the start point before an instance's Start runs.
 */
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class LuckyStar : MonoBehaviour
    {
        [HideInInspector]
        public static Vector3 startPos;
        [HideInInspector]
        private Vector3 endPos;

        private int fishId, userId;
        private long addGold;
        private long addMuti;


        private float lastX, lastY;

        // Use this for initialization
        private void Start()
        {
            startPos = PositionUtil.DecHalfScreen(startPos);
            transform.localPosition = startPos;

            endPos = Vector3.zero;
            // Without pnl2, the star heads to zero instead of ChenChuanButton.pos.
            if (Singleton<ChenChuanController>.Instance.pnl2 != null)
            {
                endPos = ChenChuanButton.pos;
            }
            var path = new System.Collections.Generic.List<Vector3>();
            path.Add(new Vector3(startPos.x, startPos.y, 0));
            // This is the same arc as DanTou: halfway along x and 100 units above the end point.
            path.Add(new Vector3((startPos.x + endPos.x) / 2, endPos.y + 100, 0));
            path.Add(new Vector3(endPos.x, endPos.y, 0));
            System.Collections.Hashtable parms = new System.Collections.Hashtable();
            parms.Add("path", path.ToArray());
            parms.Add("isLocal", true);
            parms.Add("easetype", iTween.EaseType.linear);
            parms.Add("time", 1f); 
            parms.Add("movetopath", false);
            // iTween calls destroy by its name string when the move ends, so that method must keep
            // its name.
            parms.Add("oncomplete", "destroy");
            parms.Add("oncompletetarget", this.gameObject);
            iTween.MoveTo(this.gameObject, parms);
        }

        public void destroy()
        {
            Singleton<ChenChuanModel>.Instance.isAddPlayCount = false;
            Destroy(this.gameObject);

            Singleton<ChenChuanController>.Instance.refreshSceneButton();
        }

        public static void Show(Vector3 startPos)
        {
            GameObject gb = ResManager.Load(ResPrefabEnum.Buyu_FX_LuckyStar);
            GameObject obj = Instantiate(gb);
            obj.transform.SetParent(GameObject.Find("UI Root/Resolution/2DUI").transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
            UIManager.RChangeSortOrder(obj.transform, 200);

        }
    }
}
