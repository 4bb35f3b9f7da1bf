// Stands in for the Unity player's scenes: the root objects that each scene holds (no scene files
// are written; art is blank).
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("main", () =>
        {
            UIRoot();
            new GameObject("HallController").AddComponent<SOLMEREN.HallController>();
        });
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
