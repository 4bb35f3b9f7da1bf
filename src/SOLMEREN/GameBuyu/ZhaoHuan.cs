/*
 * Plays the summon effect that brings a new fish into play. Start creates the fish through
 * FishManager with the given id, type and path, then hides it. It then tweens the effect for 1
 * second from the summoner's seat to the fish's path point 10. Then, 1.5 seconds after Start, aaa
 * removes the effect, calls addZhaoHuanXuanWo on the fish and shows it. NewbieGuideShow plays the
 * same prefab as a visual only, without creating a fish.
 */
using SOLMEREN.Common.Model;
using SOLMEREN.Lib;
using DG.Tweening;
using Msg;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class ZhaoHuan : MonoBehaviour
    {
        private Vector3 startPos;
        private Vector3 endPos;


        private FishBase fish;

        private int userId;
        private int fishId;
        private int fishType;
        private int pathId;

        // Use this for initialization
        private void Start()
        {
            NewFishInfo fishData = new NewFishInfo();
            fishData.PathId = pathId;
            fishData.FishId = fishId;
            fishData.FishType = fishType;

            Singleton<FishManager>.Instance.CreateOne(fishData, "UI Root/Resolution");
            // GetFish has to return the fish that was just created, because the next line uses it
            // directly.
            fish = Singleton<FishManager>.Instance.GetFish(fishData.FishId);
            fish.gameObject.SetActive(false);

            startPos = Vector3.zero;
            // If the user has no seat, the effect starts from zero.
            if (Director.GotUserPit((uint)userId) != null)
            {
                Cannon pao = Cannon.GetUserPao((uint)userId);
                startPos = new Vector3(pao.PitX, pao.PitY);
            }
            startPos = PositionUtil.DecHalfScreen(startPos);
            transform.localPosition = startPos;


            // Index 10 requires the path to have at least 11 points.
            Vector3 pos = fish.Data.pathPoint[10].pos;
            Vector3 newPos = PositionUtil.PositionTransform(pos);
            endPos = PositionUtil.DecHalfScreen(newPos);


            TweenUtil.TweenMove(this.gameObject, startPos, endPos, 1f, 0f, UITweener.Style.Once);

            // The 1.5-second delay leaves 0.5 seconds after the 1-second tween before the fish
            // appears.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(aaa), 1.5f);
        }

        private void destroy()
        {
            DelayedTask.Instance.AddDelayedTask(new DelayedTask.DelayedTaskDelegate(aaa), 0.5f);
        }

        private void aaa()
        {
            Destroy(this.gameObject);
            if (fish != null)
            {
                fish.addZhaoHuanXuanWo();
                fish.gameObject.SetActive(true);
            }
            // Only the summoner's own client clears isZhaoHuan.
            if (userId == Singleton<UserInfo.UserInfoModel>.Instance.Id)
            {
                Singleton<SkillModel>.Instance.isZhaoHuan = false;
            }
        }

        public static void Show(int uid, int fid, int fType, int pid)
        {
            GameObject gb = ResManager.Load(ResPrefabEnum.Fx_ZhaoHuan);
            GameObject obj = Instantiate(gb);
            obj.transform.SetParent(GameObject.Find("UI Root/Resolution/2DUI").transform);
            obj.transform.localPosition = PositionUtil.DecHalfScreen(Vector3.zero);
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;

            ZhaoHuan zhaoHuan = obj.GetComponent<ZhaoHuan>();
            zhaoHuan.userId = uid;
            zhaoHuan.fishId = fid;
            zhaoHuan.fishType = fType;
            zhaoHuan.pathId = pid;

            SoundCommon.PlayCallFishOut();
        }

        public static void NewbieGuideShow()
        {
            var gb = ResManager.Load(ResPrefabEnum.Fx_ZhaoHuan);
            var go = Instantiate(gb);
            go.transform.SetParent(GameObject.Find("UI Root/Resolution/2DUI").transform);
            go.transform.localPosition = PositionUtil.DecHalfScreen(Vector3.zero);
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            // The ZhaoHuan component is removed, and this method moves the effect itself from
            // -1000,-200 to the origin over 0.8 seconds. It then destroys the effect 0.1 seconds
            // after the move ends.
            Destroy(go.GetComponent<ZhaoHuan>());
            var time = 0.8f;
            TweenUtil.TweenMove(go, new Vector3(-1000, -200), new Vector3(0, 0), time, 0f, UITweener.Style.Once, UITweener.Method.EaseInOut);
            SoundCommon.PlayCallFishOut();
            GlobalTaskQueue.AddTask(() => { Destroy(go); }, time + 0.1f);
        }
    }
}
