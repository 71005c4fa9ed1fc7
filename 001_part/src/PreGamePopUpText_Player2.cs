/*
 * Sets this object's TextMesh to Player 2's tap prompt when the scene starts.
 */
using System;
using UnityEngine;
[Serializable]
public class PreGamePopUpText_Player2 : MonoBehaviour
{
    public virtual void Start()
    {
        ((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = "Player 2 \n Tap here ";
    }
}
