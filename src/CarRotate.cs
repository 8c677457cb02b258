/*
 * Spins its object about the vertical axis at AngleSpeed degrees per second of physics time.
 */
using UnityEngine;

public class CarRotate : MonoBehaviour
{
    public float AngleSpeed;

    void FixedUpdate()
    {
        transform.Rotate(Vector3.up * AngleSpeed * Time.deltaTime);
    }
}
