/*
 * Returns its object to the shared pool once no camera renders it any longer.
 */
using UnityEngine;

public class OnBecameInVisibleReturnPool : MonoBehaviour {


    void OnBecameInvisible()
    {
        Debug.Log("回收");

        // 游戏回收
        GameObjectPool.GameObjectPoolInstance.FN_Return(gameObject);
    }

}
