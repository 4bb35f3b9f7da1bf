// Stands in for the Unity player's scenes: the root objects that each scene holds (no scene files
// are written; art is blank).
using System.Collections.Generic;
using System.Linq;
using SOLMEREN.GameBuyu;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Prefabs.Register();
        Engine.RegisterScene("main", () =>
        {
            UIRoot();
            new GameObject("HallController").AddComponent<SOLMEREN.HallController>();
        });
        foreach (string room in new[] { "Buyu", "BuyuPet", "BuyuBaiGui" })
        {
            Engine.RegisterScene(room, Room);
        }
        // The prize race: a room with the race's score, bullets and bounty panel (BuyuDaJiangSaiScene).
        Engine.RegisterScene("BuyuDaJiang", () =>
        {
            Room();
            Part<SOLMEREN.BuyuDaJiangSaiScene>(Engine.Find("UI Root/Resolution/2DUI/MainUI").transform, "BuyuDaJiangSaiScene");
        });
        // The friendly match: a room with the match's live ranking (FriendyMatchRankPanel), whose row template (a
        // FriendyMatchRankItem in its grid, cloned for each player) and rules stay hidden until shown.
        Engine.RegisterScene("BuyuFriendlyMatch", () =>
        {
            Room();
            var rank = Part<SOLMEREN.FriendlyMatch.FriendyMatchRankPanel>(Engine.Find("UI Root/Resolution/2DUI/MainUI").transform, "FriendyMatchRankPanel");
            rank.Item.AddComponent<SOLMEREN.FriendlyMatch.FriendyMatchRankItem>().transform.SetParent(rank.MGrid.transform, false);
            rank.Item.SetActive(false);
            rank.GuiZe.SetActive(false);
        });
        // Missile treasure: a room with the score-target bar (DuoBaoProgressPanel, its give-up button).
        Engine.RegisterScene("BuyuDaoDanDuoBao", () =>
        {
            Room();
            Part<SOLMEREN.DaoDanDuoBao.DuoBaoProgressPanel>(Engine.Find("UI Root/Resolution/2DUI/MainUI").transform, "DuoBaoProgressPanel");
        });
        // The mini games' scene: a room without seats of its own (the tower's modes add their panels' cannons to the
        // scene's seats: StoryModeInGame.SetPanel, DuoRenPanel.SetPanel), whose "UI Root" carries SmallGameController, and
        // the "SoundList" they take clips from.
        Engine.RegisterScene("SmallGame", () =>
        {
            RoomParts(UIRoot(), false);
            Part<SOLMEREN.HotKeyController>(null, "HotKeyController");
            Engine.Find("UI Root").AddComponent<SOLMEREN.SmallGameController>();
            Engine.SoundList(Engine.Blank("SoundList", null));
        });
    }

    /// <summary>
    /// A fishing room: under "2DUI" the Scene with its four seats (own seat first, at the bottom) and the room's
    /// widgets; under "3DGameObject/Water" the layers that fish and bullets swim in; "BuyuCanvas" with the "Skill" layer
    /// that skill effects show under.
    /// </summary>
    static void Room()
    {
        RoomParts(UIRoot());
        Node(new GameObject("BuyuCanvas").transform, "Skill");
        Part<SOLMEREN.HotKeyController>(null, "HotKeyController");
    }

    /// <summary>The room's "2DUI" and "3DGameObject" under res (a scene's Resolution, or a prefab that carries a room), with the four seats unless not seated.</summary>
    internal static void RoomParts(Transform res, bool seated = true)
    {
        Transform ui = Node(res, "2DUI");
        foreach (string n in new[] { "Camera", "backgroundParent/Background", "JinbiPanel", "CoinPanel", "DropThingPanel" })
        {
            Node(ui, n);
        }
        ui.Find("backgroundParent/Background").gameObject.AddComponent<UITexture>();
        Engine.Blank("WordBossbackground", ui.Find("backgroundParent")).SetActive(false);
        Transform water = Node(res, "3DGameObject/Water");
        Node(water, "UnderWater");
        Node(water, "BulletPanel");
        MonoBehaviour scene = Part<MonoBehaviour>(ui, "Scene", "SOLMEREN.GameBuyu.Scene");
        var seats = (List<GameObject>)scene.GetType().GetField("userInfo").GetValue(scene);
        Transform main = Node(ui, "MainUI");
        Vector3[] pits = { new Vector3(1430, 70), new Vector3(1430, 1010), new Vector3(490, 1010), new Vector3(490, 70) };
        for (int i = 0; seated && i < pits.Length; i++)
        {
            Cannon seat = Part<Cannon>(main, "Pao" + i);
            seat.transform.localPosition = pits[i];
            seat.PitX = (int)pits[i].x;
            seat.PitY = (int)pits[i].y;
            seat.panelPaoMenu.transform.Find("Chat").GetComponent<ChatButton>();
            seat.panelPaoMenu.transform.Find("changePao").GetComponent<SOLMEREN.GameBuyu.ChangePaoButton>();
            seats.Add(seat.gameObject);
        }
        Part<MousePos>(main, "MousePos");
        SkillPanel skills = Part<SkillPanel>(main, "SkillPanel");
        Skill(skills.SkillSuoDing, 301);
        Skill(skills.SkillFreeze, 302);
        Skill(skills.SkillZhaoHuan, 303);
        Skill(skills.SkillZhaoHuanRight, 303);
        Part<KuangBaoPanel>(main, "KuangBaoPanel").kuangBaos = new[] { Skill(skills.SkillKuangBao1, 308), Skill(skills.SkillKuangBao2, 309) };
        DanTouPanel danTou = Part<DanTouPanel>(main, "DanTouPanel");
        Skill(danTou.SkillZhaDan, 300);
        danTou.danTous = new[] { 304, 305, 306, 307 }.Select(id => Skill(Node(danTou.transform, "DanTou" + id), id)).ToArray();
        Part<MenuPanel>(main, "MenuPanel");
        Part<AutoFirePanel>(main, "AutoFirePanel");
        Part<ChouJiangButton>(main, "ChouJiangButton");
        Part<ChenChuanButton>(main, "ChenChuanButton");
        Part<GameTipsPanel>(main, "GameTipsPanel");
        Part<GameSenceUnlock>(main, "GameSenceUnlock");
        Part<MallButton>(main, "MallButton");
        Part<ChangePaoButton>(main, "ChangePaoButton");
        Part<SOLMEREN.JiuJiJin.JiuJiJinPanel>(main, "JiuJiJinPanel");
        Part<SOLMEREN.WorldBoss.WorldBossTitle>(main, "WorldBossTitle");
        Part<ZhenZhuPanel>(main, "ZhenZhuPanel");
    }

    /// <summary>A plain object at a path under parent (made where missing).</summary>
    static Transform Node(Transform parent, string path)
    {
        foreach (string n in path.Split('/'))
        {
            Transform next = parent.Find(n);
            if (next == null)
            {
                next = new GameObject(n).transform;
                next.SetParent(parent, false);
            }
            parent = next;
        }
        return parent;
    }

    /// <summary>Blank art (its parts made on demand) carrying the game's component T (the type named type).</summary>
    static T Part<T>(Transform parent, string name, string type = null) where T : Component
    {
        GameObject g = Engine.Blank(name, parent);
        return type == null ? g.AddComponent<T>() : (T)g.AddComponent(typeof(Cannon).Assembly.GetType(type));
    }

    static SkillWidget Skill(Transform t, int id)
    {
        SkillWidget w = t.GetComponent<SkillWidget>() ?? t.gameObject.AddComponent<SkillWidget>();
        w.skillId = id;
        return w;
    }

    /// <summary>NGUI's "UI Root/Resolution" with its "Camera".</summary>
    static Transform UIRoot()
    {
        GameObject root = new GameObject("UI Root");
        GameObject resolution = new GameObject("Resolution");
        resolution.transform.SetParent(root.transform, false);
        GameObject camera = new GameObject("Camera");
        camera.transform.SetParent(resolution.transform, false);
        camera.AddComponent<Camera>();
        return resolution.transform;
    }
}
