/*
 * Fades walls between the camera and a character so the character can be seen. CheckBlockings
 * clears every instance's blocking flag, raycasts from the camera to the target on the throughWall
 * layers, and flags each SeeThrough component it hits. A flag stays set until the next call. Each
 * frame, Update swaps flagged renderers to their see-through material and lerps its alpha down.
 * Once a renderer is no longer flagged, Update lerps it back until alpha reaches 0.95, then
 * restores the original shared material.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Game
{
	[System.Serializable]
    public class RendererMatPair
    {
        public Renderer Renderer;
        public Material ThroughMat;

        /// <summary>
        /// Stores the original shared material. Both colors come from ThroughMat and differ only in
        /// alpha. With Alpha 0.35, the target is ThroughMat's RGB with alpha 0.35.
        /// </summary>
        public void Init(float Alpha)
        {
            _originMat = Renderer.sharedMaterial;
            _originColor = ThroughMat.color;
            _targetColor = ThroughMat.color;
            _targetColor.a = Alpha;

        }



        [HideInInspector]
        internal Material _originMat;
        [HideInInspector]
        internal Color _targetColor;
        [HideInInspector]
        internal Color _originColor;
    }
    public class SeeThrough : MonoBehaviour
    {
        public RendererMatPair[] RendererMatPairs;

        public float Alpha = 0.35f;


        bool _isBlocking = false;
        bool _nowThroughMaterial = false;
        public static List<SeeThrough> All = new List<SeeThrough>();

        /// <summary>
        /// Registration in All happens in Awake and lasts until destruction, so disabled instances
        /// are still flagged by CheckBlockings.
        /// </summary>
        void Awake()
        {
            All.Add(this);
            foreach (var v in RendererMatPairs)
            {
                v.Init(Alpha);
            }
        }
        void OnDestroy()
        {
            All.Remove(this);
        }
        // Update is called once per frame
        void Update()
        {
            if (_isBlocking)
            {
                if (!_nowThroughMaterial)
                {
                    foreach (var v in RendererMatPairs)
                    {
                        // Reading Renderer.material after this gives each renderer its own copy,
                        // so the color changes below don't alter the ThroughMat asset.
                        v.Renderer.material = v.ThroughMat;
                    }
                    _nowThroughMaterial = true;
                }

                foreach (var v in RendererMatPairs)
                {
                    // Moves 5% of the remaining gap each frame, so the fade speed depends on frame
                    // rate. From alpha 1 toward 0.35, the first frame gives 1 - 0.05*0.65 =
                    // 0.9675.
                    v.Renderer.material.color = Color.Lerp(v.Renderer.material.color, v._targetColor, 0.05f);
                }

            }
            else
            {
                if (_nowThroughMaterial)
                {
                    // The flag is cleared, then set again if any renderer is still fading. The
                    // restore pass repeats each frame until every renderer reaches the threshold.
                    _nowThroughMaterial = false;
                    foreach (var v in RendererMatPairs)
                    {
                        // The lerp only approaches the original color and never reaches it, so
                        // 0.95 stands in for done. The color lerped back to is ThroughMat's color,
                        // not the original material's color.
                        if (v.Renderer.material.color.a < 0.95f)
                        {
                            v.Renderer.material.color = Color.Lerp(v.Renderer.material.color, v._originColor, 0.05f);
                            _nowThroughMaterial = true;
                        }
                        else
                        {
                            // Assigning sharedMaterial puts the renderer back on the original
                            // asset in place of its per-renderer copy.
                            v.Renderer.sharedMaterial = v._originMat;
                        }
                    }
                }

            }
        }
        public static void CheckBlockings(Transform camera, CharacterCom target)
        {
            foreach (var v in All)
            {
                v._isBlocking = false;
            }
            var startPoint = camera.position;
            var endPoint = target.transform.position;
            var ray = new Ray(startPoint, endPoint - startPoint);
            // Only colliders on throughWall layers and lying within the camera-to-target distance
            // count as blocking.
            RaycastHit[] hits = Physics.RaycastAll(ray, Vector3.Distance(startPoint, endPoint), LayerManager.ins.throughWall);
            for (int i = 0; i < hits.Length; i++)
            {
                RaycastHit hit = hits[i];
                SeeThrough thread = hit.collider.GetComponent<SeeThrough>();
                if (thread != null)
                {
                    thread._isBlocking = true;
                }
                else
                {
                    // The component must sit on the same GameObject as the hit collider. Otherwise
                    // the hit is only logged.
                    hit.collider.LogError("这个物体被检测到遮挡，却没有SeeThrough组件");
                }
            }

        }
    }
}
