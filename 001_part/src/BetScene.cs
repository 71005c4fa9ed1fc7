/*
 * Lets the player choose a stake with an on-screen slider, shows the stake and its doubled prize,
 * and routes taps on named 2D buttons to other scenes. The stake is held only in the "betAmount"
 * preference. OnGUI writes that preference, and the self-repeating UpdateText reads it every 0.2
 * seconds. Starting a match requires internet reachability and enough coins in "totalCash";
 * otherwise a warning object is shown. Escape returns to the main menu.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Networking;

 

[Serializable]
public class BetScene : MonoBehaviour
{
	public Sounds sounds;
	public GameObject noMoney;
	public GameObject noInternet;
	public TextMesh totalCashText;
	public GameObject[] buttons;
	public TextMesh betText;
	public TextMesh winPrizeText;
	public GUISkin guiSkin;
	/// <summary>
	/// Slider position from 1 to 7; each step up multiplies the stake by ten.
	/// </summary>
	private int hSliderValue = 0;
	
	public virtual void  Awake (){
		PlayerPrefs.SetInt("betAmount",0);
		
		// Counts visits to this scene, kept across sessions in preferences.
		PlayerPrefs.SetInt("BetSceneEntered", PlayerPrefs.GetInt("BetSceneEntered") + 1);
		
		// Starts the text refresh, which reschedules itself.
		UpdateText();
		
		//Make sure time scale is 1
		Time.timeScale = 1;
		
		sounds = (Sounds)GameObject.Find("Sounds").GetComponent(typeof(Sounds));
		
		// Default stake, matching slider position 1.
		PlayerPrefs.SetInt("betAmount",10);	
		
		totalCashText.text = "Your Coins : "+PlayerPrefs.GetInt("totalCash");
	}
	
	public virtual void  Start (){
	
		Time.timeScale = 1;
	
		//Track the start of the level on Flurry.
		if(GameObject.Find("FlurryPersistantObject")){
			GameObject.Find("FlurryPersistantObject").BroadcastMessage("TrackEvent","Player Entered BetScene");
		}
	}
	
	public virtual void  OnGUI (){
		GUI.skin = guiSkin;
		// The float slider value is truncated to int, e.g. 3.8 becomes 3, which maps to a stake of
		// 1000.
		hSliderValue = (int)GUI.HorizontalSlider(new Rect(150, Screen.height/2, Screen.width - 300, 100), hSliderValue, 1, 7);	
		
		if (hSliderValue == 1){
			PlayerPrefs.SetInt("betAmount",10);	
		}
		
		else if (hSliderValue == 2){
			PlayerPrefs.SetInt("betAmount",100);	
		}
		
		else if (hSliderValue == 3){
			PlayerPrefs.SetInt("betAmount",1000);	
		}
		
		else if (hSliderValue == 4){
			PlayerPrefs.SetInt("betAmount",10000);	
		}
		
		else if (hSliderValue == 5){
			PlayerPrefs.SetInt("betAmount",100000);	
		}
		
		else if (hSliderValue == 6){
			PlayerPrefs.SetInt("betAmount",1000000);	
		}
		
		else if (hSliderValue == 7){
			PlayerPrefs.SetInt("betAmount",10000000);	
		}
		
	}
	
	public virtual void  UpdateText (){
		var betAmount = PlayerPrefs.GetInt("betAmount");
		
		betText.text = ""+betAmount;
		
		// The prize shown is always twice the current stake.
		winPrizeText.text = ""+2*betAmount;
		
		// Reschedules itself, so both texts refresh every 0.2 s for the life of this object.
		Invoke("UpdateText", 0.2f);
		
	}
	
	public virtual void  Update (){
		//check if the left mouse has been pressed down
		if(Input.GetMouseButtonDown(0))
		{			//cast a ray from the mouse click position
			// Casts a ray from the click through the camera; Physics2D.GetRayIntersection then
			// finds the 2D collider under it, and hit.collider is null when nothing is hit.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			//assign the result of the raycast to the variable hit
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
			
			//if hit then do something below
			if(hit.collider!=null && hit.collider.transform.name == "PlayGameButton")
			{	sounds.PlayTouchSound();
				
				// Connectivity is checked before coins, so an offline player sees the internet
				// warning even when they have enough coins.
				if (Application.internetReachability == NetworkReachability.NotReachable){
					NoInternet();
				}
				
				else if (PlayerPrefs.GetInt("totalCash") >= PlayerPrefs.GetInt("betAmount")){
					
					sounds.PlayTouchSound();
					
					//Track the bet amount on Flurry.
					if(GameObject.Find("FlurryPersistantObject")){
						GameObject.Find("FlurryPersistantObject").BroadcastMessage("TrackEvent","BetAMount:"+PlayerPrefs.GetInt("betAmount"));
					}
					
					// Coins are only compared with the stake here; nothing is deducted before the
					// multiplayer scene loads.
					Application.LoadLevel("acc_multiplayerOnline");
				}
				
				else {
					NoMoney();
				}
			}
			
			else if (hit.collider!=null && hit.collider.transform.name == "MainMenuButton"){
				
				sounds.PlayTouchSound();
				
				Application.LoadLevel("acc_mainMenuScene");
			}
			
			else if (hit.collider!=null && hit.collider.transform.name == "GetMoreCashButton"){
				
				sounds.PlayTouchSound();
				
				Application.LoadLevel("acc_StoreScene");
			}
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("acc_mainMenuScene");
		}
	}
	
	public virtual void  NoMoney (){
		noMoney.SetActive(true);
		// Hides the warning again after one second.
		Invoke("NoMoneySetActiveFalse", 1);
	}
	
	public virtual void  NoMoneySetActiveFalse (){
		noMoney.SetActive(false);
	}
	
	public virtual void  NoInternet (){
		noInternet.SetActive(true);
		// After 1.5 s the follow-up leaves for the main menu instead of just hiding the warning.
		Invoke("NoInternetSetActiveFalse",1.5f);
	}
	
	public virtual void  NoInternetSetActiveFalse (){
		Application.LoadLevel("acc_mainMenuScene");
	}
	
	/// <summary>
	/// Turns off each button's Collider2D so the raycast in Update stops hitting them; every entry
	/// needs a Collider2D.
	/// </summary>
	public virtual void  DisableAllColliders (){
		for (var x = 0; x < buttons.Length; x++){
			buttons[x].GetComponent<Collider2D>().enabled = false;
		}
	}
	
	public virtual void  Main (){
	}
}
