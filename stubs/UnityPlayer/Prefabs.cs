// Stands in for the Unity player's prefab art where the code picks a prefab's parts by name (all
// other art is blank: placeholders make what is asked for).
using System;
using System.Collections.Generic;
using SOLMEREN;
using SOLMEREN.Common.View;
using UnityEngine;

public static class Prefabs
{
    public static void Register()
    {
        // LoadingPanel.SetSkin shows the skin of its list that has the wanted name; each sits under "Camera".
        LoadingPanel loading = Resources.Load<LoadingPanel>(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.LoadingPanel));
        foreach (string skin in new[] { "PuTongLoading", "BaoShiMiChengLoading", "LongGongLoading", "PaTaLoadingPanel", "BaiGuiYeXingLoadingPanel" })
        {
            loading.loadings.Add(loading.transform.Find("Camera/" + skin).gameObject);
        }
        // ChangeAvatar.setInfo lists the avatar cells of its Normal (ids 1-12) and VIP (13-) pages: each names its avatar id by its "Avatar" sprite.
        SOLMEREN.UserInfo.ChangeAvatar avatars = Resources.Load<SOLMEREN.UserInfo.ChangeAvatar>(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.ChangeAvatar));
        for (int id = 1; id <= 16; id++)
        {
            (id > 12 ? avatars.VIP : avatars.Normal).transform.Find("Avatar" + id + "/Avatar").GetComponent<UISprite>().spriteName = id.ToString();
        }
        // The lobby carries the relief-gold button; it registers itself with JiuJiJinController when it starts.
        Resources.Load<SOLMEREN.Lobby.LobbyPanel>(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.LobbyPanel)).transform.Find("JiuJiJinPanel").gameObject.AddComponent<SOLMEREN.JiuJiJin.JiuJiJinPanel>();
        // The shop lays its goods out three a row (ShoppingMallPanel.ItemAnim places each tile by that count).
        Resources.Load<SOLMEREN.ShoppingMall.ShoppingMallPanel>(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.ShoppingMallPanel)).scrollViewContent.GetComponent<UIGrid>().maxPerLine = 3;
        // The bag's give form holds its nick input (ItemConform.OnSong reads it by name).
        Resources.Load<SOLMEREN.UserInfo.ItemConform>(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.ItemConform)).SongConform.transform.Find("InputId").GetComponent<UIInput>();
        Lobby();
        Room();
        MiniGames();
        Daily();
        Fishing();
        Social();
    }

    /// <summary>The lobby's and the shop's parts that their code reads.</summary>
    static void Lobby()
    {
        // The lobby carries the mode list, whose buttons are its own SmallGame and Mall and its Jingdian and JingJiChang
        // (a serialized field finds the lobby's child of its name).
        Resources.Load<SOLMEREN.Lobby.LobbyPanel>(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.LobbyPanel)).gameObject.AddComponent<SOLMEREN.Lobby.ModeList>();
        // The mode list's icons enter scenes 1, 2 and 3; the panel's carousel turns between them.
        Engine.RegisterPrefab("JingDianPanel", g =>
        {
            var p = g.GetComponent<SOLMEREN.Lobby.JingDianPanel>();
            var carousel = g.AddComponent<SOLMEREN.Lobby.GameIconAnimCtrl>();
            carousel.gameList.AddRange(new[] { p.Btn_XinShou, p.Btn_30, p.Btn_300 });
            for (int i = 0; i < carousel.gameList.Count; i++)
            {
                carousel.gameList[i].AddComponent<SOLMEREN.Lobby.GameIconAnim>().SceneId = i + 1;
            }
        });
        // The shop's tabs, each marked with its page (the gift packs' last, as IsShowLiBaoBtn reads them).
        var shop = Resources.Load<SOLMEREN.ShoppingMall.ShoppingMallPanel>(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.ShoppingMallPanel));
        var pages = new[] { SOLMEREN.ShoppingMall.MallType.Gold, SOLMEREN.ShoppingMall.MallType.ZuanShi, SOLMEREN.ShoppingMall.MallType.SkillCard, SOLMEREN.ShoppingMall.MallType.LiBao };
        shop.lstLeftBtns = Array.ConvertAll(pages, page =>
        {
            GameObject tab = shop.transform.Find("LeftBtns/" + page).gameObject;
            tab.AddComponent<SOLMEREN.ShoppingMall.MallTypeTag>().mallType = page;
            return tab;
        });
    }

    /// <summary>The fishing room's panels that their code reads by name or index.</summary>
    static void Room()
    {
        // The prize draw has a menu for each of the six tiers and no other.
        Engine.RegisterPrefab("ChouJiangPanel", g => Engine.Hold(g.GetComponent<ChouJiangPanel>().transMenu, "menu1", "menu2", "menu3", "menu4", "menu5", "menu6"));
        // The public bounty: a rank mark (with its "Label") and a winner mark over each of the four seats, and a slot for each
        // fish it asks for (sprite and count).
        Engine.RegisterPrefab("Wanted_TaskPanel", g =>
        {
            var p = g.GetComponent<SOLMEREN.Wanted.Wanted_TaskPanel>();
            p.catchingSite = Parts(new List<GameObject>(), p.catching.transform, "Site", 4).ToArray();
            Labels(p.catchingSite, "Label");
            p.tipsSuccessSite = Parts(new List<GameObject>(), p.TipsSuccess.transform, "Site", 4).ToArray();
            p.catchingFishImg = Slots<UISprite>(p.catching.transform, "Fish", 3);
            p.catchingFishNum = Labels(p.catchingFishImg, "Num");
        });
    }

    /// <summary>The activity centre's wheels and the YY panel: counted parts their code indexes.</summary>
    static void Social()
    {
        // The lobby's DouEBa icon is one of its activity icons: shown while the DouEBa activity is open (FunctionMenu.ProcessACTIconsShow).
        SOLMEREN.Lobby.FunctionMenu menu = Resources.Load<SOLMEREN.Lobby.LobbyPanel>(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.LobbyPanel)).functionMenu;
        menu.DouEBa.transform.SetParent(menu.ACTIconsBtnGrid.transform);
        menu.DouEBa.AddComponent<SOLMEREN.Lobby.ACTIconData>().ActType = SOLMEREN.Activity.ActivitiesType.DouEBa;
        // The lucky wheel has ten slots of 36 degrees, each with its prize's name, icon and count.
        Engine.RegisterPrefab("LotteryPanel", g =>
        {
            var p = g.GetComponent<SOLMEREN.Activity.LotteryPanel>();
            foreach (GameObject slot in Parts(new List<GameObject>(), p.zhuanPan.transform, "Slot", 10))
            {
                p.jiangpinLableList.Add(slot.transform.Find("Name").gameObject);
                p.jiangpinSpriteList.Add(slot.transform.Find("Icon").gameObject);
                p.jiangpinNumList.Add(slot.transform.Find("Num").gameObject);
            }
        });
        // The character wheel has ten prize cells (each with a "Guang" light) and one button per exchange item of the data.
        Engine.RegisterPrefab("JiZiPanel", g =>
        {
            var p = g.GetComponent<SOLMEREN.Activity.JiZiPanel>();
            p.bonusItems = Slots<SOLMEREN.Activity.BonusItem>(g.transform, "Bonus", 10);
            Array.ForEach(p.bonusItems, b => b.transform.Find("Guang").GetComponent<TweenAlpha>());
            p.btnsDanTou = Parts(new List<GameObject>(), p.btnsParent.transform, "DanTou", 1).ToArray();
        });
        // The grand draw's wheel has a cell for each of the data's eight prizes, ranked 1 to 8 round the wheel.
        Engine.RegisterPrefab("ChouDaJiangPanel", g =>
        {
            var p = g.GetComponent<SOLMEREN.Activity.ChouDaJiangPanel>();
            p.bonusItems = Slots<SOLMEREN.Activity.DaJiangItem>(g.transform, "Bonus", 8);
            for (int i = 0; i < 8; i++)
            {
                p.bonusItems[i].rankId = i + 1;
                p.bonusItems[i].transform.Find("Guang").GetComponent<TweenAlpha>();
            }
        });
        // The guild's task page marks the data's weekly contribution rewards on its progress bar (three tiers, each with its tip).
        Engine.RegisterPrefab("GuildPanel", g =>
        {
            var t = g.GetComponent<SOLMEREN.Guild.GuildPanel>().ContentTask.GetComponent<SOLMEREN.Guild.GuildTask>();
            Parts(t.weekListReward, t.transform, "WeekReward", 3).ForEach(r => r.AddComponent<SOLMEREN.Guild.GuildTips>());
        });
        // YY: four tabs, the newbie gift's claim and claimed buttons and its three items; each reward row shows three items.
        Engine.RegisterPrefab("YYPanel", g =>
        {
            var p = g.GetComponent<SOLMEREN.YY.YYPanel>();
            p.leftBtns = Parts(new List<GameObject>(), p.LeftScroll.transform, "LeftBtn", 4).ToArray();
            p.newBtn = Parts(new List<GameObject>(), p.contentType1.transform, "NewBtn", 2).ToArray();
            p.newIcons = Parts(new List<GameObject>(), p.contentType1.transform, "NewIcon", 3).ToArray();
            p.newIconNames = Array.ConvertAll(p.newIcons, i => i.transform.Find("Name").gameObject);
            var item = p.rewardItem.GetComponent<SOLMEREN.YY.YYItem>();
            item.rewardIcons = Parts(new List<GameObject>(), item.transform, "Reward", 3).ToArray();
            item.rewardNames = Array.ConvertAll(item.rewardIcons, r => r.transform.Find("Num").gameObject);
        });
    }

    /// <summary>The fishing rooms' panels: counted parts their code indexes.</summary>
    static void Fishing()
    {
        // The room chat has a speech bubble over each of the four seats.
        Engine.RegisterPrefab("RoomChatPanel", g => Parts(g.GetComponent<SOLMEREN.Friend.ChatRoomPanel>().mRoomChatBg, g.transform, "RoomChatBg", 4));
        // The leave box shows the icon of the draw tier in reach (tiers 1 to 6).
        Engine.RegisterPrefab("LeaveBuyuScenePanel", g => g.GetComponent<SOLMEREN.GameBuyu.LeaveBuyuScenePanel>().ChouJiangTypeList = Parts(new List<GameObject>(), g.transform, "ChouJiangType", 6).ToArray());
        // The draw lays out five face-down cards; the shipwreck has twelve boxes and two hearts.
        Engine.RegisterPrefab("ChouJiangAnimPanel", g => Parts(new List<GameObject>(), g.GetComponent<ChouJiangAnimPanel>().transPai, "pai", 5));
        Engine.RegisterPrefab("ChenChuanPanel", g =>
        {
            ChenChuanPanel p = g.GetComponent<ChenChuanPanel>();
            Parts(Parts(new List<GameObject>(), p.boxParent, "box", 12), p.heartParent, "heart", 2);
        });
    }

    /// <summary>The hall's mini games: counted parts their code indexes, and the sound lists it finds by component.</summary>
    static void MiniGames()
    {
        // Gem city: 15 bricks a stage (its three stages knock them out one bomb at a time).
        Engine.RegisterPrefab("GemCityMainPanel", g =>
        {
            var gem = g.GetComponent<SOLMEREN.BaoShiMiCheng.GemCityMainPanel>();
            Parts(gem.BrickOne, gem.levelOne.transform, "Brick", 15);
            Parts(gem.BrickTwo, gem.levelTwo.transform, "Brick", 15);
            Parts(gem.BrickThree, gem.levelThree.transform, "Brick", 15);
        });
        // DaNaoLongGong: its sounds are the AudioSources under "Body/SoundList", which carries DaNaoLongGong_SoundList; the
        // heroes and the boss play their clips (a round goes on when the boss's "suffer" clip has played).
        Engine.RegisterPrefab("LongGongMainPanel", g =>
        {
            g.transform.Find("Body/SoundList").gameObject.AddComponent<SOLMEREN.DaNaoLongGong.DaNaoLongGong_SoundList>();
            Engine.SoundList(g.transform.Find("Body/SoundList").gameObject);
            var dn = g.GetComponent<SOLMEREN.DaNaoLongGong.DaNaoLongGongMainPanel>();
            // The exit box (hidden until the exit button or Esc shows it) carries its submit and cancel buttons' script.
            dn.mExitTipPanel.SetActive(false);
            dn.mExitTipPanel.AddComponent<SOLMEREN.DaNaoLongGong.ExitTipPanel>();
            foreach (Animation a in new[] { dn.NeZhaAnimation, dn.DaShengAnimation, dn.LiJingAnimation, dn.BossAnimation })
            {
                foreach (string clip in new[] { "normal", "attacked1", "attacked2", "suffer", "dying" })
                {
                    a.clip = new AnimationClip { name = clip, length = 1f };
                }
            }
        });
        // The story and boss stages' seat: its cannon at the pit where StoryModeInGame places it, with the boss trial's
        // gold and diamond labels (Cannon.Start takes them from the "BossModel" look that SetUiPanel shows).
        Engine.RegisterPrefab("pao_JuQing", g =>
        {
            SOLMEREN.GameBuyu.Cannon seat = g.AddComponent<SOLMEREN.GameBuyu.Cannon>();
            (seat.PitX, seat.PitY) = (960, 118);
            g.transform.Find("JuQing");
            g.transform.Find("BossModel/BossModel_GoldLabel").GetComponent<UILabel>();
            g.transform.Find("BossModel/BossModel_DiamondLabel").GetComponent<UILabel>();
        });
        // The tower hub: its sound list (NewPaTa_SoundList), the story panel's star-reward boxes (Cfg_PataJuQing's three
        // tiers), a won stage's three stars, the chest panel's four slots (Cfg_TreasurePos) and its stock of chests
        // (item 58), and the dungeon's four players' status bars (each named as GetPlayerStatus finds it under a seat).
        Engine.RegisterPrefab("NewPaTaPanel", g =>
        {
            g.transform.Find("NewPaTa_SoundList").gameObject.AddComponent<SOLMEREN.NewPaTa.NewPaTa_SoundList>();
            Engine.SoundList(g.transform.Find("NewPaTa_SoundList").gameObject);
            StoryModePanel story = g.transform.Find("StoryModePanel").GetComponent<StoryModePanel>();
            Parts(story.AwardList, story.transform, "Award", 3);
            SettleAccountsPanel settle = g.transform.Find("StoryModeInGame").GetComponent<StoryModeInGame>().SettleAccountsPanel.GetComponent<SettleAccountsPanel>();
            ChallengeWin win = settle.ChallengeWin.GetComponent<ChallengeWin>();
            win.stars = Parts(new List<GameObject>(), win.transform, "Star", 3);
            // The result panels sit on the settle panel (ChallengeWin and ChallengeFail take it as their parent), hidden
            // until SettleAccountsPanel.Show shows one at the stage's end; the stage's status bar is named as
            // GetPlayerStatus finds it under the seat's cannon (pao_JuQing) that it moves to.
            foreach (GameObject result in new[] { settle.ChallengeWin, settle.ChallengeFail, settle.CompleteMessage, settle.DefeateMessage, settle.BossModelWin, settle.StoryMode_HaiShen })
            {
                result.transform.SetParent(settle.transform, false);
                result.SetActive(false);
            }
            settle.GetComponentInParent<StoryModeInGame>().User.name = "User_PaTaPrefab";
            // The boss's shield bar that BossHD_Hp.Show copies onto a shielded boss.
            g.transform.Find("BossHD_Hp").gameObject.SetActive(false);
            SOLMEREN.NewPaTa.TreasurePanel chests = g.transform.Find("DreamlandCase").GetComponent<SOLMEREN.NewPaTa.TreasurePanel>();
            Parts(chests.siteList, chests.transform, "Site", 4);
            Parts(chests.treasureList, chests.transform, "Chest", 1);
            SOLMEREN.NewPaTa.DuoRenPanel dungeon = g.transform.Find("DuoRenPanel").GetComponent<SOLMEREN.NewPaTa.DuoRenPanel>();
            foreach (GameObject status in Parts(dungeon.User_PaTaPrefabList, dungeon.transform, "User_PaTaPrefab", 4))
            {
                status.name = "User_PaTaPrefab";
                status.AddComponent<SOLMEREN.NewPaTa.PlayerStatus>();
            }
            // The dungeon's result (its reward) is hidden until a run ends, the revive button until a wave's revive
            // countdown, and the scene animations until a run opens or closes.
            foreach (GameObject due in new[] { dungeon.mDuoRenMode_Challenge.gameObject, dungeon.StatusReset, dungeon.CloseSceneAnimation, dungeon.OpenSceneAnimation })
            {
                due.SetActive(false);
            }
        });
        // The dungeon's shared panel: the four seats' cannons under "PaoPanel", and in its main layout (hidden while a wave
        // plays) the skill panel with the wave's key button.
        Engine.RegisterPrefab("TongYongPanel", g =>
        {
            Parts(new List<GameObject>(), g.transform.Find("PaoPanel"), "Pao", 4).ForEach(p => p.AddComponent<SOLMEREN.GameBuyu.Cannon>());
            g.transform.Find("MainUI/SkillPanel").gameObject.AddComponent<SOLMEREN.GameBuyu.SkillPanel>();
            g.transform.Find("MainUI/SkillPanel/FuBenButton").gameObject.AddComponent<FuBenButton>();
        });
        // Fish: each shows through the renderer of its "rendererObj" (BaiGuiYeXing aims at that renderer, FishBase.GetFishPos).
        foreach (string path in ResPrefabData.DicPrefabPath.Values)
        {
            if (path.StartsWith("Prefab/Fish/"))
            {
                Engine.RegisterPrefab(path.Substring(path.LastIndexOf('/') + 1), g =>
                {
                    // The world boss carries its own fish class.
                    if (path.EndsWith("/Fish_RenYuWangHou"))
                    {
                        g.AddComponent<SOLMEREN.WorldBoss.RenYuHuangHou>();
                    }
                    var fish = g.GetComponent<SOLMEREN.GameBuyu.FishBase>();
                    fish.needChangeRenderer = new Renderer[] { fish.rendererObj.GetComponent<SkinnedMeshRenderer>() };
                });
            }
        }
        // Missile treasure: the four missile buttons and counts (Cfg_DaoDanDuoBao_Scene) and the three score tiers' rewards.
        var missile = Resources.Load<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoPanel>(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.DaoDanDuoBaoPanel));
        missile.duoBaoBtns = Parts(new List<GameObject>(), missile.transform, "DuoBaoBtn", 4).ToArray();
        missile.labMyDaoDan = System.Array.ConvertAll(missile.duoBaoBtns, b => b.transform.Find("Num").GetComponent<UILabel>());
        missile.rewardsIcon = Parts(new List<GameObject>(), missile.reward.transform, "Reward", 3).ConvertAll(r => r.GetComponent<UISprite>()).ToArray();
        missile.rewardsNum = System.Array.ConvertAll(missile.rewardsIcon, r => r.transform.Find("Num").GetComponent<UILabel>());
    }

    /// <summary>The lobby's daily rewards, cards and gift packs: counted parts and children their code reads by index.</summary>
    static void Daily()
    {
        // Investment plan: the gold page's day buttons sit in its "Grid" (the diamond page, a copy of it, finds them there); page
        // backgrounds and buy buttons hold their labels as first children, as do the multiple plan's "Coin" and "Gem".
        Engine.RegisterPrefab("TouZiPlanPanel", g =>
        {
            var p = g.GetComponent<SOLMEREN.TouZiPlan.TouZiPlanPanel>();
            p.goldBtnPrefab = p.panel1.transform.Find("Grid/GoldBtn").gameObject;
            foreach (string part in new[] { "Bg/Num1", "Bg/Num2", "Bottom/BtnBuy/Label" })
            {
                p.panel1.transform.Find(part).GetComponent<UILabel>();
            }
            foreach (string part in new[] { "Coin/Num", "Gem/Num" })
            {
                p.cannonMultBtnPrefab.transform.Find(part).GetComponent<UILabel>();
            }
        });
        // Reward slots, one per item of the pack's reward or detail list in the data (icon "GoodsN", its "Num"/"Name" labels).
        Engine.RegisterPrefab("MonthCardPanel", g =>
        {
            var p = g.GetComponent<SOLMEREN.MonthCard.MonthCardPanel>();
            p.goodsIcons = Slots<UISprite>(g.transform, "Goods", 2);
            p.goodsTexts = Labels(p.goodsIcons, "Num");
        });
        Engine.RegisterPrefab("WeekCardPanel", g =>
        {
            var p = g.GetComponent<SOLMEREN.MonthCard.WeekCardPanel>();
            p.goodsIcons = Slots<UISprite>(g.transform, "Goods", 2);
            p.goodsTexts = Labels(p.goodsIcons, "Num");
            p.ZengSongIcons = Slots<UISprite>(g.transform, "ZengSong", 1);
            p.ZengSongTexts = Labels(p.ZengSongIcons, "Num");
        });
        Engine.RegisterPrefab("FirstBuySpecialPanel", g =>
        {
            var p = g.GetComponent<SOLMEREN.FirstBuySpecial.FirstBuySpecialPanel>();
            p.goodsIcons = Slots<UISprite>(g.transform, "Goods", 3);
            p.goodsTexts = Labels(p.goodsIcons, "Num");
        });
        Engine.RegisterPrefab("DailyLiBaoPanel", g =>
        {
            var p = g.GetComponent<SOLMEREN.DailyLiBao.DailyLiBaoPanel>();
            p.goodsIcons = Slots<UISprite>(g.transform, "Goods", 3);
            p.goodsNames = Labels(p.goodsIcons, "Name");
            p.goodsNums = Labels(p.goodsIcons, "Num");
        });
        Engine.RegisterPrefab("LuckyBagPanel", g =>
        {
            var p = g.GetComponent<SOLMEREN.LuckyBag.LuckyBagPanel>();
            p.icon = Slots<UISprite>(g.transform, "Goods", 2);
            p.iconNum = Labels(p.icon, "Num");
        });
        // Happy-play packs: three tiers (buy button, prices, page dot, on/off switch), four reward slots each.
        Engine.RegisterPrefab("HappyPlayBuyBagsPanel", g =>
        {
            var p = g.GetComponent<SOLMEREN.HappyPlayBuyBags.HappyPlayBuyBagsPanel>();
            p.btnBuy = Parts(new List<GameObject>(), g.transform, "BtnBuy", 3).ToArray();
            p.levelOnOffSwitch = Parts(new List<GameObject>(), g.transform, "Level", 3).ToArray();
            p.dot = Parts(new List<GameObject>(), g.transform.Find("Dots"), "Dot", 3).ToArray();
            p.txtGoldPrice = Labels(p.btnBuy, "GoldPrice");
            p.nowPrice = Labels(p.btnBuy, "NowPrice");
            p.nowPriceDes = Labels(p.btnBuy, "NowPriceDes");
            p.fullPrice = Labels(p.btnBuy, "FullPrice");
            p.downLevalIcons = Slots<UISprite>(p.levelOnOffSwitch[0].transform, "Goods", 4);
            p.middleLevelIcons = Slots<UISprite>(p.levelOnOffSwitch[1].transform, "Goods", 4);
            p.highLevelIcons = Slots<UISprite>(p.levelOnOffSwitch[2].transform, "Goods", 4);
            p.downLecelNums = Labels(p.downLevalIcons, "Num");
            p.middleLevelNums = Labels(p.middleLevelIcons, "Num");
            p.highLevelNums = Labels(p.highLevelIcons, "Num");
        });
        // Seven-day top-up: the day's amount (2 digits) and the total (3 digits) as digit sprites, and the 7 days' marks.
        Engine.RegisterPrefab("TelephoneBillActivityPanel", g =>
        {
            var p = g.GetComponent<TelephoneBillActivityPanel>();
            p.Title_DayCoins = Slots<UISprite>(g.transform, "DayCoin", 2);
            p.Title_DayAllCoins = Slots<UISprite>(g.transform, "DayAllCoin", 3);
            p.Title_Days = Slots<UILabel>(g.transform, "TitleDay", 7);
            p.DownDayBgs = Slots<UISprite>(g.transform, "Day", 7);
            p.DownDayLabel = Labels(p.DownDayBgs, "Label");
            p.DownDaymark = Array.ConvertAll(p.DownDayBgs, d => d.transform.Find("Mark").GetComponent<UISprite>());
        });
        // Sea gold: one button per package of the data, the base and follow-up packs' items (2 each) and the gift's items (2).
        Engine.RegisterPrefab("SeaGoldActivityPanel", g =>
        {
            var p = g.GetComponent<SeaGoldActivityPanel>();
            p.LeftBtnItems = Slots<SeaGoldActivityTypeItem>(g.transform, "LeftBtn", 1);
            p.TopActivityItems = Slots<SeaGoldActivityItem>(g.transform, "TopItem", 2);
            p.CenterActivityItems = Slots<SeaGoldActivityItem>(g.transform, "CenterItem", 2);
            p.DownActivityItems = Slots<SeaGoldActivityItem>(g.transform, "DownItem", 2);
        });
        // Friendly match: the hall's room config, room search and team panels are hidden templates carrying their scripts (clones show).
        Engine.RegisterPrefab("FriendlyMatchPanel", g =>
        {
            var p = g.GetComponent<SOLMEREN.FriendlyMatch.FriendlyMatchPanel>();
            foreach (GameObject template in new[] { p.RoomConfigPanel, p.RoomSearchInfoPanel, p.TeamInfoPanel })
            {
                template.SetActive(false);
            }
            p.RoomConfigPanel.AddComponent<SOLMEREN.FriendlyMatch.RoomConfigPanel>();
            p.RoomSearchInfoPanel.AddComponent<SOLMEREN.FriendlyMatch.RoomSearchInfoPanel>();
            var team = p.TeamInfoPanel.AddComponent<SOLMEREN.FriendlyMatch.TeamInfoPanel>();
            // Up to 4 players: a member slot and a prize slot each.
            Parts(new List<GameObject>(), team.TeamInfo, "Member", 4);
            Parts(new List<GameObject>(), team.GridRewardList.transform, "Reward", 4);
            FriendlyMatchForms(p);
        });
        // Deep-sea treasure race: the race's room (its own prefab replaces the scene's room) and its HUD in the bundle, shown by
        // the code.
        Engine.RegisterPrefab("LocalSHXBScenePrefab", g => Scenes.RoomParts(g.transform));
        Engine.RegisterPrefab("shenhaixunbao", g =>
        {
            GameObject hud = g.transform.Find("SHXBScenePanel").gameObject;
            hud.SetActive(false);
            Transform wheel = hud.AddComponent<SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoSaiScene>().JiFenGrid.transform;
            // The score wheel's eight slots (45 degrees each), named by index as SetEndScore finds them.
            for (int i = 0; i < 8; i++)
            {
                wheel.Find("LalItem" + i).GetComponent<UILabel>();
            }
        });
        // The welcome gift shows the new-player reward's five items.
        Engine.RegisterPrefab("QiHangPanel", g => g.GetComponent<SOLMEREN.Newbie.QiHangPanel>().ItemGOList = Parts(new List<GameObject>(), g.transform, "Item", 5).ToArray());
    }

    /// <summary>The friendly match's create form and its join keypad: the buttons and slots their code walks.</summary>
    static void FriendlyMatchForms(SOLMEREN.FriendlyMatch.FriendlyMatchPanel p)
    {
        var form = p.RoomConfigPanel.GetComponent<SOLMEREN.FriendlyMatch.RoomConfigPanel>();
        // A button for each value of Cfg_YouYiSai's lists (three each), showing it in its "Num" and its "Selected" mark's.
        foreach (Transform group in new[] { form.PlayMinute, form.TargetScore, form.PlayerNum })
        {
            foreach (GameObject option in Parts(new List<GameObject>(), group, "Option", 3))
            {
                option.transform.Find("Num").GetComponent<UILabel>();
                option.transform.Find("Selected/Num").GetComponent<UILabel>();
            }
        }
        // A prize slot for each of up to four players: the typed number shows in the input's label, beside the prize's icon.
        foreach (GameObject slot in Parts(new List<GameObject>(), form.RewardList, "Reward", 4))
        {
            slot.transform.Find("Input").GetComponent<UIInput>().label = slot.transform.Find("Input/Label").GetComponent<UILabel>();
            slot.transform.Find("Sprite").GetComponent<UISprite>();
        }
        // The room found by its number shows a prize slot for each player, as the form does.
        Parts(new List<GameObject>(), p.RoomSearchInfoPanel.GetComponent<SOLMEREN.FriendlyMatch.RoomSearchInfoPanel>().RewardList, "Reward", 4);
        // The keypad's keys 0-9, each showing its digit, and the six digits of the room number typed.
        for (int i = 0; i <= 9; i++)
        {
            p.InputNums.Find("Key" + i + "/label").GetComponent<UILabel>().text = i.ToString();
        }
        Labels(Parts(new List<GameObject>(), p.ShowNums, "Num", 6).ToArray(), "label");
    }

    static T[] Slots<T>(Transform parent, string name, int count) where T : Component
    {
        return Parts(new List<GameObject>(), parent, name, count).ConvertAll(o => o.GetComponent<T>()).ToArray();
    }

    static UILabel[] Labels(Component[] slots, string name)
    {
        return Labels(Array.ConvertAll(slots, s => s.gameObject), name);
    }

    static UILabel[] Labels(GameObject[] slots, string name)
    {
        return Array.ConvertAll(slots, s => s.transform.Find(name).GetComponent<UILabel>());
    }

    static List<GameObject> Parts(List<GameObject> list, Transform parent, string name, int count)
    {
        for (int i = 1; i <= count; i++)
        {
            list.Add(parent.Find(name + i).gameObject);
        }
        return list;
    }
}
