using UnityEngine;

/// <summary>
/// Shakes the main camera around where it stands, then puts it back.
/// </summary>
public class ShakeCamera : MonoBehaviour
{
    private float m_time;
    private float m_strength;
    private float m_interval;
    private float m_timer;
    private Vector3 m_origin;

    /// <summary>
    /// Shakes Camera.main for time seconds, by up to strength units, rate times a second.
    /// </summary>
    public static void shakeCamera(float time, float strength, float rate)
    {
        Camera camera = Camera.main;
        if (camera == null)
            return;
        ShakeCamera shake = camera.GetComponent<ShakeCamera>();
        if (shake == null)
            shake = camera.gameObject.AddComponent<ShakeCamera>();
        else if (shake.m_time > 0)
            shake.transform.position = shake.m_origin;
        shake.m_origin = camera.transform.position;
        shake.m_time = time;
        shake.m_strength = strength;
        shake.m_interval = 1f / rate;
        shake.m_timer = 0;
    }

    void LateUpdate()
    {
        if (m_time <= 0)
            return;
        m_time -= Time.deltaTime;
        if (m_time <= 0)
        {
            transform.position = m_origin;
            return;
        }
        m_timer -= Time.deltaTime;
        if (m_timer <= 0)
        {
            transform.position = m_origin + Random.insideUnitSphere * m_strength;
            m_timer = m_interval;
        }
    }
}
