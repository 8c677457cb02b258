using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class SkidTrail : MonoBehaviour
    {
        [SerializeField] private float m_PersistTime; // How long before the skid marks vanish after leaving the ground.
        

        /// <summary>
        /// This polls once per frame and needs transform.parent to stay set. Destroy is reissued
        /// every frame until it takes effect.
        /// </summary>
        private IEnumerator Start()
        {
            while (true)
            {
                yield return null;

                if (transform.parent.parent == null)
                {
                    // we have become detachd from the parent, i.e. we've left the ground
                    Destroy(gameObject, m_PersistTime);
                }
            }
        }
    }
}
