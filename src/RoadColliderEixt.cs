/*
 * When a Car-tagged collider leaves this trigger, an OnBecameInVisibleReturnPool component is
 * added to the trigger's grandparent object.
 */
using UnityEngine;

public class RoadColliderEixt : MonoBehaviour
{
    private void OnTriggerExit(Collider other)
    {
        if(other.tag == CommonDefine.TagNames.Car)
        {
            transform.parent.parent.gameObject.AddComponent<OnBecameInVisibleReturnPool>();
        }
    }
}
