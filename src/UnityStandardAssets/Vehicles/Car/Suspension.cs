/*
 * Moves a suspension part along with its wheel. Each frame it sets its local position to its start
 * position plus how far the wheel's local position has moved from where it started, so a wheel
 * that rises 0.1 in local y raises this part's local y by 0.1.
 */
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class Suspension : MonoBehaviour
    {
        public GameObject wheel;

        private Vector3 m_TargetOriginalPosition;
        private Vector3 m_Origin;


        private void Start()
        {
            m_TargetOriginalPosition = wheel.transform.localPosition;
            m_Origin = transform.localPosition;
        }


        private void Update()
        {
            transform.localPosition = m_Origin + (wheel.transform.localPosition - m_TargetOriginalPosition);
        }
    }
}
