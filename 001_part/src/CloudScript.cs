/*
 * Drifts a cloud left at a random speed and scale picked once in Start. When its x drops below -6,
 * it moves to x 6 at a new random height. Size and speed stay the same across wraps.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Networking;

 

[Serializable]
public class CloudScript : MonoBehaviour
{
	public float randomSize;
	public float moveSpeed;
	
	public virtual void  Start (){
		
		randomSize = UnityEngine.Random.Range(2f,4f);
		moveSpeed = UnityEngine.Random.Range(1f,1.5f);
		
	}
	
	public virtual void  Update (){
		// Scale is applied every frame but never changes after Start.
		transform.localScale = new Vector3(randomSize,randomSize,1);
		float newX = transform.position.x - Time.deltaTime*moveSpeed;
		Vector3 position = transform.position;
		position.x = newX;
		transform.position = position;
		
		if (transform.position.x < -6){
			// The new height is drawn from -3 to 4.5 before x is reset to the fixed 6.
			float newY = UnityEngine.Random.Range(-3f,4.5f);
			position = transform.position;
			position.y = newY;
			transform.position = position;
			
			int resetX = 6;
			position = transform.position;
			position.x = resetX;
			transform.position = position;
		}
	}
	
	public virtual void  Main (){
	}
}
