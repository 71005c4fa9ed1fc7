/*
 * Gives the gift a random sprite from the list, then each frame moves it toward its target and
 * attaches it under that target. Once close, it hands the sprite to the EnemyScript on the
 * target's parent, and if the target is lost the gift is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class giftScript : MonoBehaviour {

	public GameObject target;
	public float speed;
	public List<Sprite> spriteList = new List<Sprite>();
	
	// Use this for initialization
	void Start () {
		
		GetComponent<SpriteRenderer>().sprite = spriteList[Random.Range(0,spriteList.Count)];
	}
	
	// Update is called once per frame
	void Update () {
		if(target != null )
		{
			transform.position = Vector3.Lerp (transform.position, target.transform.position, speed * Time.deltaTime );
			transform.parent = target.transform;
			
			
			// This runs every frame while the gift is within 0.5 units, so the hand-off repeats.
			if(Vector3.Distance( transform.position, target.transform.position) < 0.5f)
			{
				target.transform.parent.GetComponent<EnemyScript>().gift = GetComponent<SpriteRenderer>();
				target.transform.parent.GetComponent<EnemyScript>().isFly = true;
				
				
			}
			
		}
		else
		{
			Destroy (gameObject);
			
		}
		
	}
}
