/*
 * Sets this object's TextMesh to Player 1's tap prompt when the scene starts.
 */
using System;
using UnityEngine;

[Serializable]
public class PreGamePopUpText_Player1 : MonoBehaviour
{
    public virtual void Start()
    {
        ((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = "Player 1 \n Tap Here";
    }
}
