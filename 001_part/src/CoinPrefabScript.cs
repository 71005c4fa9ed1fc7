using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Networking;

 

[Serializable]
public class CoinPrefabScript : MonoBehaviour
{
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;
	
	//Place the coin at a new random position
	
	public virtual void  Awake (){
		// Placed within the inspector bounds in Awake, before its first frame.
		transform.position = 	new Vector3(UnityEngine.Random.Range(minX,maxX),UnityEngine.Random.Range(minY,maxY),transform.position.z);
	}
	
	public virtual void  Update (){
	}
	
	//Move the coin to a new random position when it has touched the Player
	
	public virtual void  OnTriggerEnter2D ( Collider2D  other  ){
		
		if (other.gameObject.tag == "Player"){
			// A collected coin is reused by jumping to a new random spot instead of being
			// destroyed.
			transform.position = 	new Vector3(UnityEngine.Random.Range(minX,maxX),UnityEngine.Random.Range(minY,maxY),transform.position.z);
		}
	}
	
	public virtual void  Main (){
	}
}
