// Stands in for the Unity player's prefab art where the code picks a prefab's parts by name (all
// other art is blank: placeholders make what is asked for).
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
    }
}
