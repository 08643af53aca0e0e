// The host's part: what Unity does at launch. It stands for the first scene (EmptyScene): it makes the root
// objects from the root view, runs frames, prints what Debug.Log prints, and presses what a player presses.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace BronzeKnight.Host
{
    public static class Launcher
    {
        public const string RootView = "Root";
        /// <summary>
        /// Game time moves by a fixed 1/30 s per frame, whatever the real time taken.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        public static GameObject Root { get; private set; }

        /// <summary>
        /// Makes the root objects of the first scene from the root view.
        /// </summary>
        public static GameObject Boot()
        {
            GameObject prefab = Resources.Load<GameObject>(RootView);
            Root = UnityEngine.Object.Instantiate(prefab);
            // Instantiate names the copy with a "(Clone)" suffix; restoring the prefab name keeps
            // the root's own name unchanged.
            Root.name = prefab.name;
            // The root survives scene loads, so paths below it stay valid for the whole run.
            UnityEngine.Object.DontDestroyOnLoad(Root);
            return Root;
        }

        /// <summary>
        /// Runs one frame; a little real time passes too, for the network.
        /// </summary>
        public static void Frame()
        {
            Engine.Frame(FrameTime);
            // Each frame takes at least 2 ms of real time, so a 30 s limit allows at most about
            // 15000 frames.
            Thread.Sleep(2);
        }

        /// <summary>
        /// Runs frames until the condition holds or the time (seconds of real time) is up.
        /// </summary>
        public static bool RunUntil(Func<bool> done, float seconds)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                // The condition is tested before the clock, so a condition already true returns
                // true without running a frame.
                if (watch.Elapsed.TotalSeconds > seconds)
                    return false;
                Frame();
            }
            return true;
        }

        /// <summary>
        /// The object at a path below the root, active or not.
        /// </summary>
        public static GameObject Find(string path)
        {
            // Transform.Find takes a slash path and also finds inactive children; Boot must have
            // run first.
            Transform t = Root.transform.Find(path);
            return t != null ? t.gameObject : null;
        }

        public static bool IsShown(string path)
        {
            GameObject go = Find(path);
            return go != null && go.activeInHierarchy;
        }

        /// <summary>
        /// Presses a button as NGUI delivers a tap.
        /// </summary>
        public static void Press(string path)
        {
            GameObject go = Find(path);
            if (go == null)
                throw new ArgumentException("no object at " + path);
            UICamera.Notify(go, "OnClick", null);
        }

        public static void Type(string path, string text)
        {
            Find(path).GetComponent<UIInput>().value = text;
        }
    }
}
