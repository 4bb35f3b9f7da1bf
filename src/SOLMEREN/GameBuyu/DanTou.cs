/*
 * Plays a flying warhead effect for one catch, then reports that catch when the flight ends. Show
 * instantiates the prefab under the 2D UI root, fills the fish, user, gold and multiplier fields
 * and picks the sprite. Unity then runs Start, which builds a three-point arc from the thrower's
 * seat to the target fish and hands it to iTween. When iTween finishes it calls destroy, which
 * clears the local skill flag, reports the catch to FishManager and, for multipliers above 1,
 * opens the DanTouFanBei popup.
 */
using SOLMEREN.Common.Model;
using static SOLMEREN.GameBuyu.Model.User;
using SOLMEREN.Lib;
using DG.Tweening;
using Msg;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class DanTou : MonoBehaviour
    {
        public UISprite spriteDanTou;
        private Vector3 startPos;
        private Vector3 endPos;

        private int fishId, userId;
        private long addGold;
        private long addMuti;


        private float lastX, lastY;

        // Use this for initialization
        private void Start()
        {
            startPos = Vector3.zero;
            // The local player's arc always starts from the fixed point 1430,144. Other players
            // start from their cannon's PitX, PitY when Director.GotUserPit returns a seat, and
            // from zero otherwise.
            if (userId == Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id)
            {
                startPos = new Vector3(1430, 144);
            }
            else if (Director.GotUserPit((uint)userId) != null)
            {
                Cannon pao = Cannon.GetUserPao((uint)userId);
                startPos = new Vector3(pao.PitX, pao.PitY);
            }

            startPos = PositionUtil.DecHalfScreen(startPos);
            transform.localPosition = startPos;

            endPos = Vector3.zero;
            FishBase fish = Singleton<FishManager>.Instance.GetFish(fishId);
            // When GetFish returns null, the warhead flies to zero instead of throwing.
            if (fish != null)
            {
                endPos = PositionUtil.DecHalfScreen(fish.transform.localPosition);
            }
            else
            {
                endPos = Vector3.zero;
            }

            var path = new System.Collections.Generic.List<Vector3>();
            path.Add(new Vector3(startPos.x, startPos.y, 0));
            // The middle point sits halfway along x and 100 units above the target. For example,
            // start 100,200 and end 300,50 give a middle point of 200,150.
            path.Add(new Vector3((startPos.x + endPos.x) / 2, endPos.y + 100, 0));
            path.Add(new Vector3(endPos.x, endPos.y, 0));
            System.Collections.Hashtable parms = new System.Collections.Hashtable();
            parms.Add("path", path.ToArray());
            parms.Add("isLocal", true);
            parms.Add("easetype", iTween.EaseType.linear);
            parms.Add("time", 1f);
            parms.Add("movetopath", false);
            parms.Add("orienttopath", true);
            parms.Add("looktime", 0.05f);
            parms.Add("lookahead", 0.05f);
            // iTween calls the completion method by its name string, so renaming destroy would
            // stop the catch report without any compile error.
            parms.Add("oncomplete", "destroy");
            parms.Add("oncompletetarget", this.gameObject);
            iTween.MoveTo(this.gameObject, parms);

        }

        public void destroy()
        {
            if (userId == Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id)
            {
                Singleton<SkillModel>.Instance.isDanTou = false;
            }
            // Unity destroys the object at the end of the frame, so the report below still runs.
            Destroy(this.gameObject);
            // A fishId of 0 means there is nothing to report, so only the visual plays.
            if (this.fishId == 0)
            {
                return;
            }
            ReportCatchFish data = new ReportCatchFish();

            data.FishId = this.fishId;
            data.UserId = this.userId;
            // The reported balance is the thrower's current money plus this payout.
            data.Gold = Cannon.GetUserPao((uint)this.userId).owner.Money1 + this.addGold;
            data.AddGold = this.addGold;//+这个才是真实客户端加金币
            data.Score1 = 0;
            Singleton<FishManager>.Instance.clientDead(data);

            if (addMuti > 1)
            {

                DanTouFanBei.Show(userId, addMuti, addGold);
            }

            startPos = endPos;
            endPos = Cannon.GetUserPao((uint)this.userId).GetCoinPositon();

        }

        public static void Show(int userId, int fishId, int danTouType, long addGold, long addMuti)
        {
            GameObject gb = ResManager.Load(ResPrefabEnum.Buyu_FX_DanTou);
            GameObject obj = Instantiate(gb);
            obj.transform.SetParent(GameObject.Find("UI Root/Resolution/2DUI").transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
            // The fields are set right after Instantiate. This works because Unity runs Start
            // later, before the object's first frame, not inside Instantiate.
            obj.GetComponent<DanTou>().fishId = fishId;
            obj.GetComponent<DanTou>().userId = userId;
            obj.GetComponent<DanTou>().addGold = addGold;
            obj.GetComponent<DanTou>().addMuti = addMuti;


            UISprite spriteDanTou = obj.GetComponent<DanTou>().spriteDanTou;
            // The sprite name is the type number as text, so type 3 shows sprite "3".
            spriteDanTou.spriteName = danTouType + "";

            SoundCommon.PlayBombDown();
        }
    }
}
