/*
 * Starts a game session on the sibling CarManager. Positive numbers run a goal level, negative
 * numbers run endless mode, and zero resumes leveling at the car manager's current level. Every
 * start then picks a road texture and hides the listed objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {
	public int lastLevel;
	CarManager carMgr;
	
	
	public GameObject roadMat;
	public GameObject tuto;
	public List<GameObject> objToDelete = new List<GameObject>();
	public List<Texture> roadText = new List<Texture>();
	
	// Use this for initialization
	void Start () {
		carMgr = GetComponent<CarManager>();
		
		// Keeps the larger of the inspector value and the saved one, and an unsaved key reads as
		// 0.
		if(PlayerPrefs.GetInt("lastLevel") > lastLevel)
		{
			lastLevel = PlayerPrefs.GetInt("lastLevel");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void setRoad()
	{
		if ( carMgr.level > 0)
		{
			if( carMgr.level % 2 == 0)
			{
				// Because integer Random.Range excludes its maximum, even levels draw index 0 or 1
				// and odd levels draw 2 or 3, so level 3 gets texture 2 or 3.
				roadMat.GetComponent<Renderer>().material.mainTexture = roadText[Random.Range(0,2)];
			}
			else
			{
				roadMat.GetComponent<Renderer>().material.mainTexture = roadText[Random.Range(2,4)];
			}
		}
		else
		{
			roadMat.GetComponent<Renderer>().material.mainTexture = roadText[Random.Range(0,roadText.Count)];
		}
	}
	
	public void startLevel(int lvl)
	{	
		carMgr.isGame = true;
		if(lvl > 0)
		{
			tuto.SetActive(true);
			
			carMgr.level = lvl;
			carMgr.levelGoalUI.SetActive(true);
			carMgr.isLeveling = true;
			
			print (lvl);
			// Numbers above 15 reload the current scene.
			if(lvl > 15)
			{
				print ("zaed");
				Application.LoadLevel(Application.loadedLevel);
			}
		}
		else if( lvl < 0)
		{
			carMgr.infiniteObj.SetActive(true);
			carMgr.isLeveling = false;
			tuto.SetActive(true);
		}
		else
		{
			carMgr.levelGoalUI.SetActive(true);
			carMgr.isLeveling = true;
			
			if(carMgr.level > 15)
			{
				Application.LoadLevel(Application.loadedLevel);
			}
		}
			
		
		setRoad();
		
		for(int a = 0; a < objToDelete.Count; a++)
		{
			objToDelete[a].SetActive(false);
		}
		
		
	}
}
