/*
 * Spawns a random prefab from clouds on a repeating timer started in Start. Each cloud appears at
 * the spawner's x, a random height between minY and maxY, and z 5.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Networking;

 

[Serializable]
public class CloudSpannerScript : MonoBehaviour
{
	public GameObject[] clouds;
	public float maxY;
	public float minY;
	public float firstSpawnAfter;
	public float spawnEvery;
	
	public CloudSpannerScript (){
		firstSpawnAfter = 1;
		spawnEvery = 5;
	}
	
	public virtual void  Start (){
		
		InvokeRepeating("SpanningClouds",firstSpawnAfter,spawnEvery);
	}
	
	public virtual void  SpanningClouds (){
		
		// InvokeRepeating already took its interval in Start, so this new value of 3 to 7 does not
		// change the spawn rate.
		spawnEvery = UnityEngine.Random.Range(3,8);
		
		// Integer Range excludes the upper bound, so any element can be picked; an empty array
		// throws.
		Instantiate (clouds[UnityEngine.Random.Range(0,clouds.Length)],new Vector3(transform.position.x,UnityEngine.Random.Range(minY,maxY),5), Quaternion.identity);
	}
	
	public virtual void  Main (){
	}
}
