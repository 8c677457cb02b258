/*
 * When a Car-tagged collider enters this trigger, RoadManager.Instance appends one more road
 * piece.
 */
using UnityEngine;

public class RoadColliderEnter : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == CommonDefine.TagNames.Car)
        {
            RoadManager.Instance.FN_DynamicCreate();
        }
    }
}
