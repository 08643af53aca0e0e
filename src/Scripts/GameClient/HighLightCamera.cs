using UnityEngine;


namespace Game
{
    public class HighLightCamera : MonoBehaviour
    {
        public static HighLightCamera ins;
        public float duringTime = 0.5f;
        public AnimationCurve timeScaleCurve;
        public Gradient gradient;

        public GameObject effect;

        private Camera _hostCamera;
        private Camera _thisCamera;
        private CharacterCom _currentCharacter;
        private int _originLayer;
        private CharacterCom _originHostCharacter;

        float timer;

        [System.NonSerialized]
        public bool Enable;
        [System.NonSerialized]
        public bool enableEnemyEffect;

        void Awake()
        {
            ins = this;
        }

        // Use this for initialization
        void Start()
        {
            timer = duringTime;
            _hostCamera = transform.parent.GetComponent<Camera>();
            _thisCamera = GetComponent<Camera>();
            StopHighLight();
        }

        // Update is called once per frame
        void Update()
        {
            _thisCamera.fieldOfView = _hostCamera.fieldOfView;
            if (timer < duringTime)
            {
                if (Time.timeScale == 0.0f)
                {
                    return;
                }
                timer += Time.deltaTime;
                Time.timeScale = this.timeScaleCurve.Evaluate(timer / duringTime);
                if (timer > duringTime)
                {
                    StopHighLight();
                }
            }
        }

        void StopHighLight()
        {
            if (_currentCharacter != null)
            {
                LayerManager.SetLayerRecursion(_currentCharacter.gameObject, _originLayer);
            }
            effect.SetActive(false);
            Time.timeScale = GameManager.ins.TimeScale;
            _thisCamera.enabled = false;
        }

        public static void StartHighLight(CharacterCom g)
        {
            if (!ins.Enable)
            {
                return;
            }
            if (!ins.enableEnemyEffect && !g.gameObject.CompareTag(LayerManager.ins.playerTag))
            {
                return;
            }
            ins.HighLight(g);
        }

        void HighLight(CharacterCom g)
        {
            StopHighLight();
            _currentCharacter = g;
            effect.transform.parent = _currentCharacter.transform;
            effect.transform.localPosition = new Vector3(0, 1.5f, 0);
            effect.transform.localRotation = Quaternion.Euler(-90f, 0, 0);
            effect.SetActive(true);
            _thisCamera.enabled = true;
            _originLayer = _currentCharacter.gameObject.layer;
            LayerManager.SetLayerRecursion(_currentCharacter.gameObject, LayerManager.ins.highLight);
            timer = 0;
            LTHScreenColorMultiHolder.ins.StartAnim(duringTime, gradient);
        }



    }
}
