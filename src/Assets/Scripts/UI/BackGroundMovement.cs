using System;
using System.Collections;
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 背景视差移动逻辑，支持任意个数的图层视差滚动
    /// </summary>
    public class BackGroundMovement : MonoBehaviour
    {
        public static BackGroundMovement instance = null;

        /// <summary> 背景中、远景的配置和参数 </summary>
        public ParallaxLayerDef[] Layers;
        /// <summary>背景摄像机</summary>
        public Camera BgCamera;
        /// <summary>最左边的锚点</summary>
        public Transform LeftAchor;
        /// <summary>最右边的锚点</summary>
        public Transform RightAnchor;

        /// <summary>TipObject的父对象节点</summary>
        public Transform tipParentTF;

        /// <summary>当点击的是背景的时候，位置应该就在手指的附近</summary>
        public Transform tipPos;
        /// <summary>显示点击背景提示的object</summary>
        private GameObject tipObject;

        /// <summary> 当前画面水平位置 [0, 1] </summary>
        [Range(0, 1f)]
        public float Position;
        /// <summary> 当前所见的屏幕宽度，占背景图宽度的比例，1表示可以看到整个图的水平范围 </summary>
        public float MoveRate = 1.0f;
        /// <summary> 滚动时的柔和时间 </summary>
        public float SmoothTime = 0.05f;
        /// <summary> 松手后的惯性幅度 </summary>
        public float Inertia = 10.0f;
        /// <summary> 松手后的惯性时间 </summary>
        public float InertiaTime = 0.3f;
        /// <summary> 设置位置时候的滚动速度 </summary>
        public float SetMoveSpeed = 1.5f;
        /// <summary> 容差值，挪动超过这个值才算真的拖动了 </summary>
        public float MoveTolerance = 2.0f;

        public GameObject menuBG = null;

        // bool 变量
        private bool isMoving = false;
        private bool isButtonDown = false;

        // 位置滚动 & 速度
        private float startInputPos = 0;
        private float lastInputPos = 0;
        private float velocity = 0.0f;
        private float inertiaVelocity = 0.0f;
        private float currentPosition = 0.0f;

        // 左边界、右边界
        private float leftBound = 0;
        private float rightBound = 0;
        private Ray tempRay;

        /// <summary> 背景滚动到目标位置后的回调 </summary>
        private Action onDone = null;
        /// <summary> 是否是因为设置位置引起的背景滚动 </summary>
        private bool setPos = false;

        /// <summary> 退出游戏时，缓存背景画面的位置 -1：未缓存 0-1：已被退出场景缓存的位置 </summary>
        public static float cachedPosition = -1.0f;

        public void ShowTipObject()
        {
            if (Game.UI.JoystickInputController.FocusableManager.TVMode)
                return;
            StartCoroutine(DelayShow());
        }

        IEnumerator DelayShow()
        {
            yield return new WaitForSeconds(0.3f);

            if (tipObject == null)
            {
                tipObject = GameObject.Instantiate(XPlugin.Update.UResources.Load<GameObject>("update/ngui/TipClick_BgMenu"), Vector3.zero, Quaternion.identity) as GameObject;

                tipObject.transform.parent = tipParentTF;
                tipObject.transform.localScale = new Vector3(100, 100, 1);
                tipObject.transform.localPosition = tipPos.localPosition;
            }
            if (tipObject != null)
                tipObject.SetActive(true);
        }

        public void HideTipObject()
        {
            if (tipObject != null)
            {
                tipObject.SetActive(false);
            }
        }

        /// <summary>
        /// 设置位置，带滚动效果或者直接调到指定点
        /// </summary>
        /// <param name="position">坐标比例值 [0, 1]</param>
        /// <param name="instant">是否直接设置</param>
        /// <param name="onDone">滚动位置之后的回调</param>
        public void SetPosition(float position, bool instant = true, Action onDone = null)
        {
            // 设定目标位置
            Position = Mathf.Clamp01(position);
            if (instant)
            {
                // 瞬间设置到目标位置
                currentPosition = Position;
                SetBackGroundPosition(currentPosition);
                if (onDone != null)
                    onDone();
            }
            else
            {
                // 滑动到目标位置
                setPos = true;
                this.onDone += onDone;
            }
        }

        /// <summary>
        /// 设置位置，带滚动效果或者直接调到指定点
        /// </summary>
        /// <param name="entranceType">目标点的类型</param>
        /// <param name="instant">是否直接设置</param>
        /// <param name="onDone">滚动位置之后的回调</param>
        public void SetPositionByTarget(EntranceType entranceType, float nguiX, bool instant = true, Action onDone = null)
        {
            float width = MainNGUICamera.instance.NguiWidth / Screen.width;
            nguiX = nguiX / width;
            float screenX = Screen.width / 2 + nguiX;
            Vector3 screenPoint = new Vector3(screenX, 0);
            var posInBK = BgCamera.ScreenToWorldPoint(screenPoint);
            posInBK = transform.InverseTransformPoint(posInBK);

            DisplayEntrance dEntrance = DisplayEntrance.GetEntrance(entranceType);
            Transform targetTF = dEntrance != null ? dEntrance.transform : null;
            ParallaxLayer parallax = null;
            Transform parentTF = targetTF;
            while (parentTF != null)
            {
                parentTF = parentTF.parent;
                if (parentTF != null && (parallax = parentTF.GetComponent<ParallaxLayer>()) != null)
                    break;
            }
            if (targetTF == null || parallax == null)
            {
                Debug.LogError("BackGroundMovement:SetPositionByTarget() EntranceType " + entranceType + " or its parent layer not found!");
                return;
            }
            //滚动之前，将当前位置归正
            if (currentPosition != Position)
            {
                Position = currentPosition;
            }

            // 计算目标相对屏幕中心的世界坐标偏差
            Vector3 targetPosInBK = transform.InverseTransformPoint(targetTF.position);
            // 计算Position的修改值
            float positionDistance = targetPosInBK.x - posInBK.x;
            positionDistance = positionDistance / parallax.Def.Speed;
            MoveByDistance(positionDistance);

            if (instant)
            {
                // 瞬间设置到目标位置
                currentPosition = Position;
                SetBackGroundPosition(currentPosition);
                if (onDone != null)
                    onDone();
            }
            else
            {
                // 滑动到目标位置
                setPos = true;
                this.onDone += onDone;
            }
        }

        public Vector3 getPositionByTarget(EntranceType entranceType)
        {
            DisplayEntrance dEntrance = DisplayEntrance.GetEntrance(entranceType);
            Vector3 targetTFPt = dEntrance.transform.position;
            Vector3 bkSceenPt = BgCamera.WorldToScreenPoint(targetTFPt);
            Vector3 ingguiPt = MainNGUICamera.instance.NguiCamera.cachedCamera.ScreenToWorldPoint(bkSceenPt);
            Vector3 result = HelpRootController.instance.transform.InverseTransformPoint(ingguiPt);
            return result;
        }

        void Awake()
        {
            instance = this;

            // 各图层初始化Def
            foreach (var layer in Layers)
                layer.Layer.Def = layer;
            // 缓存退出游戏前背景画面的位置
            if (Application.isPlaying)
            {
                if (cachedPosition < 0) // -1 ：未缓存 0-1：已被退出场景缓存的位置
                    cachedPosition = Position;
                else
                    Position = cachedPosition;
            }
            currentPosition = Position;
        }

        void Start()
        {
            if (AdjustBoundByScreen())
            {
                SetBackGroundPosition(currentPosition);
            }
        }

        void OnDestroy()
        {
            instance = null;
            // 缓存退出游戏前背景画面的位置
            if (Application.isPlaying && cachedPosition >= 0)
                cachedPosition = Position;
        }

        private void ShowMenuBG(bool isShow)
        {
            for (int i = 0; i < Layers.Length; i++)
            {
                Layers[i].Layer.gameObject.SetActive(!isShow);
            }
            menuBG.SetActive(isShow);
        }

        void Update()
        {
            // 主界面显示时，支持背景滚动
            if (Mathf.Abs(Position - currentPosition) > 0.001f)
            {
                if (setPos)
                {
                    // 程序调用SetPosition时使用固定速度滚动
                    float deltaDis = SetMoveSpeed * Time.unscaledDeltaTime;
                    float disRest = Position - currentPosition;
                    if (deltaDis >= Mathf.Abs(disRest))
                        currentPosition = Position;
                    else
                        currentPosition += Mathf.Sign(disRest) * deltaDis;
                }
                else if (isButtonDown)
                {
                    // 正在滑动中，使用初始滚动
                    currentPosition = Mathf.SmoothDamp(currentPosition, Position,
                        ref velocity, SmoothTime);
                }
                else
                {
                    // 松开之后，采用惯性滚动
                    currentPosition = Mathf.SmoothDamp(currentPosition, Position,
                        ref velocity, InertiaTime);
                }
                SetBackGroundPosition(currentPosition);
            }
            else
            {
                //设置位置到目标点
                currentPosition = Position;
                velocity = 0;
                setPos = false;

                SetBackGroundPosition(currentPosition);
                if (onDone != null)
                {
                    Action d = onDone;
                    onDone = null;
                    d();
                }
            }

            //没有菜单界面，只显示菜单背景图
            if (MenuBackGroundCamera.instance == null || 
                MainNGUICamera.instance.NguiCamera.enabled == false ||
                (MainNGUIController.Instance.CurrentMenuType != MenuType.Main) ||
                (MainNGUIController.Instance.CurrentDialogType != DialogType.None))
            {
                ShowMenuBG(true);
                return;
            }
            else
            {
                ShowMenuBG(false);
            }

            if (setPos)
                return;

            //当前值不变，检查输入事件
            //如果摄像机发射出的射线与UI模型碰撞，则不做状态判断
            if (!MainNGUICamera.instance.IfTouchUI() && Input.GetMouseButtonDown(0))
            {
                var v = MainNGUICamera.instance.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
                if (v.x > 0 && v.x < 1 && v.y > 0 && v.y < 1)
                {
                    StartMove();
                }
            }

            if (isButtonDown)
                Move();

            if (Input.GetMouseButtonUp(0) && isButtonDown)
            {
                EndMove();
            }
        }

        private void StartMove()
        {
            Position = currentPosition;
            startInputPos = Input.mousePosition.x;
            lastInputPos = Input.mousePosition.x;
            isButtonDown = true;
            velocity = 0.0f;
            inertiaVelocity = 0.0f;
            tempRay = BgCamera.ScreenPointToRay(Input.mousePosition);
        }

        private void Move()
        {
            // 响应点击并移动摄像机
            float inputPos = Input.mousePosition.x;
            if (!isMoving && Mathf.Abs(inputPos - startInputPos) > MoveTolerance)
                isMoving = true;

            float deltaPos = inputPos - lastInputPos;
            // 计算NGUI宽高和资源包图宽高比之后的结果
            deltaPos *= MainNGUICamera.instance.NguiWidth / Screen.width;
            deltaPos *= MoveRate;

            // 运动惯性速度为结束移动前的混合速度，速度用于计算松开后滚动的惯性
            float curSpeed = deltaPos / Time.unscaledDeltaTime;
            if (inertiaVelocity == 0.0f)
                inertiaVelocity = curSpeed;
            else
                inertiaVelocity = (inertiaVelocity + curSpeed) / 2;

            if (deltaPos != 0.0f)
            {
                lastInputPos = inputPos;
                // 修改目标到新的位置
                MoveByDistance(-deltaPos);
            }
        }

        private void EndMove()
        {
            if (isMoving)
            {
                // 结束匀速拖动后的惯性滑动
                MoveByDistance(inertiaVelocity == 0 ? 0 : -inertiaVelocity * Inertia);
                isMoving = false;
            }
            else
            {
                //没有移动时检查是否进入界面
                RaycastHit hit;
                //只有一层判断点击的图层
                if (Physics.Raycast(tempRay, out hit, 1000, (int)Game.LayerManager.ins.menuItem))
                {
                    var entrance = hit.collider.gameObject.GetComponent<DisplayEntrance>();
                    if (entrance != null)
                    {
                        entrance.Enter();
                    }
                }
            }

            isButtonDown = false;
        }

        /// <summary>
        /// 设置背景滚动到某一距离
        /// </summary>
        /// <param name="distance">滚动的距离(单位：世界坐标)，正数向左-负数向右</param>
        private void MoveByDistance(float distance)
        {
            Position = Mathf.Clamp01(Position + distance / (rightBound - leftBound));
        }

        private void SetBackGroundPosition(float position)
        {
            // 设置各图层位置
            for (int i = 0; i < Layers.Length; i++)
                Layers[i].Layer.SetPosition(leftBound, rightBound, position, Layers[i].Speed);
        }

        private bool AdjustBoundByScreen()
        {
            if (LeftAchor == null || RightAnchor == null || BgCamera == null)
                return false;

            Vector3 screenPoint = new Vector3(0, 0);
            var pos = BgCamera.ScreenToWorldPoint(screenPoint);
            pos = transform.InverseTransformPoint(pos);

            Vector3 anchor = LeftAchor.localPosition;
            // 计算屏幕边缘相对锚点的边界偏移
            float left = anchor.x - pos.x;

            screenPoint = new Vector3(Screen.width, 0);
            pos = BgCamera.ScreenToWorldPoint(screenPoint);
            pos = transform.InverseTransformPoint(pos);
            anchor = RightAnchor.localPosition;
            float right = anchor.x - pos.x;

            if (leftBound != left || rightBound != right)
            {
                leftBound = left;
                rightBound = right;
                return true;
            }
            return false;
        }
    }
}
