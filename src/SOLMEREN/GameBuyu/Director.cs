/*
 * Static helpers that tie the seat objects in Scene.userInfo to the users in
 * Model.UserData.UserMap, where each user's Pit indexes a seat object. RefreshUserPitModel hides
 * every seat, then reactivates and configures the cannon of each placed user. CollectAll resets
 * game-wide managers and releases the loaded asset bundle, and ExitRoundGame combines these to
 * clear every user and refresh the seats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.GameBuyu
{
    class Director
    {
        public static void Start(bool istrue=false)
        {
            // istrue is passed through to RefreshUserPitModel, where true skips
            // SetNewPaTaUserStatus on each cannon.
            RefreshUserPitModel(istrue);
        }

        public static GameObject GotUserPit(uint userid)
        {
            Scene scene = Scene.GetOne();
            if (scene == null)
            {
                return null;
            }

            // Scans the whole user map for a user whose Id matches instead of looking up the key.
            // A Pit outside the seat list is skipped, and null comes back when there is no scene
            // or no user matches.
            foreach (KeyValuePair<uint, Model.User> iter in Model.UserData.UserMap)
            {
                if (iter.Value.Id != userid)
                {
                    continue;
                }
                if (iter.Value.Pit >= scene.userInfo.Count)
                {
                    continue;
                }
                return scene.userInfo[iter.Value.Pit];
            }

            return null;
        }

        public static bool IsBigLockCannon(uint userId)
        {
            // Indexes the map directly by userId, so the id has to be a key in UserMap.
            return Model.UserData.UserMap[userId].isBigLocked;
        }
        public static bool IsBigLockCannon2(uint userId)
        {
            return Model.UserData.UserMap[userId].isBigLocked2;
        }

        public static void RefreshUserPitModel(bool istrue=false)
        {
            Scene scene = Scene.GetOne();
            if (scene == null)
            {
                return;
            }
            // The refresh is queued on DelayedTask together with a condition that is true only
            // when the scene has at least one seat object. The body indexes scene.userInfo by each
            // user's Pit.
            DelayedTask.Instance.AddDelayedTask(() =>
            {
                //关闭所有炮台
                foreach (var userInfo in scene.userInfo)
                {
                    userInfo.SetActive(false);
                }

                foreach (KeyValuePair<uint, Model.User> user in Model.UserData.UserMap)
                {
                    // Users with Id 0 or Pos -1 count as not seated and keep their seat hidden.
                    if (user.Value.Id == 0 || user.Value.Pos == -1)
                    {
                        continue;
                    }

                    scene.userInfo[user.Value.Pit].SetActive(true);
                    Cannon cannon = scene.userInfo[user.Value.Pit].GetComponent<Cannon>();
                    if (cannon != null)
                    {
                        cannon.SetOwner(user.Value);

                        // With istrue false, the default, SetNewPaTaUserStatus is also applied.
                        if (!istrue)
                        {
                            cannon.SetNewPaTaUserStatus(user.Value);
                        }

                        //朋友赛
                        if (Game.GetOne().isPlayingFriendlyMatch(GameType.NULL))
                        {
                            Global.FindChild<UILabel>(cannon.labelCurrGold.transform.parent.transform, "Nick").text = user.Value.NickName;
                        }

                        cannon.UpdateBulletTypeScore(user.Value.CurrCannonMul);
                        cannon.SetSkin(user.Value.CannonSkin).ChangePaoSprite();
                        cannon.CreateWing(user.Value.wingId,user.Value.Pit);
                        cannon.SetUserTitle();
                        cannon.SetUserAvatar();
                        if (cannon.widgetVip)
                        {
                            cannon.widgetVip.setVipLv(user.Value.Vip);
                        }

                        if (cannon.labelNick)
                        {
                            GalveDor.TextAddFunc.SetText(cannon.labelNick, user.Value.NickName);
                        }
                        // In isPlayingDaJiangType, isPlayingFriendlyMatch and
                        // isPlayingDaoDanDuoBao games, other players' cannons show their bullet
                        // count and UserScore, and continue skips the default update. The local
                        // player, and every player in other modes, fall through to GetShowMoney2
                        // and GetShowGold.
                        if (user.Value.Id != Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id)
                        {
                            //大奖赛类游戏里炮筒里金额刷新为玩家当前炮弹数
                            if (Game.GetOne().isPlayingDaJiangType() || Game.GetOne().isPlayingFriendlyMatch(GameType.NULL) || Game.GetOne().isPlayingDaoDanDuoBao())
                            {
                                cannon.UpdateDiamond(user.Value.BulletCounts);
                                cannon.UpdateScore(user.Value.UserScore);
                                continue;
                            }
                        }

                        cannon.UpdateDiamond(user.Value.GetShowMoney2());
                        cannon.UpdateScore(user.Value.GetShowGold());
                    }
                }
            }
            , () => {
                return scene.userInfo.Count > 0;
            });
        }

        public static void CollectAll()
        {
            ScorePanel.ClearAll();
            Cannon.InitAll();
            Bullet.ClearAll();
            Cannon.ClearUserPao();
            Singleton<FishManager>.Instance.ClearAll();
            MousePos.SetAutoFire(false);
            MousePos.SetLockAutoFire(false);
            CoinAnimation.Clear();
            CoinManager.Clear();
            BossDead.ClearAll();
            BossLaiXi.Clear();
            Singleton<FishManager>.Instance.JiJiaShouFishPrefab = null;
            Singleton<FishManager>.Instance.JuLongChaoXueFishPrefab = null;
            if (ABManager.ResLoader != null)
            {
                if (ABManager.ResLoader.assetBundle != null)
                {
                    // Unload(false) frees the bundle's own data but leaves assets already loaded
                    // from it in memory. The loader is then disposed and the field set to null, so
                    // the null check above finds no loader next time.
                    ABManager.ResLoader.assetBundle.Unload(false);
                }
                ABManager.ResLoader.Dispose();
                ABManager.ResLoader = null;
            }

            Singleton<FishManager>.Instance.ClearCollisionFishDir();
        }

        public static void ExitRoundGame()
        {
            SingletonMonoBehaviour<StoryModeController>.Instance.ClearAll();
            CollectAll();
            List<uint> userList = new List<uint>();
            // Keys are copied to a list first so Model.UserData.Remove is not called while UserMap
            // is being enumerated.
            foreach (KeyValuePair<uint, Model.User> it in Model.UserData.UserMap)
            {
                userList.Add(it.Key);
            }
            foreach (uint it in userList)
            {
                Model.UserData.Remove(it);
            }
            // With every user removed, the refresh only hides all seats.
            RefreshUserPitModel();
        }

        public static int ComeInSceneID = 0;

    }
}
