/*
 * Damages the car through the CarCollider found above the entering car-tagged collider's parent.
 */
using UnityEngine;

public class RoadBackCollider : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == CommonDefine.TagNames.Car)
        {
            other.transform.parent.GetComponentInParent<CarCollider>().FN_GetDamage();
        }
    }

}
