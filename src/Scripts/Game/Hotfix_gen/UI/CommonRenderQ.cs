/*
 * Gives renderers under a UIPanel materials whose render queue is the panel's starting queue plus
 * AddRenderQ, and shares materials between components through a static reference-counted table.
 * OnEnable schedules SetMats, which finds the panel, computes the queue and swaps each child
 * renderer's material for one taken from CheckMat. CheckMat looks up the table by material name
 * and then by queue, and either adopts, copies or reuses a material, counting each use. OnDisable
 * hands every material back through RemoveMat, which lowers the count and drops the queue entry at
 * zero. Each method first checks its static delegate; when that delegate is set it runs instead of
 * the body.
 */
using UnityEngine;
using XLua;
using System.Collections.Generic;
namespace UI
{
    public class CommonRenderQ: UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Offset added to the panel's startingRenderQueue; for example a start of 3000 with the
        /// default 5 gives queue 3005.
        /// </summary>
        public int AddRenderQ = 5;
        /// <summary>
        /// Materials this component took from CheckMat, one reference count each; OnDisable
        /// releases them and empties the list so the next SetMats takes them again.
        /// </summary>
        private List<Material> mats = new List<Material>();
        private UIPanel panel;
        private int renderQ;

        /// <summary>
        /// Shared by every instance: material name maps to render queue, which maps to the material
        /// used at that queue and how many users it has.
        /// </summary>
        private static Dictionary<string, Dictionary<int, RenderInfo>> matDictionary = new Dictionary<string, Dictionary<int, RenderInfo>>();
        static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public CommonRenderQ()
        {
            // Here the delegate runs on top of normal construction; in the other methods a set
            // delegate replaces the body, which then returns early.
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
            
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable;
        void OnEnable()
        {
            if (__Hotfix0_OnEnable != null)
            {
                __Hotfix0_OnEnable(this);
                return;
            }
            // SetMats is called by name about 0.01 seconds after enabling, not inside OnEnable
            // itself.
            Invoke("SetMats", 0.01f);
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnDisable;
        void OnDisable()
        {
            if (__Hotfix0_OnDisable != null)
            {
                __Hotfix0_OnDisable(this);
                return;
            }
            // Each entry in mats gives back exactly one count taken in SetMats.
            foreach (Material m in mats)
            {
                RemoveMat(m);
            }
            mats.Clear();
            // Clearing the cached panel makes the next SetMats look the parent panel up again.
            panel = null;
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_SetMats;
        void SetMats()
        {
            if (__Hotfix0_SetMats != null)
            {
                __Hotfix0_SetMats(this);
                return;
            }
            //根据panel设置层级
            if (panel == null)
            {
                panel = GetComponentInParent<UIPanel>();
            }
            // Recomputed on every call, even when mats is already filled and no material is
            // updated.
            renderQ = panel.startingRenderQueue + AddRenderQ;
            // Materials are taken only once per enable cycle; OnDisable empties the list again.
            if (mats.Count == 0)
            {
                Renderer[] rs = GetComponentsInChildren<Renderer>();
                foreach (Renderer r in rs)
                {
                    if (r != null)
                    {
                        // The name is read first because it is the lookup key in matDictionary.
                        string name = r.material.name;
                        r.material = CheckMat(name, r.material, renderQ);
                        // The name is written back after assignment because RemoveMat finds the
                        // table entry by mat.name.
                        r.material.name = name;
                        mats.Add(r.material);
                    }
                }
            }
        }
        
        static XLua.__Gen_Hotfix_Delegate858 __Hotfix0_CheckMat;
        private Material CheckMat(string mName, Material mat, int renQ)
        {
            if (__Hotfix0_CheckMat != null)
            {
                return __Hotfix0_CheckMat(this,mName,mat,renQ);
            }
            mat.name = mName;
            // On first use of a name, the passed material itself is given the queue and registered
            // with a count of 1.
            if (!matDictionary.ContainsKey(mName))
            {
                mat.renderQueue = renQ;
                Dictionary<int, RenderInfo> rqs = new Dictionary<int, RenderInfo>();
                rqs.Add(renQ, new RenderInfo(mat));
                matDictionary.Add(mName, rqs);
                return mat;
            }
            else
            {
                // The name is known but this queue is not, so a copy is made with the new queue.
                // For example, "Glow" already at 3005 and now requested at 3105 yields a separate
                // material.
                if (!matDictionary[mName].ContainsKey(renQ))
                {
                    Material m = new Material(mat);
                    m.renderQueue = renQ;
                    m.name = mName;
                    matDictionary[mName].Add(renQ, new RenderInfo(m));
                    return m;
                }
                // The same name and queue are already in use, so the existing material is shared
                // and its count goes up by one.
                matDictionary[mName][renQ].count++;
                return matDictionary[mName][renQ].mat;
            }
        }
        
        static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_RemoveMat;
        void RemoveMat(Material mat)
        {
            if (__Hotfix0_RemoveMat != null)
            {
                __Hotfix0_RemoveMat(this,mat);
                return;
            }
            // A name that is not in the table is only logged; nothing is removed.
            if (!matDictionary.ContainsKey(mat.name))
            {
                Debug.LogError("Could not found Material:" + mat.name);
            }
            else
            {
                // If the material's queue has changed since it was registered, for example through
                // SetRenderQ, the entry is found by reference and removed under the queue stored
                // in RenderInfo.
                if (!matDictionary[mat.name].ContainsKey(mat.renderQueue))
                {
                    foreach (RenderInfo ri in matDictionary[mat.name].Values)
                    {
                        if (ri.mat == mat)
                        {
                            ri.count--;
                            if (ri.count <= 0)
                            {
                                matDictionary[mat.name].Remove(ri.renderQ);
                            }
                            return;
                        }
                    }
                }
                else
                {
                    // Normal path: lower the count at the material's current queue and drop that
                    // queue entry at zero. The name entry stays even when it becomes empty.
                    matDictionary[mat.name][mat.renderQueue].count--;
                    if (matDictionary[mat.name][mat.renderQueue].count <= 0)
                    {
                        matDictionary[mat.name].Remove(mat.renderQueue);
                    }
                }
            }
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_AddMats;
        [ContextMenu("AddMats")]
        void AddMats()
        {
            if (__Hotfix0_AddMats != null)
            {
                __Hotfix0_AddMats(this);
                return;
            }
            // Editor menu action: refills mats from the renderers' shared materials without
            // touching matDictionary.
            mats.Clear();
            List<Renderer> rs = new List<Renderer>(GetComponentsInChildren<Renderer>());
            foreach (Renderer r in rs)
            {
                if (r != null)
                {
                    mats.AddRange(r.sharedMaterials);
                }
            }
        }
        
        static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_SetRenderQ;
        [ContextMenu("SetRendererQ")]
        void SetRenderQ()
        {
            if (__Hotfix0_SetRenderQ != null)
            {
                __Hotfix0_SetRenderQ(this);
                return;
            }
            // Editor menu action: does nothing until SetMats has cached a panel.
            if (panel != null)
            {
                foreach (Material m in mats)
                {
                    m.renderQueue = panel.startingRenderQueue + AddRenderQ;
                }
            }
        }

        /// <summary>
        /// One table entry: the material used at a queue, how many components use it, and the queue
        /// it was registered under.
        /// </summary>
        public class RenderInfo
        {
            public Material mat;
            public int count;
            public int renderQ;
            static XLua.__Gen_Hotfix_Delegate9 _c__Hotfix0_ctor;
            public RenderInfo(Material m)
            {
                mat = m;
                // Counts the component that caused the creation.
                count = 1;
                // Kept so RemoveMat can still find this entry after the material's renderQueue has
                // been changed.
                renderQ = m.renderQueue;
                if (_c__Hotfix0_ctor != null)
                {
                    _c__Hotfix0_ctor(this,m);
                }
            }
        }
    }
}
