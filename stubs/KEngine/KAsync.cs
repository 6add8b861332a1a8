// Stand-in for KEngine's KAsync: a chain of steps (actions, waits, coroutines) played in order over
// the frames by a coroutine on a kept GameObject. An action with no wait before it runs at once.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace KEngine
{
    public class KAsync
    {
        private static KAsyncRunner runner;

        private readonly Queue<object> steps = new Queue<object>();
        private bool running;

        public static KAsync Start()
        {
            return new KAsync();
        }

        public static KAsync Start(Action action)
        {
            return new KAsync().Then(action);
        }

        public KAsync Then(Action action)
        {
            return Add(action);
        }

        public KAsync WaitForSeconds(float seconds)
        {
            return Add(new UnityEngine.WaitForSeconds(seconds));
        }

        public KAsync WaitForFrames(int frames)
        {
            return Add(Frames(frames));
        }

        public KAsync WaitForEndOfFrame()
        {
            return Add(new UnityEngine.WaitForEndOfFrame());
        }

        public KAsync Coroutine(IEnumerator coroutine)
        {
            return Add(coroutine);
        }

        private KAsync Add(object step)
        {
            steps.Enqueue(step);
            if (!running)
            {
                running = true;
                if (runner == null)
                {
                    GameObject go = new GameObject("KAsync");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    runner = go.AddComponent<KAsyncRunner>();
                }
                runner.StartCoroutine(Run());
            }
            return this;
        }

        private IEnumerator Run()
        {
            while (steps.Count > 0)
            {
                object step = steps.Dequeue();
                Action action = step as Action;
                if (action != null)
                {
                    action();
                }
                else
                {
                    yield return step;
                }
            }
            running = false;
        }

        private static IEnumerator Frames(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                yield return null;
            }
        }
    }

    internal class KAsyncRunner : MonoBehaviour
    {
    }
}
