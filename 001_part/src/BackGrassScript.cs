/*
 * Moves a grass piece rightwards each physics step at the speed taken from the GrassSpannerScript
 * on "BackGrassSpanner". It destroys the piece once its x passes 11.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Networking;

 

[Serializable]
public class BackGrassScript : MonoBehaviour
{
	public float moveSpeed;
	
	public BackGrassScript (){
		moveSpeed = 0.1f;
	}
	
	public virtual void  Start (){
		// Copying the speed from the spawner gives every piece the spawner's speed; this throws if
		// no object with that name exists.
		GrassSpannerScript grassSpannerScript = (GrassSpannerScript)GameObject.Find("BackGrassSpanner").GetComponent(typeof(GrassSpannerScript));
		
		moveSpeed = grassSpannerScript.moveSpeed;
	}
	
	public virtual void  FixedUpdate (){
		// A fixed offset per physics step rather than per second, so the speed is tied to the
		// fixed update rate.
		transform.Translate(new Vector3(moveSpeed,0,0));
		
		//Destroy the game object as it has passed out of the world
		if (transform.position.x > 11){
			Destroy(gameObject);
		}
	}
	
	public virtual void  Main (){
	}
}
