// Stands in for the Unity player's prefab art where the code picks a prefab's parts by name (all
// other art is blank: placeholders make what is asked for).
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
        MiniGames();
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
            var dn = g.GetComponent<SOLMEREN.DaNaoLongGong.DaNaoLongGongMainPanel>();
            foreach (Animation a in new[] { dn.NeZhaAnimation, dn.DaShengAnimation, dn.LiJingAnimation, dn.BossAnimation })
            {
                foreach (string clip in new[] { "normal", "attacked1", "attacked2", "suffer", "dying" })
                {
                    a.clip = new AnimationClip { name = clip, length = 1f };
                }
            }
        });
        // Missile treasure: the four missile buttons and counts (Cfg_DaoDanDuoBao_Scene) and the three score tiers' rewards.
        var missile = Resources.Load<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoPanel>(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.DaoDanDuoBaoPanel));
        missile.duoBaoBtns = Parts(new List<GameObject>(), missile.transform, "DuoBaoBtn", 4).ToArray();
        missile.labMyDaoDan = System.Array.ConvertAll(missile.duoBaoBtns, b => b.transform.Find("Num").GetComponent<UILabel>());
        missile.rewardsIcon = Parts(new List<GameObject>(), missile.reward.transform, "Reward", 3).ConvertAll(r => r.GetComponent<UISprite>()).ToArray();
        missile.rewardsNum = System.Array.ConvertAll(missile.rewardsIcon, r => r.transform.Find("Num").GetComponent<UILabel>());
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
