/*
 * Moves a bird left at a random speed and scale. When it passes endPosition, it goes back to
 * startPosition at a new random height with a fresh size and speed. One object therefore loops
 * indefinitely.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Networking;

 

[Serializable]
public class BirdsMoveScript : MonoBehaviour
{
	private float randomSize;
	private float moveSpeed;
	public float minSize;
	public float maxSize;
	public float minSpeed;
	public float maxSpeed;
	public float endPosition;
	public float startPosition;
	public float minYpos;
	public float maxYpos;
	
	public virtual void  Start (){
		
		randomSize = UnityEngine.Random.Range(minSize,maxSize);
		moveSpeed = UnityEngine.Random.Range(minSpeed,maxSpeed);
		
	}
	
	public virtual void  Update (){
		// Reapplied every frame, so a new randomSize shows right after a wrap.
		transform.localScale = new Vector3(randomSize,randomSize,1);
		// Movement is per second, scaled by frame time.
		float newX = transform.position.x - Time.deltaTime*moveSpeed;
		Vector3 position = transform.position;
		position.x = newX;
		transform.position = position;
		
		if (transform.position.x < endPosition){
			// The new height comes from the fixed range -3 to 4.5, not from minYpos and maxYpos.
			float newY = UnityEngine.Random.Range(-3f,4.5f);
			position = transform.position;
			position.y = newY;
			transform.position = position;
			
			position = transform.position;
			position.x = startPosition;
			transform.position = position;
			
			randomSize = UnityEngine.Random.Range(minSize,maxSize);
			// Size and speed are redrawn on each wrap, so every pass looks different.
			moveSpeed = UnityEngine.Random.Range(minSpeed,maxSpeed);
		}
	}
	
	public virtual void  Main (){
	}
}
