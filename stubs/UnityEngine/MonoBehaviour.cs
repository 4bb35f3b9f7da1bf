// Stands in for the Unity engine: UnityEngine.MonoBehaviour (life cycle, coroutines, Invoke).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        internal void Activate()
        {
            if (destroyed || go == null || go.transform.root.go.isAsset || !go.activeInHierarchy)
            {
                return;
            }
            if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
                if (destroyed || !go.activeInHierarchy)
                {
                    return;
                }
            }
            if (enabled && !onEnabled)
            {
                onEnabled = true;
                Engine.Call(this, "OnEnable");
            }
        }

        internal void Deactivate(bool stopRoutines)
        {
            if (onEnabled)
            {
                onEnabled = false;
                Engine.Call(this, "OnDisable");
            }
            if (stopRoutines)
            {
                StopAllCoroutines();
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return Engine.StartRoutine(this, r as IEnumerator, methodName);
        }

        public void StopCoroutine(IEnumerator routine) { Engine.StopRoutines(this, c => c.root == routine); }
        public void StopCoroutine(Coroutine routine) { Engine.StopRoutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) { Engine.StopRoutines(this, c => c.method == methodName); }
        public void StopAllCoroutines() { Engine.StopRoutines(this, c => true); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }
        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
