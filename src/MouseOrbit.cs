/*
 * Orbits a camera around the Player-tagged object at a fixed distance. Each frame it eases the
 * rotation toward the configured angles, then places the camera at that distance behind the
 * target.
 */
using UnityEngine;

public class MouseOrbit : MonoBehaviour
{
    public float zoomMax;
    public float rotationX = 0.0f;
    public float rotationY = 0.0f;

    public GameObject target;
    private float distance= 0.0f;
    private float distanceLerp = 0.0f;
    private Vector3 position = Vector3.zero;
    private bool isActivated = false;
    private bool setupCamera = false;
    private Vector3 offset;
    private float smothing = 100;

    public void FN_Init()
    {
        // These use the same config entries, 2 and 3, that CameraController reads as height and
        // distance.
        zoomMax = ConfigMgr.GetInstance().Racing_global.configs[2].value;
        rotationX = ConfigMgr.GetInstance().Racing_global.configs[3].value;
        target = GameObject.FindWithTag(CommonDefine.TagNames.Player);
    }


    void LateUpdate()
    {
        if (target != null)
        {
            CalDistance();
        }
    }

    private void CalDistance()
    {
        distance = zoomMax;
        distanceLerp = distance;

        float playerVectorY = 0;
        Vector3 playerVectorAxis = Vector3.up;
        target.transform.rotation.ToAngleAxis(out playerVectorY, out playerVectorAxis);

        // Covers 30% of the remaining angle each frame, so how fast it settles depends on the
        // frame rate.
        Quaternion rotation = Quaternion.Slerp(transform.rotation,
                Quaternion.Euler(rotationX, rotationY, 0), 0.3f);

        Vector3 negDistance = new Vector3(0.0f, 0.0f, -distanceLerp);
        position = rotation * negDistance + target.transform.position;

        transform.rotation = rotation;
        // 100 × deltaTime reaches 1 for any frame of 0.01 s or longer, for example 2 at 0.02 s.
        // Lerp clamps it, so the camera snaps to position; only shorter frames give a partial
        // move.
        transform.position = Vector3.Lerp(transform.position, position, smothing * Time.deltaTime);

    }

}
