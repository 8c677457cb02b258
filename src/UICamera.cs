/*
 * Puts this camera 5 units behind the given transform along world −Z.
 */
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public void FN_SetPos(Transform transform)
    {
        // The parameter hides the inherited property, so this.transform means the camera.
        this.transform.position= transform.position - new Vector3(0,0,5);
    }
}
