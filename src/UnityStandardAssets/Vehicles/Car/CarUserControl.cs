/*
 * Turns the car according to the player's chosen control scheme, read from LocalDataManager as
 * CurOperation. In joystick mode an absolute heading arrives through OnSendCarTargetAnagle and the
 * rigidbody eases toward it. In click mode a heading is built up from held A/D keys and from
 * left/right flags sent with OnSendCarMoveDatat. Listeners are added in Start and removed in
 * OnDestroy. CarManager calls FN_Rest right after instantiating, after Awake but before Start,
 * which sets AnagleSpeed, the scale of every turn.
 */
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    [RequireComponent(typeof (CarController))]
    public class CarUserControl : MonoBehaviour
    {
        public enum CarOperationType
        {
            Type_Erro = -1,
            Type_ByJoystick = 0,
            Type_ByOnClick = 1
        }

        CarController m_Car; // the car controller we want to use
        private CarCollider m_carCollider;
        /// <summary>
        /// Heading in degrees requested in joystick mode.
        /// </summary>
        private float TargetAnagle;
        private float m_SteerSensitivity = 0.03f;
        public float AnagleSpeed;
        private Quaternion newRotation;
        private Quaternion targetRotation;
        private bool isLeft;
        private bool isRight;
        /// <summary>
        /// Heading in degrees built up in click mode. It is never wrapped, which Quaternion.Euler
        /// accepts.
        /// </summary>
        private float CarRotateAnagle;
        public CarOperationType curOperation;
		private void Awake()
		{
            m_Car = GetComponent<CarController>();
            m_carCollider = GetComponent<CarCollider>();
		}

        private void Start()
		{
            FN_Init();
		}

		#region 初始化方法--------------------------------
		void FN_Init()
		{
            FN_Register();
            m_Car.FN_Init();
		}

        public void FN_Rest(Racing_vehicleConfig data)
		{
            // The saved int is cast straight to the enum. Values other than -1, 0 and 1 match no
            // case in FixedUpdate, so the car is not turned.
            curOperation = (CarOperationType)Singleton<LocalDataManager>.instance.LocalDataGet.CurOperation;
            if (curOperation == CarOperationType.Type_ByJoystick)
            {
                // Example: configs[4] at 150 and an angular_velocity of 80 give 1.5 × 0.8 = 1.2.
                AnagleSpeed = ConfigMgr.GetInstance().Racing_global.configs[4].value / 100f * (data.angular_velocity / 100f);
            }
            else
            {
                AnagleSpeed = ConfigMgr.GetInstance().Racing_global.configs[5].value / 100f * (data.angular_velocity /100f);
            }
		}

        public void FN_SetMoveData(GameEventMessage msg)
		{
            // The cast throws InvalidCastException if the event carries a different message type.
            GameLogicFloatEventMessage message = (GameLogicFloatEventMessage)msg;
            TargetAnagle = message.value;

		}

        public void FN_SetMoveData2(GameEventMessage msg)
		{
            GameLogicTwoBoolEventMessage message = (GameLogicTwoBoolEventMessage)msg;
            isLeft = message.value1;
            isRight = message.value2;
		}

        void FN_InitCarOperation(GameEventMessage msg)
        {
            curOperation = (CarOperationType)Singleton<LocalDataManager>.instance.LocalDataGet.CurOperation;
        }
		#endregion

		#region 注册方法-----------------------------------
		void FN_Register()
		{
            GameListenerManager.instance.AddEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, 
                                                             GameEvent.OnSendCarTargetAnagle,
                                                             FN_SetMoveData);

            GameListenerManager.instance.AddEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, 
                                                             GameEvent.OnSendCarMoveDatat,
                                                             FN_SetMoveData2);

		}

        void FN_Cancle()
		{
            GameListenerManager.instance.RemoveEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, 
                                                             GameEvent.OnSendCarTargetAnagle, 
                                                             FN_SetMoveData);

            GameListenerManager.instance.RemoveEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, 
                                                             GameEvent.OnSendCarMoveDatat, 
                                                             FN_SetMoveData2);
		}
		#endregion

		#region 移除方法--------------------------------
        /// <summary>
        /// Removing the handlers here stops events from reaching a car that CarCollider has
        /// destroyed.
        /// </summary>
        private void OnDestroy()
		{
            FN_Cancle();
		}
		#endregion

		#region Operation方法-----------------------------
        void FN_Operation1()
		{
            targetRotation = Quaternion.Euler(0, TargetAnagle, 0);
            // The Slerp fraction applies per step and is not an angle. With AnagleSpeed at 1.2 and
            // a 0.02 s step, t is 0.036, so the car covers 3.6% of the remaining turn each step
            // and slows as it nears the target.
            newRotation = Quaternion.Slerp(m_Car.m_Rigidbody.rotation, targetRotation, AnagleSpeed * 1.5f * Time.deltaTime);
            m_Car.m_Rigidbody.MoveRotation(newRotation);
		}

        void FN_Operation2(bool isleft,bool isRight)
		{
            // With neither button held, this adds no second rotation in the step.
            if (!isleft && !isRight) return;
            if (isleft)
            {
                // Buttons turn at AnagleSpeed × 100 degrees per second, faster than the keyboard's
                // × 80. With AnagleSpeed at 1.2 that is 120 against 96 degrees per second.
                CarRotateAnagle -= AnagleSpeed * 100f * Time.deltaTime;
            }
            if (isRight)
            {
                CarRotateAnagle += AnagleSpeed * 100f * Time.deltaTime;
            }
            targetRotation = Quaternion.Euler(0, CarRotateAnagle, 0);
            newRotation = Quaternion.Slerp(m_Car.m_Rigidbody.rotation, targetRotation, AnagleSpeed * 1.8f * Time.deltaTime);
            m_Car.m_Rigidbody.MoveRotation(newRotation);
		}


		#endregion

		void FixedUpdate()
        {
            // pass the input to the car!
            float steerangle = Mathf.Clamp(TargetAnagle * m_SteerSensitivity, -1, 1) * Mathf.Sign(m_Car.CurrentSpeed);
            float h = Input.GetAxis("Horizontal");
            float v = Input.GetAxis("Vertical");
            float handbrake = Input.GetAxis("Jump");
            // The inputs here are fixed apart from the Jump axis in the last argument. Turning is
            // done below by rotating the rigidbody directly, not through Move.
            m_Car.Move(0, 1, 0, handbrake);

            switch (curOperation)
            {
                case CarOperationType.Type_Erro:
                    break;

                case CarOperationType.Type_ByJoystick:
                    FN_Operation1();
                    break;

                case CarOperationType.Type_ByOnClick:
                    // Keys and buttons both add into CarRotateAnagle, so holding both turns
                    // faster.
                    if (Input.GetKey(KeyCode.A))
                    {
                        CarRotateAnagle -= AnagleSpeed * 80f * Time.deltaTime;
                    }
                    if (Input.GetKey(KeyCode.D))
                    {
                        CarRotateAnagle += AnagleSpeed * 80f * Time.deltaTime;
                    }
                    targetRotation = Quaternion.Euler(0, CarRotateAnagle, 0);
                    newRotation = Quaternion.Slerp(m_Car.m_Rigidbody.rotation, targetRotation, AnagleSpeed * 1.8f * Time.deltaTime);
                    m_Car.m_Rigidbody.MoveRotation(newRotation);

                    FN_Operation2(isLeft,isRight);
                    break;
            }
        }
    }
}
