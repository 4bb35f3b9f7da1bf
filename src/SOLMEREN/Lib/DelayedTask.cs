using System;
using System.Collections;
using UnityEngine;

namespace SOLMEREN.Lib
{
    /// <summary>
    /// Runs a callback after a delay in seconds or once a condition holds, on the object it is added to ("(SDK_CONNECT)").
    /// </summary>
    public class DelayedTask : MonoBehaviour
    {
        public delegate void DelayedTaskDelegate();

        public static DelayedTask Instance;

        void Awake()
        {
            Instance = this;
        }

        public void AddDelayedTask(DelayedTaskDelegate task, float delaySeconds)
        {
            StartCoroutine(Run(task, delaySeconds));
        }

        /// <summary>Runs the callback once the condition holds (checked every frame).</summary>
        public void AddDelayedTask(DelayedTaskDelegate task, Func<bool> condition)
        {
            StartCoroutine(RunWhen(task, condition));
        }

        private IEnumerator RunWhen(DelayedTaskDelegate task, Func<bool> condition)
        {
            yield return new WaitUntil(() => condition());
            task?.Invoke();
        }

        private IEnumerator Run(DelayedTaskDelegate task, float delaySeconds)
        {
            yield return new WaitForSeconds(delaySeconds);
            task?.Invoke();
        }
    }
}
