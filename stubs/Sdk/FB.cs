// Stand-in for the Facebook Unity SDK (Facebook.Unity): logs each call; Init reaches the service at
// once (initialised, nobody signed in) and calls back.
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            Debug.Log("FB.Init");
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
            Debug.Log("FB.ActivateApp");
        }
    }
}
