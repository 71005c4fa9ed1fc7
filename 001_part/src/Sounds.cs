/*
 * Plays the touch or coin clip once on this object's AudioSource, fetched anew at each call.
 */
using System;
using UnityEngine;

 

[Serializable]
public class Sounds : MonoBehaviour
{
	public AudioClip touchSound;
	public AudioClip coinSound;
	
	public virtual void  PlayTouchSound (){
		GetComponent<AudioSource>().PlayOneShot(touchSound);
	}
	
	public virtual void  PlayCoinSound (){
		GetComponent<AudioSource>().PlayOneShot(coinSound);
	}
}
