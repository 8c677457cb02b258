using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    /// <summary>
    /// Drives the car's Rigidbody forward along its facing, at up to the current car's speed.
    /// </summary>
    public class CarController : MonoBehaviour
    {
        [SerializeField] private float m_MaximumSteerAngle = 25;

        private float m_Topspeed;
        private float m_SteerAngle;

        public Rigidbody m_Rigidbody { get; private set; }

        public float CurrentSpeed
        {
            get { return m_Rigidbody.velocity.magnitude; }
        }

        public float CurrentSteerAngle
        {
            get { return m_SteerAngle; }
        }

        public void FN_Init()
        {
            m_Rigidbody = GetComponent<Rigidbody>();
            m_Topspeed = ConfigMgr.GetInstance().Racing_vehicle.configs[Singleton<LocalDataManager>.instance.LocalDataGet.CurCarId].speed;
        }

        /// <summary>
        /// accel 0..1 gives that share of the top speed; the foot brake and the handbrake take it
        /// down.
        /// </summary>
        public void Move(float steering, float accel, float footbrake, float handbrake)
        {
            m_SteerAngle = Mathf.Clamp(steering, -1, 1) * m_MaximumSteerAngle;
            float speed = m_Topspeed * Mathf.Clamp01(accel) * (1 - Mathf.Clamp01(footbrake)) * (1 - Mathf.Clamp01(handbrake));
            m_Rigidbody.velocity = transform.forward * speed;
        }
    }
}
