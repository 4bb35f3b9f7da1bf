/*
 * Spawns drop animations for rewards and shell pieces. ThingDropsMulti scatters up to 30 drops
 * around a clamped start point and calls ThingDrops for each. It then sends a user info request
 * for item ids up to 8 and a bag request for the item. ThingDrops picks each target from the game
 * mode, the item id and the static specialItemPos table. ShellDropsVector does the same for a
 * shell piece, with a fixed default target. Each drop object is built from a prefab under the
 * Resolution root, handed to a RewardMove helper and destroyed within the same call.
 */
using UnityEngine;
using SOLMEREN.Common;
using System.Collections.Generic;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using System;
using DG.Tweening;
using SOLMEREN.Common.Model;

namespace SOLMEREN.GameBuyu
{
    public class ItemDrops : MonoBehaviour {

        /// <summary>
        /// 物品掉落(多个)
        /// </summary>
        /// <param name="itemId">物品id</param>
        /// <param name="startPos">起始位置</param>
        /// <param name="endPos">终点位置</param>
        /// <param name="num">掉落个数</param>
        /// <param name="isSelf">是否要干涉到自身的收到奖励</param>
        public static void ThingDropsMulti(int itemId, Vector3 startPos, Vector3 endPos = new Vector3(), long num = 0
            , bool isSelf = false)
        {

            // The count is capped at 30: num 45 gives 30 drops, and num 0 gives none, though both
            // requests below are still sent. Each drop is still passed the full uncapped num, cast
            // to int.
            int rewardCount = (int)num > 30
                ? 30
                : (int)num;

            // The scatter radius is 200 plus 10 per drop, so 30 drops give 500. The checks below
            // pull startPos inward so the whole square stays within 0..1920 by 0..1080. For
            // example, x 1700 with radius 500 becomes 1420.
            int ranRange = rewardCount * 10 + 200;//飞出范围
            if (startPos.x + ranRange > 1920)
            {
                startPos.x = 1920 - ranRange;
            }
            if (startPos.x - ranRange < 0)
            {
                startPos.x = ranRange;
            }
            if (startPos.y + ranRange > 1080)
            {
                startPos.y = 1080 - ranRange;
            }
            if (startPos.y - ranRange < 0)
            {
                startPos.y = ranRange;
            }

            for (int i = 0; i < rewardCount; i++)
            {

                // Integer Random.Range excludes its upper bound, so each offset falls in
                // -ranRange..ranRange-1.
                var xer = UnityEngine.Random.Range(-ranRange, ranRange);
                var yer = UnityEngine.Random.Range(-ranRange, ranRange);

                Vector3 temp = startPos + new Vector3(xer, yer);
                Vector3 tmpV3 = PositionUtil.DecHalfScreen(temp);

                tmpV3 = new Vector3(tmpV3.x, tmpV3.y, 0);

                ItemDrops.ThingDrops(itemId, tmpV3, isSelf, endPos, null, (int)num);
            }

            if (itemId <= 8)
            {
                //同步金币到大厅金额
                Singleton<UserInfo.UserInfoNet>.Instance.Send();
            }

            // The bag request for this item id is sent on every call, for any id.
            Bag.BagNet.Instance.Send_PCK_GetUserBagSingleReq(itemId);
        }

