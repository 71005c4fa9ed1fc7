using System;
using UnityEngine;

 

[Serializable]
public class Sounds : MonoBehaviour
{
	public AudioClip touchSound;
	public AudioClip coinSound;
	
	public virtual void  PlayTouchSound (){
		audio.PlayOneShot(touchSound);
	}
	
	public virtual void  PlayCoinSound (){
		audio.PlayOneShot(coinSound);
	}
}
