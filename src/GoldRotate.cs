/*
 * Spins the object about its local up axis by AnagleSpeed degrees per second.
 */
using UnityEngine;
using DG.Tweening;

public class GoldRotate : MonoBehaviour {

    public float AnagleSpeed;

    void FixedUpdate()
    {
        transform.Rotate(Vector3.up * AnagleSpeed * Time.deltaTime);
    }

}
