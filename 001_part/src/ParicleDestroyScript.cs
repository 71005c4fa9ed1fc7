/*
 * Destroys its own GameObject destroyTime seconds after Start.
 */
using System;
using UnityEngine;

[Serializable]
public class ParicleDestroyScript : MonoBehaviour
{
    public float destroyTime;
    public ParicleDestroyScript()
    {
        // 1 second by default. A value serialized in the Inspector replaces this one.
        this.destroyTime = 1;
    }

    public virtual void Start()
    {
        Destroy(gameObject, destroyTime);
    }
}
