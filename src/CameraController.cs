/*
 * Keeps the camera behind and above a tagged player object. FN_Init places the camera at a fixed
 * start pose, reads distance and height from config and subscribes to Type_CameraInit; the target
 * is only found when that event arrives. From then on LateUpdate snaps x and z to the target each
 * frame, eases only the height toward it, and aims the camera at the target. OnDestroy removes the
 * subscription.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Null until Type_CameraInit is handled; LateUpdate does nothing while it is null.
    /// </summary>
    public Transform target;
    [SerializeField]
    private float distance;

    [SerializeField]
    private float height;
    [SerializeField]
    private float heightDamping= 2.0f;
    [SerializeField]
    private float rotationDamping= 3.0f;
    private void OnDestroy()
    {
        // A new delegate built from the same instance and method compares equal to the one added
        // in FN_Register, so Delegate.Remove can detach it.
        FN_Cancel();
    }

    void FN_Register()
    {
        GameListenerManager.instance.AddEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicEventType.GameEventType.Type_CameraInit, new onEventListener<GameEventMessage>(FN_InitCameraInit));
    }
    void FN_Cancel()
    {
        GameListenerManager.instance.RemoveEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicEventType.GameEventType.Type_CameraInit, new onEventListener<GameEventMessage>(FN_InitCameraInit));
    }
    void FN_InitCameraInit(GameEventMessage msg)
    {
        FN_SetCameraPostion();
        // Config is read again before the target is looked up, so values changed since FN_Init
        // take effect.
        target = GameObject.FindWithTag(CommonDefine.TagNames.Player).transform;
    }
    public void FN_Init()
    {
        transform.position = new Vector3(0, 30, -19.37f);
        transform.rotation = Quaternion.Euler(60, 0, 0);
        FN_SetCameraPostion();
        FN_Register();
        // Cleared after subscribing, so the camera holds the fixed start pose until
        // Type_CameraInit is dispatched.
        target = null;
    }
    void FN_SetCameraPostion()
    {
        // Config entry 3 is the horizontal offset and entry 2 the height; MouseOrbit reads the
        // same two entries.
        distance = ConfigMgr.GetInstance().Racing_global.configs[3].value;
        height = ConfigMgr.GetInstance().Racing_global.configs[2].value;
    }
    void LateUpdate()
    {
        if (!target )
            return;
        
        float wantedHeight= target.position.y + height;

        float currentHeight = transform.position.y;

        // Example: heightDamping 2 and deltaTime 0.02 give t = 0.04; from height 30 toward a
        // wanted 10 that is 30 + (10 − 30) × 0.04 = 29.2.
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            // With t = 1 the lerp returns target.position exactly, so x and z follow with no
            // smoothing.
            transform.position = Vector3.Lerp(transform.position, target.position, 1);
            // The offset is along world −Z, not the target's facing, so the camera does not swing
            // round when the target turns.
            transform.position -= Vector3.forward* distance;
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
        transform.LookAt(target);

    }

}
