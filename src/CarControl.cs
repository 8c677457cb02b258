/*
 * Moves a transform forward each frame at the speed in Racing_global configs[1], in world units
 * per second. It turns the transform about the vertical axis at 60 degrees per second while A or D
 * is held.
 */
using UnityEngine;

public class CarControl : MonoBehaviour
{
    private float Spend;
    // Use this for initialization
    void Start()
    {

    }
    public void FN_Init(float spend)
    {
        Spend = spend;
    }
    // Update is called once per frame
    void Update()
    {
        transform.Translate(transform.forward * Time.deltaTime * ConfigMgr.GetInstance().Racing_global.configs[1].value, Space.World);
        if (Input.GetKey(KeyCode.A))
        {
            transform.Rotate(-Vector3.up * 60 * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.D))
        {
            transform.Rotate(Vector3.up * 60 * Time.deltaTime);
        }
    }
}
