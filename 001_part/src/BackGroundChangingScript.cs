/*
 * Picks one of four sprites at random when the object starts and assigns it to the object's
 * SpriteRenderer. Nothing changes after Start.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Networking;

 

[Serializable]
public class BackGroundChangingScript : MonoBehaviour
{
	public Sprite newSprite1;
	public Sprite newSprite2;
	public Sprite newSprite3;
	public Sprite newSprite4;
	public int randomno;
	
	public virtual void  Start (){
		// Integer Range excludes the upper bound, so randomno is 1 to 4.
		randomno = UnityEngine.Random.Range(1,5);
		// Each value from 1 to 4 maps to its own sprite; the final fallback branch also uses
		// newSprite1.
		if (randomno == 1){
			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = newSprite1;
		}
		
		else if (randomno == 2){
			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = newSprite2;
		}
		
		else if (randomno == 3){
			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = newSprite3;
		}
		
		else if (randomno == 4){
			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = newSprite4;
		}
		
		else{
			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = newSprite1;
		}
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  Main (){
	}
}
