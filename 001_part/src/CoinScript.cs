/*
 * Moves a coin left at moveSpeed units per second and destroys it six seconds after Start. When
 * the player touches it, it plays the coin sound and spawns a particle effect. It then hides
 * itself by disabling its collider and renderer, leaving removal to the timed destroy.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Networking;

 

[Serializable]
public class CoinScript : MonoBehaviour
{
	public float moveSpeed;
	public MainGame mainGameScript;
	public Sounds sounds;
	public GameObject particles_coin;
	
	public CoinScript (){
		moveSpeed = 4;
	}
	
	public virtual void  Start (){
		
		Destroy(gameObject,6);
		// Requires scene objects named "MainGame" and "Sounds".
		mainGameScript = (MainGame)GameObject.Find("MainGame").GetComponent(typeof(MainGame));
		sounds = (Sounds)GameObject.Find("Sounds").GetComponent(typeof(Sounds));
		
	}
	
	public virtual void  Update (){
		// Scaled by frame time, so 4 means four units per second.
		transform.Translate(new Vector3(-moveSpeed*Time.deltaTime,0,0));
	}
	
	public virtual void  OnTriggerEnter2D ( Collider2D  other  ){
		
		if (other.gameObject.tag == "Player"){
			sounds.PlayCoinSound();
			
			Instantiate(particles_coin,transform.position,Quaternion.identity);
			
			// Disabling the collider stops the trigger from firing again for the same coin.
			GetComponent<Collider2D>().enabled = false;
			GetComponent<Renderer>().enabled = false;
		}
	}
	
	public virtual void  Main (){
	}
}
