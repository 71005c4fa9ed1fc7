/*
 * Destroys its own game object once the attached AudioSource's clip has had time to play through
 * once.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Networking;

 

[Serializable]
public class AudioDestroy : MonoBehaviour
{
	public virtual void  Start (){
		// Needs an AudioSource with a clip on the same object, because the clip length is the
		// delay.
		Destroy(gameObject,GetComponent<AudioSource>().clip.length);
	}
	
	public virtual void  Main (){
	}
}
