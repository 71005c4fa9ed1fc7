/*
 * Scrolls the object left by moveSpeed each physics step. Once its x reaches endPoint, it snaps x
 * back to startPoint, which makes the background loop.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Networking;

 

[Serializable]
public class BackGroundMoveScript : MonoBehaviour
{
	public float moveSpeed;
	public float endPoint;
	public float startPoint;
	
	public BackGroundMoveScript (){
		moveSpeed = 0.1f;
	}
	
	public virtual void  Start (){		
	}
	
	public virtual void  FixedUpdate (){		
		transform.Translate(new Vector3(-moveSpeed,0,0));
		
		// Uses <= so an exact hit also wraps; only x is reset, while y and z are kept.
		if (transform.position.x <= endPoint){
			Vector3 position = transform.position;
			position.x = startPoint;
			transform.position = position;
		}
	}
	
	public virtual void  Main (){
	}
}
