/*
 * Shows a "finding a match" message, waits a random time, then displays a randomly generated
 * player number as the opponent. That number is saved to the "Player2No" preference and shown in
 * the multiplayer game's second score label. After that the finding-a-match graphic is hidden, the
 * timer object is shown and the message is cleared. Awake gathers the references and picks the
 * wait, and Start runs the sequence as a coroutine.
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
public class FindingAPlayer : MonoBehaviour
{
	public float randomTime;
	public float minTime;
	public float maxTime;
	public TextMesh textMesh;
	public int playerNo;
	public TextMesh playerNoTextMesh;
	public GameObject timerGO;
	public GameObject findAPlayer;
	public MainGame_Multiplayer mainGameMultiplayerScript;
	private int randNo = 0;
	
	public virtual void  Awake (){
		// Requires objects named "MainGame_Multiplayer" and "FindingAMatch" in the scene.
		mainGameMultiplayerScript = (MainGame_Multiplayer)GameObject.Find("MainGame_Multiplayer").GetComponent(typeof(MainGame_Multiplayer));
		
		findAPlayer = GameObject.Find("FindingAMatch");
		
		// Uses the minTime and maxTime set in the Inspector, since those are already loaded when
		// Awake runs.
		randomTime = UnityEngine.Random.Range(minTime,maxTime);
		
		textMesh = (TextMesh)gameObject.GetComponent(typeof(TextMesh));
		
		// The timer stays hidden until the match is "found".
		timerGO.SetActive(false);
	}
	
	public virtual void  Start (){
		
		mainGameMultiplayerScript.player2ScoreText.text = "player\n0";
		
		textMesh.text = "Finding A Match\n(Live longer than other\n player to win  the coins)";
		
		StartCoroutine(MatchFound());
	}
	
	public virtual IEnumerator  MatchFound (){
		yield return new WaitForSeconds(randomTime);
		
		// Integer Range, so the number is 1002 to 19998.
		playerNo = UnityEngine.Random.Range(1002,19999);
		
		PlayerPrefs.SetInt("Player2No",playerNo);
		
		textMesh.text = "Connected to Player no\n"+playerNo;
		
		//Will be 1 or 2
		  randNo = UnityEngine.Random.Range(1,3);
		
		// Leaves the connection message up for one second before the game UI changes.
		yield return new WaitForSeconds(1);
		
		// Reads back the number just written to the preference.
		mainGameMultiplayerScript.player2ScoreText.text = "player"+PlayerPrefs.GetInt("Player2No") +"\n0";
		
		findAPlayer.GetComponent<Renderer>().enabled = false;
		
		timerGO.SetActive(true);
		
		textMesh.text = "";
	}
	
	
	public virtual void  Main (){
	}
}