        /// <summary>
        /// 掉落金币钻石等等（针对收到游戏结算）
        /// </summary>
        /// <param name="itemId"></param>
        public static void ThingDrops(int itemId, Vector3 startPos, bool isSelf = true, Vector3 endPos = new Vector3(),
            EventDelegate.Callback callback = null, int num = 0)
        {
            // The sound plays once per drop, so a ThingDropsMulti with 30 drops plays it 30 times.
            SoundCommon.PlayDiamond();

            GameObject prefab = ResManager.Load(ResPrefabEnum.Buyu_Drops_Thing);
            GameObject drop = GameObject.Instantiate(prefab);
            drop.transform.parent = GameObject.Find("UI Root/Resolution").transform;
            drop.transform.localPosition = new Vector3(startPos.x, startPos.y, 0);
            drop.transform.localScale = Vector3.one;
            drop.transform.localEulerAngles = Vector3.zero;
            drop.GetComponent<DropThing>().thing.spriteName = itemId.ToString();
            // The drop stays inactive and is destroyed at the end of this method, so it exists
            // only for the RewardMoveJump.Show call.
            drop.SetActive(false);

            // When isSelf is false, the caller's endPos is used unchanged; if none was passed,
            // that is the zero vector.
            if (isSelf)
            {
                // While isPlayingJingDianType is true, every table item flies to its table
                // position and every other item to (472,-470). Item 303 goes to (886,-146) instead
                // while isCanUseKuangBao2 is true.
                if (Game.GetOne().isPlayingJingDianType())
                {
                    if (specialItemPos.ContainsKey(itemId))
                    {
                        endPos = specialItemPos[itemId];
                        if (itemId == 303 && Singleton<SkillModel>.Instance.isCanUseKuangBao2())
                        {
                            endPos = new Vector3(886, -146);
                        }
                    }
                    else
                    {
                        endPos = new Vector3(472, -470);
                    }
                }
                else
                {
                    // Outside that mode only item 2 keeps its table position (687,-512). Every
                    // other id, listed or not, goes to (469,-370); item 301, for example, ends
                    // there too.
                    if (specialItemPos.ContainsKey(itemId))
                    {
                        switch (itemId)
                        {
                            case 2:
                                endPos = specialItemPos[itemId];
                                break;
                            default:
                                endPos = new Vector3(469, -370);
                                break;
                        }
                    }
                    else
                    {
                        switch (itemId)
                        {
                            default:
                                endPos = new Vector3(469, -370);
                                break;
                        }

                    }
                }

            }

            RewardMoveJump.Show(drop, endPos, null);

            GameObject.Destroy(drop);
        }

        /// <summary>
        /// 怪物掉落碎片
        /// </summary>
        /// <param name="startPos"></param>
        public static void ShellDropsVector(Vector3 startPos, float delay = 0f, Vector3 endPos = new Vector3())
        {
            GameObject prefab = ResManager.Load(ResPrefabEnum.Buyu_Drops_Shell);
            GameObject drop = GameObject.Instantiate(prefab);
            drop.transform.parent = GameObject.Find("UI Root/Resolution").transform;
            drop.transform.localPosition = startPos;
            drop.transform.localScale = Vector3.one;
            drop.transform.localEulerAngles = Vector3.zero;
            drop.transform.eulerAngles = Vector3.zero;
            drop.SetActive(false);

            // A zero endPos stands for no target. The sound and the default target (687,-512)
            // apply only in that case, so a target at the origin cannot be requested.
            if (endPos.x == 0 && endPos.y == 0 && endPos.z == 0)
            {
                SoundCommon.PlayDiamond();
                endPos = new Vector3(687, -512);
            }

            // The caller's delay is added to a base of 1 in the fourth argument.
            RewardMove.Show(drop, 
                endPos, 
                0.8f, 
                1f + delay, 
                null, SoundCommon.ItemDropSound.Normal,
                1.0f, 0.5f, false);
            GameObject.Destroy(drop);
        }

        /// <summary>
        /// Runs once, before the first use of ItemDrops, so specialItemPos is filled before any
        /// drop reads it. Ids 300 to 303 and 2 get fixed targets.
        /// </summary>
        static ItemDrops()
        {
            Dictionary<int, Vector3> tmpDict = new Dictionary<int, Vector3>();
            tmpDict.Add(300, new Vector3(884, -16));
            tmpDict.Add(301, new Vector3(188, -468));
            tmpDict.Add(302, new Vector3(46, -468));
            tmpDict.Add(303, new Vector3(-96, -468));

            tmpDict.Add(2, new Vector3(687, -512, 0));
            specialItemPos = tmpDict;
        }

        private static Dictionary<int, Vector3> specialItemPos;//自身收到奖励位置
    }
}
