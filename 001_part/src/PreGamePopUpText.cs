/*
 * Sets this object's TextMesh to the pre-game tap instruction when the scene starts.
 */
using System;
using UnityEngine;
[Serializable]
public class PreGamePopUpText : MonoBehaviour
{
    public virtual void Start()
    {
        ((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text =
            "tap on Screen to jump";
    }

    public virtual void Update()
    {
    }
}
