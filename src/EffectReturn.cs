/*
 * Hands this effect object back to the pool once every child ParticleSystem has stopped. The check
 * runs every frame, so an object with no particle systems is returned on its first Update.
 */
using UnityEngine;

public class EffectReturn : MonoBehaviour
{
    private ParticleSystem[] particleSystems;
    void Start()
    {
        particleSystems= GetComponentsInChildren<ParticleSystem>();
       
      }

    void Update()
    {
        bool value = true;
        foreach (ParticleSystem p in particleSystems)
        {
            if (!p.isStopped)
            {
                value = false;
            }
        }
        if (value)
        {

            GameObjectPool.GameObjectPoolInstance.FN_Return(gameObject);
        }
    }
}
