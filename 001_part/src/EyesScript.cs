/*
 * Plays the object's Animation once after a random delay of up to two seconds, so copies start at
 * different times.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Networking;

 

[Serializable]
public class EyesScript : MonoBehaviour
{
	//Variables
	//########################################################
	
	public float waitFor;
	
	// Use this for initialization
	
	public virtual void  Start (){
		// Float Range, so any delay from 0 to 2 seconds is possible.
		waitFor = UnityEngine.Random.Range(0f, 2f);
		
		StartCoroutine(RandomTime());
	}
	
	// Update is called once per frame
	
	public virtual void  Update (){
	}
	
	public virtual IEnumerator  RandomTime (){
		// WaitForSeconds counts scaled time, so a time scale of 0 holds the animation back.
		yield return new WaitForSeconds(waitFor);
		GetComponent<Animation>().Play();
	}
	
	public virtual void  Main (){
	}
}
