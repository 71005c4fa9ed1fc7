/*
 * Polls Unity's reachability every checkInterval seconds. It mirrors the result into the
 * "InternetConnection" preference as 0 for offline or 1 for carrier or LAN, so other scenes can
 * read the last known state.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Networking;

 

[Serializable]
public class CheckInternetConnection : MonoBehaviour
{
	public NetworkReachability  internetReachability;
	
	//Amount of time between check
	public int checkInterval;
	
	public CheckInternetConnection (){
		//Time between checks
		checkInterval = 3;
	}
	
	public virtual void  Start (){
		// The first check runs after 0.1 s; changing checkInterval later does not change the rate.
		InvokeRepeating("CheckInternet",0.1f,checkInterval);
	}
	
	public virtual void  CheckInternet (){
		
		internetReachability = Application.internetReachability;
		
		Debug.Log("Network: "+internetReachability);
		
		if (internetReachability == NetworkReachability.NotReachable) {
			PlayerPrefs.SetInt("InternetConnection",0);
		}

		else if (internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork
		      || internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ) {
			PlayerPrefs.SetInt("InternetConnection",1);
		}
	}
	
	public virtual void  Main (){
		
	}
}
