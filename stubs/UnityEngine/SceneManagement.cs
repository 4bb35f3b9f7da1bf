// Stands in for the Unity engine: UnityEngine.SceneManagement (scenes are built by the builders the host registered).

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }

        public string name { get; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene("");
        static string pending;
        static AsyncOperation pendingOp;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
            pendingOp = null;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
            pendingOp = new AsyncOperation();
            return pendingOp;
        }

        internal static void EndOfFrame()
        {
            if (pending == null)
            {
                return;
            }
            AsyncOperation op = pendingOp;
            if (op != null && (op.progress < 0.9f || !op.allowSceneActivation))
            {
                // Progress is faked here: it rises by 0.3 each frame and is capped at 0.9.
                op.progress = System.Math.Min(0.9f, op.progress + 0.3f);
                return;
            }
            string name = pending;
            pending = null;
            pendingOp = null;
            foreach (GameObject root in Engine.roots.ToArray())
            {
                if (!root.dontDestroy && !root.destroyed)
                {
                    root.DestroyNow();
                }
            }
            active = new Scene(name);
            // A name with no builder still clears the old scene, whereas Unity refuses a scene
            // that is not in the build.
            if (Engine.scenes.TryGetValue(name, out System.Action build))
            {
                Engine.Safe(build);
            }
            if (op != null)
            {
                op.isDone = true;
            }
        }
    }
}
