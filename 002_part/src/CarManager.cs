/*
 * Holds a run's state and spawns its traffic. Start sets two repeating timers that call spawnEnemy
 * and spawnBonus. These place a random enemy, or the bonus, at this object's x and z with a random
 * height, and give it generalSpeed. Update adds nextCoins to the saved totalCash on the first
 * frame that callOver is set.
 */
using UnityEngine;

public class CarManager : MonoBehaviour {
    public float generalSpeed;
    public bool isGame;
    public bool callOver;
    public int score;
    public int nextCoins;
    public bool isLeveling;
    public int level;

    public GameObject levelGoalUI;
    public GameObject infiniteObj;

    public GameObject[] enemies;
    public GameObject bonus;
    public float firstSpawnAfter;
    public float spawnEvery = 2;
    public float bonusEvery = 5;

    bool coinsAdded;

	// Use this for initialization
	void Start () {
        // The timers keep firing while isGame is false; each spawn method checks isGame itself and
        // then does nothing.
        InvokeRepeating("spawnEnemy", firstSpawnAfter, spawnEvery);
        InvokeRepeating("spawnBonus", bonusEvery, bonusEvery);
	}
	
	// Update is called once per frame
	void Update () {
        //the run is over: its coins go to the total once
        if (callOver && !coinsAdded)
        {
            coinsAdded = true;
            // For example, a total of 100 and 70 run coins store 170; coinsAdded stops a second
            // add on later frames.
            PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") + nextCoins);
        }
	}

    void spawnEnemy()
    {
        if (isGame)
        {
            var enemy = Instantiate(enemies[Random.Range(0, enemies.Length)], roadPosition(), Quaternion.identity) as GameObject;
            enemy.transform.parent = transform;
            enemy.GetComponent<EnemyScript>().speed = generalSpeed;
        }
    }

    //not a child: clearDeer takes every child for an enemy
    void spawnBonus()
    {
        if (isGame)
        {
            var newBonus = Instantiate(bonus, roadPosition(), Quaternion.identity) as GameObject;
            newBonus.GetComponent<BonusScript>().manager = this;
            newBonus.GetComponent<BonusScript>().speed = generalSpeed;
        }
    }

    Vector3 roadPosition()
    {
        return new Vector3(transform.position.x, Random.Range(-2.8f, 3f), transform.position.z);
    }
}
