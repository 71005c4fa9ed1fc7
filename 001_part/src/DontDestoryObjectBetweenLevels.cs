/*
 * Keeps the game object this component sits on alive across scene loads by marking it in Awake.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Networking;

 

[Serializable]
public class DontDestoryObjectBetweenLevels : MonoBehaviour
{
	public virtual void  Awake (){
		// Marks the whole object, so its components and children carry over with it.
		DontDestroyOnLoad(transform.gameObject);
	}
	
	public virtual void  Main (){
	}
}
