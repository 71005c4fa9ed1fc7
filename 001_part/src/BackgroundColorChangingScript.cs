/*
 * Fades the Renderer's material color toward a random target over about two seconds, then picks a
 * new random target and repeats.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Networking;

 

[Serializable]
public class BackgroundColorChangingScript : MonoBehaviour
{
	public float timeLeft = 0.0f;
	public Color targetColor;
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
		// When less than one frame of time remains, the color snaps to the target instead of
		// lerping; since timeLeft starts at 0, the first frame snaps straight to the default
		// target.
		if (timeLeft <= Time.deltaTime){
			// transition complete
			// assign the target color
			gameObject.GetComponent<Renderer>().material.color = targetColor;
			
			// start a new transition
			targetColor = new Color(UnityEngine.Random.value,UnityEngine.Random.value,UnityEngine.Random.value);
			timeLeft = 2.0f;
		}
		
		else{
			// The lerp fraction deltaTime/timeLeft grows as timeLeft shrinks, e.g. 0.02/2 = 1% at
			// the start, rising toward 100% near the end, so the color arrives roughly on
			// schedule.
			GetComponent<Renderer>().material.color = Color.Lerp(GetComponent<Renderer>().material.color, targetColor, Time.deltaTime / timeLeft);
			timeLeft -= Time.deltaTime;
		}
	}
	
	public virtual void  Main (){
	}
}
