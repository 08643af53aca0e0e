// Stand-in for the Unity engine: scenes (a scene is a named set of root objects) and SceneManager.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal class SceneData
    {
        static int s_NextHandle;
        internal readonly string m_Name;
        internal readonly int m_Handle = ++s_NextHandle;
        internal bool m_Loaded;
        internal SceneData(string name) { m_Name = name; }
    }

    public struct Scene
    {
        internal readonly SceneData m_Data;
        internal Scene(SceneData data) { m_Data = data; }

        public string name { get { return m_Data == null ? null : m_Data.m_Name; } }
        public bool isLoaded { get { return m_Data != null && m_Data.m_Loaded; } }
        public int handle { get { return m_Data == null ? 0 : m_Data.m_Handle; } }
        public bool IsValid() { return m_Data != null; }

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> list = new List<GameObject>();
            if (m_Data == null) return list.ToArray();
            foreach (GameObject go in Engine.LiveGameObjects())
                if (go.m_Transform.m_Parent == null && go.m_Scene == m_Data) list.Add(go);
            return list.ToArray();
        }

        public static bool operator ==(Scene a, Scene b) { return a.m_Data == b.m_Data; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Data != b.m_Data; }
        public override bool Equals(object o) { return o is Scene s && s.m_Data == m_Data; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        internal static SceneData s_Active = NewLoaded("EmptyScene");
        internal static SceneData s_DontDestroyScene = NewLoaded("DontDestroyOnLoad");
        internal static readonly List<SceneData> s_Loaded = new List<SceneData> { s_Active };
        internal static float s_LoadTime;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        static SceneData NewLoaded(string name)
        {
            SceneData d = new SceneData(name);
            d.m_Loaded = true;
            return d;
        }

        public static Scene GetActiveScene() { return new Scene(s_Active); }

        /// <summary>Loads on the next frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        /// <summary>
        /// Any name loads: with no Scenes prefab of that name in Resources the result is an empty
        /// scene, whereas Unity refuses a scene that is not in the build and logs an error.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.s_FrameStartActions.Add(() => Load(sceneName, mode, op));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            // Progress reads 0.9 from the start, while Unity's rises from 0 as loading proceeds;
            // the load itself waits, frame by frame, until allowSceneActivation is true.
            op.m_Progress = 0.9f;
            Engine.s_FrameStartActions.Add(() => WaitActivation(sceneName, mode, op));
            return op;
        }

        static void WaitActivation(string sceneName, LoadSceneMode mode, AsyncOperation op)
        {
            if (!op.allowSceneActivation) Engine.s_FrameStartActions.Add(() => WaitActivation(sceneName, mode, op));
            else Load(sceneName, mode, op);
        }

        static void Unload(SceneData d)
        {
            foreach (GameObject go in new Scene(d).GetRootGameObjects()) Engine.DestroyNow(go);
            d.m_Loaded = false;
            s_Loaded.Remove(d);
        }

        static void Load(string sceneName, LoadSceneMode mode, AsyncOperation op)
        {
            if (mode == LoadSceneMode.Single)
                foreach (SceneData d in s_Loaded.ToArray()) Unload(d);
            SceneData scene = new SceneData(sceneName);
            s_Loaded.Add(scene);
            if (mode == LoadSceneMode.Single || s_Active == null || !s_Active.m_Loaded) s_Active = scene;
            GameObject view = Resources.Load("Scenes/" + sceneName, typeof(GameObject)) as GameObject;
            if (view != null)
            {
                SceneData keep = s_Active;
                s_Active = scene;
                List<GameObject> roots = new List<GameObject>();
                Engine.s_Suspend++;
                foreach (Transform root in view.transform.m_Children.ToArray())
                {
                    GameObject go = (GameObject)Object.Instantiate(root.gameObject);
                    go.name = root.name;
                    roots.Add(go);
                }
                Engine.s_Suspend--;
                s_Active = keep;
                foreach (GameObject go in roots) Engine.Refresh(go);
            }
            scene.m_Loaded = true;
            s_LoadTime = Time.time;
            sceneLoaded?.Invoke(new Scene(scene), mode);
            op.Complete();
        }

        internal static void ResetScenes()
        {
            sceneLoaded = null;
            s_Loaded.Clear();
            s_Active = NewLoaded("EmptyScene");
            s_Loaded.Add(s_Active);
            s_DontDestroyScene = NewLoaded("DontDestroyOnLoad");
            s_LoadTime = 0f;
        }
    }
}
