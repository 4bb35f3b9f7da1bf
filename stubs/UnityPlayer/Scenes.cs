// Stands in for the Unity player's scenes: the root objects that each scene holds (no scene files
// are written; art is blank).
using System.Collections.Generic;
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
        foreach (string room in new[] { "Buyu", "BuyuDaJiang", "BuyuPet", "BuyuFriendlyMatch", "BuyuDaoDanDuoBao", "BuyuBaiGui" })
        {
            Engine.RegisterScene(room, Room);
        }
    }

    /// <summary>
    /// A fishing room: under "2DUI" the Scene with its four seats (own seat first, at the bottom) and the room's
    /// widgets; under "3DGameObject/Water" the layers that fish and bullets swim in.
    /// </summary>
    static void Room()
    {
        Transform res = UIRoot();
        Transform ui = Node(res, "2DUI");
        foreach (string n in new[] { "Camera", "backgroundParent/Background", "JinbiPanel", "CoinPanel", "DropThingPanel" })
        {
            Node(ui, n);
        }
        Transform water = Node(res, "3DGameObject/Water");
        Node(water, "UnderWater");
        Node(water, "BulletPanel");
        MonoBehaviour scene = Part(ui, "Scene").GetComponents<MonoBehaviour>()[0];
        var seats = (List<GameObject>)scene.GetType().GetField("userInfo").GetValue(scene);
        Transform main = Node(ui, "MainUI");
        Vector3[] pits = { new Vector3(1430, 70), new Vector3(1430, 1010), new Vector3(490, 1010), new Vector3(490, 70) };
        for (int i = 0; i < pits.Length; i++)
        {
            Cannon seat = Part(main, "Pao" + i, "Cannon").GetComponent<Cannon>();
            seat.transform.localPosition = pits[i];
            seat.PitX = (int)pits[i].x;
            seat.PitY = (int)pits[i].y;
            seats.Add(seat.gameObject);
        }
        Part(main, "MousePos");
        SkillPanel skills = Part(main, "SkillPanel").GetComponent<SkillPanel>();
        Skill(skills.SkillSuoDing, 301);
        Skill(skills.SkillFreeze, 302);
        Skill(skills.SkillZhaoHuan, 303);
        Skill(skills.SkillZhaoHuanRight, 303);
        KuangBaoPanel kuangBao = Part(main, "KuangBaoPanel").GetComponent<KuangBaoPanel>();
        kuangBao.kuangBaos = new[] { Skill(skills.SkillKuangBao1, 308), Skill(skills.SkillKuangBao2, 309) };
        DanTouPanel danTou = Part(main, "DanTouPanel").GetComponent<DanTouPanel>();
        Skill(danTou.SkillZhaDan, 300);
        danTou.danTous = new[] { Skill(Node(danTou.transform, "DanTou304"), 304), Skill(Node(danTou.transform, "DanTou305"), 305), Skill(Node(danTou.transform, "DanTou306"), 306), Skill(Node(danTou.transform, "DanTou307"), 307) };
        foreach (string n in new[] { "MenuPanel", "AutoFirePanel", "ChouJiangButton", "ChenChuanButton" })
        {
            Part(main, n);
        }
        Part(null, "HotKeyController");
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

    /// <summary>Blank art (parts made on demand) carrying the game's component named type (default: name).</summary>
    static GameObject Part(Transform parent, string name, string type = null)
    {
        GameObject g = Object.Instantiate(Resources.Load<GameObject>("Scenes/" + (type ?? name)), parent);
        g.name = name;
        return g;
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
