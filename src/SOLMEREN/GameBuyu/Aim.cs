/*
 * Aim is a lock-on marker placed under the 2D UI root. Each frame it either follows a fish looked
 * up in FishManager or stays at a fixed point, and it destroys itself once its fish is gone. The
 * static Create overloads load and set up the marker prefab; the overloads that take an owner also
 * store the owner id and play lockEffect. AimManager keeps one marker per user in userAimDic, plus
 * a list of markers that highlight every fish a skill can target.
 */
using SOLMEREN.Activity;
using SOLMEREN.UserInfo;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class Aim : MonoBehaviour
    {
        /// <summary>
        /// Set only by the Create overloads that take an owner id.
        /// </summary>
        private int _ownerId;

        public int _targetId = -1;//锁定的鱼id
        private Vector3 _pos = new Vector3();//若没有锁定鱼，则锁定固定点

        void Update()
        {
            // A target id of -1 or lower means the marker shows the fixed point in _pos instead of
            // a fish.
            if (_targetId > -1)
            {
                FishBase fishData = Singleton<FishManager>.Instance.GetFish(_targetId);
                // When FishManager no longer has the fish, the marker removes itself. As a result,
                // AimManager can hold destroyed entries that Unity then compares equal to null.
                if (fishData == null)
                {
                    Destroy(gameObject);
                    return;
                }

                Vector3 pos = Singleton<FishManager>.Instance.GetFish(_targetId).GetFishPos();
                // Fish positions run over a 1920×1080 area and are shifted by half of it into
                // centred UI coordinates. For example, a fish at (1000, 600) puts the marker at
                // (40, 60, 0).
                transform.localPosition = new Vector3(pos.x - 960, pos.y - 540, 0);
            }
            else
            {
                transform.localPosition = _pos;
            }
        }

        /// <summary>
        /// 设置定点位置
        /// </summary>
        /// <param name="pos">点位置</param>
        public void SetPos(Vector3 pos)
        {
            // Clearing the target makes the next Update use the fixed point.
            _targetId = -1;
            _pos = pos;
        }

        /// <summary>
        /// 设置锁定对象
        /// </summary>
        /// <param name="fishId">鱼id</param>
        public void SetTargeFish(int fishId)
        {
            // _pos is left unchanged, but while a target is set, a vanished fish destroys the
            // marker rather than sending it back to _pos.
            _targetId = fishId;
        }

        /// <summary>
        /// 通过玩家和鱼创建aim
        /// </summary>
        /// <param name="fishId">鱼id</param>
        /// <param name="ownerId">玩家id</param>
        /// <returns>游戏物体</returns>
        public static GameObject Create(int fishId, int ownerId)
        {
            GameObject returnObj = Create(fishId);
            // The fish-id overload returns null when the fish is unknown, so no owner or effect is
            // applied in that case.
            if (returnObj == null) return null;
            returnObj.GetComponent<Aim>()._ownerId = ownerId;
            lockEffect(returnObj, ownerId);
            return returnObj;
        }

        public static GameObject Create(int fishId)
        {
            if (Singleton<FishManager>.Instance.GetFish(fishId) == null)
            {
                return null;
            }
            ///创建锁定表现
            GameObject go = ResManager.Load(ResPrefabEnum.Buyu_FX_Aim);
            GameObject goInstance = GameObject.Instantiate(go);
            goInstance.transform.parent = GameObject.Find("UI Root/Resolution/2DUI").transform;
            goInstance.transform.localEulerAngles = Vector3.zero;
            goInstance.transform.localScale = Vector3.one;
            // The marker is parked far off screen until its first Update moves it onto the fish.
            goInstance.transform.localPosition = Vector3.one * 10000;
            goInstance.GetComponent<Aim>()._targetId = fishId;
            
            //新增大奖 大奖特殊层级
            if (Singleton<FishManager>.Instance.GetFish(fishId).Data.type == (int)FishType.BaoFuLa || Singleton<FishManager>.Instance.GetFish(fishId).Data.type == (int)FishType.YuKongDANiao || Singleton<FishManager>.Instance.GetFish(fishId).Data.type == (int)FishType.ZuLianFeiChuan)
            {
                goInstance.GetComponent<UIPanel>().sortingOrder = 20;
            }
            else if(Game.GetOne().isPlayBaiGuiYeXing())
            {
                goInstance.GetComponent<UIPanel>().sortingOrder = 200;
            }
            else
            {
                goInstance.GetComponent<UIPanel>().sortingOrder = 5;
            }

            return goInstance;
        }

        /// <summary>
        /// 通过玩家和点位置创建aim
        /// </summary>
        /// <param name="pos">点位置</param>
        /// <param name="ownerId">玩家id</param>
        /// <returns>游戏物体</returns>
        public static GameObject Create(Vector3 pos, int ownerId)
        {
            // Unlike the fish-id overload, Create(pos) has no failure path, so its result is used
            // without a null check.
            GameObject returnObj = Create(pos);
            returnObj.GetComponent<Aim>()._ownerId = ownerId;
            lockEffect(returnObj, ownerId);
            return returnObj;
        }

        public static GameObject Create(Vector3 pos)
        {
            ///创建锁定表现
            GameObject go = ResManager.Load(ResPrefabEnum.Buyu_FX_Aim);
            GameObject goInstance = GameObject.Instantiate(go);
            goInstance.transform.parent = GameObject.Find("UI Root/Resolution/2DUI").transform;
            goInstance.transform.localEulerAngles = Vector3.zero;
            goInstance.transform.localScale = Vector3.one;
            goInstance.GetComponent<Aim>()._pos = pos;
            return goInstance;
        }

        /// <summary>
        /// The intro effect plays only when the owner is the local player. It tweens the marker's
        /// scale from ten times size down to normal, fades its alpha from 0 to 1, and loops a full
        /// rotation of the child named "Sprite".
        /// </summary>
        public static void lockEffect(GameObject go, int ownerId)
        {
            if (Singleton<UserInfoModel>.Instance.IsMyself(ownerId))
            {
                SOLMEREN.Lib.TweenUtil.TweenScale(go, Vector3.one * 10, Vector3.one, 0.5f, 0, UITweener.Style.Once, UITweener.Method.EaseOut);
                SOLMEREN.Lib.TweenUtil.TweenAlpha(go, 0, 1, 0.5f, 0, UITweener.Style.Once, UITweener.Method.Linear);
                SOLMEREN.Lib.TweenUtil.TweenRotation(go.transform.Find("Sprite").gameObject, 0, 360f, 2f, 0.5f, UITweener.Style.Loop, UITweener.Method.Linear);
            }
        }

    }

    public class AimManager
    {
        /// <summary>
        /// Holds one marker per user id; a stored marker may already have been destroyed by
        /// Aim.Update.
        /// </summary>
        public static Dictionary<int, GameObject> userAimDic = new Dictionary<int, GameObject>();
        /// <summary>
        /// Holds the markers made by ShowAim; all of them are destroyed together by HideNormalAim.
        /// </summary>
        public static List<GameObject> normalAimList = new List<GameObject>();

        /// <summary>
        /// Type 0 marks fish whose LockSign is above 0, and type 1 marks fish whose LockSign2 is
        /// above 0; any other type marks nothing. Each call adds new markers, so calling twice
        /// without HideNormalAim leaves two markers on every matching fish.
        /// </summary>
        public static void ShowAim(int type = 0)
        {
            foreach (int fishId in Singleton<FishManager>.Instance.fishMap.Keys)
            {
                //0，目前只有追击技能，1目前只有爆炸
                if ((type == 0 && Singleton<FishManager>.Instance.GetFish(fishId) != null && Singleton<FishManager>.Instance.GetFish(fishId).Data.config.LockSign > 0)
                    || (type == 1 && Singleton<FishManager>.Instance.GetFish(fishId).Data.config.LockSign2 > 0))
                {
                    // No owner is passed here, so these markers get no lockEffect.
                    GameObject lockObj = Aim.Create(fishId);
                    if (lockObj != null)
                    {
                        normalAimList.Add(lockObj);
                    }
                }
            }
        }

        public static void HideNormalAim()
        {
            for (int i = 0; i < normalAimList.Count; i++)
            {
                GameObject.Destroy(normalAimList[i]);
            }
            normalAimList.Clear();
        }

        public static void ShowUserAim(int userId, int fishId)
        {
            GameObject lockObj = null;
            // A live marker is retargeted and replays its effect. A stored marker that is
            // destroyed or null is replaced by a new one.
            if (userAimDic.ContainsKey(userId))
            {
                lockObj = userAimDic[userId];
                if (lockObj != null)
                {
                    lockObj.GetComponent<Aim>().SetTargeFish(fishId);
                    Aim.lockEffect(lockObj, userId);
                }
                else
                {
                    lockObj = Aim.Create(fishId, userId);
                }
            }
            else
            {
                lockObj = Aim.Create(fishId, userId);
            }
            // Create returns null for an unknown fish; in that case the dictionary keeps whatever
            // entry it already had.
            if (lockObj != null)
            {
                userAimDic[userId] = lockObj;
            }
        }

        public static void HideUserAim(int userId)
        {
            if (userAimDic.ContainsKey(userId))
            {
                GameObject.Destroy(userAimDic[userId]);
                userAimDic.Remove(userId);
            }
        }

        public static void Show(Vector3 pos, int userId)
        {
            // A stored marker that has already been destroyed is replaced with a new one.
            if (userAimDic.ContainsKey(userId) && userAimDic[userId] != null)
            {
                GameObject lockObj = userAimDic[userId];
                lockObj.GetComponent<Aim>().SetPos(pos);
            }
            else
            {
                // Create(pos) never returns null, so the entry is always stored.
                GameObject aim = Aim.Create(pos, userId);
                userAimDic[userId] = aim;
            }
        }
    }
}
