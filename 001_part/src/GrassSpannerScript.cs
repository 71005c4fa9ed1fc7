/*
 * Spawns a copy of a randomly chosen prefab from grass at this object's position, first after
 * firstSpawnAfter seconds (1 by default), then every spawnEvery seconds (5 by default).
 */
using System;
using UnityEngine;

 

[Serializable]
public class GrassSpannerScript : MonoBehaviour
{
	public GameObject[] grass;
	public float moveSpeed;
	public float firstSpawnAfter;
	public float spawnEvery;
	
	public GrassSpannerScript (){
		moveSpeed = 0.1f;
		firstSpawnAfter = 1;
		spawnEvery = 5;
	}
	
	public virtual void  Start (){
		
		InvokeRepeating("SpanningGrass",firstSpawnAfter,spawnEvery);
	}
	
	public virtual void  SpanningGrass (){
		
		Instantiate (grass[UnityEngine.Random.Range(0,grass.Length)],transform.position, Quaternion.identity);
	}
}
