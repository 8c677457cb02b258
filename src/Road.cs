/*
 * Rotates the road piece about the Y axis by its config's angle, in degrees.
 */
using UnityEngine;

public class Road : MonoBehaviour
{
    //初始化道路对象
    public void FN_Init(Racing_wayConfig data)
    {
        transform.rotation = Quaternion.Euler(0, data.angle, 0);
    }
}
