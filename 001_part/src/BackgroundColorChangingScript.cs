using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Networking;
using System;

 

[Serializable]
public class BackgroundColorChangingScript : MonoBehaviour
{
	public float timeLeft = 0.0f;
	public Color targetColor;
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
		if (timeLeft <= Time.deltaTime){
			// transition complete
			// assign the target color
			gameObject.renderer.material.color = targetColor;
			
			// start a new transition
			targetColor = new Color(UnityEngine.Random.value,UnityEngine.Random.value,UnityEngine.Random.value);
			timeLeft = 2.0f;
		}
		
		else{
			renderer.material.color = Color.Lerp(renderer.material.color, targetColor, Time.deltaTime / timeLeft);
			timeLeft -= Time.deltaTime;
		}
	}
	
	public virtual void  Main (){
	}
}
