/*
 * Drives the player car from mouse or touch input and uses short 2D raycasts against enemies to
 * decide when the player dies or an enemy is scored. FixedUpdate either moves the car or, once
 * isDead is set, plays a falling spin-and-grow animation. Scoring and death write into the shared
 * CarManager (score, nextCoins, isGame, callOver, generalSpeed) and reach every enemy under the
 * manager's transform. Each kill or death path is guarded by flags (manager.isGame,
 * EnemyScript.isBurned and isDone), so repeated hits do not score or explode twice.
 */
using UnityEngine;

public class CarControl : MonoBehaviour {
    public bool isMobile;

    /// <summary>
    /// Start position, captured once in Start.
    /// </summary>
    public Vector3 pos;

    /// <summary>
    /// Step speed for newCarControl; carControl uses maxMoveSpeed instead.
    /// </summary>
    public float MouseSpeed;
    public float MobileSpeed;

    float pointerY;
    float pointerX;

    Rigidbody2D body;

    public TextMesh text;
    public LayerMask layer;

    RaycastHit2D hit;

    public GameObject upSpike;
    public GameObject downSpike;
    public GameObject explode;
    public GameObject shadow;

    /// <summary>
    /// Values passed to killEnemy as its life argument by checkToKill.
    /// </summary>
    public float upLife;
    public float downLife;

    /// <summary>
    /// Ray origins at the front of the car; checkToDie casts from them toward -x, and the *Back set
    /// toward +x.
    /// </summary>
    public Transform upRay;
    public Transform downRay;
    public Transform middleRay;
    public Transform downLeftRay;
    public Transform upRightRay;

    /// <summary>
    /// Spike ray origins; checkToKill casts from them straight up or down to hit enemies above and
    /// below.
    /// </summary>
    public Transform spikeRayUp;
    public Transform spikeRayDown;

    public Transform spikeRayUp2;
    public Transform spikeRayDown2;

    public Transform upRayBack;
    public Transform downRayBack;
    public Transform middleRayBack;
    public Transform downLeftRayBack;
    public Transform upRightRayBack;
    /// <summary>
    /// Once true, FixedUpdate stops steering and plays the death animation every step.
    /// </summary>
    public bool isDead;

    public CarManager manager;

    public AudioClip explosion;
    public AudioClip bonus;
    public AudioClip hoho1;
    public AudioClip hoho2;
    public AudioClip swoosh;

    AudioSource audio;

    public GameObject scorePoints, bonusPoints;

    public GameObject santa, gift;


    public float maxMoveSpeed;
    /// <summary>
    /// Target point carControl moves toward; kept between frames so the car keeps its last Y target
    /// when the pointer leaves the allowed band.
    /// </summary>
    private float characterNewXPosition;
    private float characterNewYPosition;

    public Camera cam;
	// Use this for initialization
	void Start () {
        audio = GetComponent<AudioSource>();
        body = GetComponent<Rigidbody2D>();
        pos = transform.position;
        characterNewXPosition = transform.position.x;
        characterNewYPosition = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space reloads the current scene, restarting the run.
            Application.LoadLevel(Application.loadedLevel);
        }

	}

    void FixedUpdate()
    {
        if (!isDead)
        {
            carControl();
        }
        else
        {

            // Zeroing the manager's speed halts the scrolling world while the car falls.
            manager.generalSpeed = 0;

            
            // -up times -5 is +up, so the wreck drifts 5 units per second along its own (rotating)
            // up axis.
            transform.Translate(-Vector3.up * -5 * Time.deltaTime);

            // Both Lerps ease toward a 60 degree tilt and 1.5x scale, covering a fraction of the
            // remaining gap each step.
            transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(0, 0, 60), Time.deltaTime);
            transform.localScale = Vector3.Slerp(transform.localScale, new Vector3(1.5f, 1.5f, 1.5f), 1 * Time.deltaTime);
        }
    }

    public void death()
    {
        // The isGame guard makes death run only once: it sets isGame false below, so later hits in
        // the same run do nothing.
        if (manager.isGame)
        {
            Instantiate(explode, transform.position, explode.transform.rotation);

            isDead = true;
            upSpike.SetActive(false);
            downSpike.SetActive(false);
            shadow.SetActive(false);

            // Moves the sprite to the "top" sorting layer so the falling wreck draws over other
            // sprites.
            santa.GetComponent<SpriteRenderer>().sortingLayerName = "top";








            manager.isGame = false;
            manager.callOver = true;
            audio.PlayOneShot(explosion);

            clearDeer();
        }
    }
    /// <summary>
    /// Every child of the manager is treated as an enemy: burned ones moving in +x get their speed
    /// negated to reverse direction, and the rest are switched to flying.
    /// </summary>
    void clearDeer()
    {
        foreach (Transform child in manager.transform)
        {
            var enemy = child.GetComponent<EnemyScript>();

            if (enemy.isBurned)
            {
                if(enemy.speed > 0)
                {
                    enemy.speed = -enemy.speed;
                }
            }
            else
            {
                enemy.isFly = true;
            }
        }
    }

    /// <summary>
    /// Raycasts up to 100 units on the layer mask and kills the player only if the hit object's
    /// name contains "enemyCar" and the hit point is within 0.1 units of the ray origin, i.e. the
    /// enemy touches the car. Red, blue and green debug rays mark a kill, a distant enemy and no
    /// hit.
    /// </summary>
    void killPlayer(Transform originObj, Vector2 direction)
    {
        hit = Physics2D.Raycast(originObj.position, direction, 100, layer.value);
        if(hit.collider != null)
        {
            if(hit.collider.gameObject.name.Contains("enemyCar"))
            {
                if(Vector3.Distance(originObj.position, new Vector3(hit.point.x, hit.point.y, originObj.transform.position.z)) < 0.1f)
                {
                    Debug.DrawRay(originObj.position, new Vector3(direction.x, direction.y, 0), Color.red);
                    death();
                    
                    print(Vector2.Distance(new Vector2(originObj.position.x,originObj.position.y), hit.point));

                }
                else
                {
                    Debug.DrawRay(originObj.position, new Vector3(direction.x, direction.y, 0), Color.blue);
                }
            }
        }
        else
        {
            Debug.DrawRay(originObj.position, new Vector3(direction.x, direction.y, 0), Color.green);
        }
    }
    void checkToDie()
    {
        Vector2 direction = -Vector2.right;
        killPlayer(downRay, direction);
        killPlayer(upRay, direction);
        killPlayer(middleRay, direction);


        // Diagonals have a Y component of half the X, e.g. (-1, -0.5) points left and down,
        // covering the car's front corners.
        direction = new Vector2(-1, -0.5f);
        killPlayer(downLeftRay, direction);
        direction = new Vector2(-1, 0.5f);
        killPlayer(upRightRay, direction);

        direction = Vector2.right;
        killPlayer(downRayBack, direction);
        killPlayer(upRayBack, direction);
        killPlayer(middleRayBack, direction);

        direction = new Vector2(1, -0.5f);
        killPlayer(downLeftRayBack, direction);
        direction = new Vector2(1, 0.5f);
        killPlayer(upRightRayBack, direction);
       
    }
    /// <summary>
    /// Like killPlayer but with a tighter 0.05 unit contact distance. A fresh enemy (not burned,
    /// not done) is scored for 50 and marked done with its edge collider turned off; touching an
    /// already burned or done enemy kills the player instead.
    /// </summary>
    void killEnemy(Transform originObj, Vector2 direction, float life)
    {
        hit = Physics2D.Raycast(originObj.position, direction, 100, layer.value);
        if (hit.collider != null)
        {
            if (hit.collider.gameObject.name.Contains("enemyCar"))
            {
                // Example: a hit point 0.04 units from the spike origin counts as contact, one at
                // 0.06 does not.
                if (Vector3.Distance(originObj.position, new Vector3(hit.point.x, hit.point.y, originObj.transform.position.z)) < 0.05f)
                {
                    Debug.DrawRay(originObj.position, new Vector3(direction.x, direction.y, 0), Color.red);
                    if (!hit.collider.gameObject.GetComponent<EnemyScript>().isBurned && !hit.collider.gameObject.GetComponent<EnemyScript>().isDone)
                    {
                        // Disabling the edge collider stops later rays from hitting this enemy
                        // again.
                        hit.collider.gameObject.GetComponent<EdgeCollider2D>().enabled = false;
                        manager.score+=50;
                        manager.nextCoins += 50;
                        Instantiate(scorePoints, hit.collider.transform.position, scorePoints.transform.rotation);
                        santa.GetComponent<Animator>().SetTrigger("throw");
                        hit.collider.gameObject.GetComponent<EnemyScript>().isDone = true;
                    }
                    else
                    {
                        death();
                    }
                }
            }
        }
        else
        {
            Debug.DrawRay(originObj.position, new Vector3(direction.x, direction.y, 0), Color.blue);
            life = 0.2f;
        }
    }
    /// <summary>
    /// Scores an enemy by throwing a gift at its giftPlace; skipped when the enemy is burned or
    /// already done, which keeps one score per enemy. Levelling mode adds 1 point with no popup,
    /// normal play adds 50 with a popup.
    /// </summary>
    public void throwGift(GameObject go)
    {
        if (!go.GetComponent<EnemyScript>().isBurned && !go.GetComponent<EnemyScript>().isDone)
        {
            var thrownGift = Instantiate(gift, transform.position, gift.transform.rotation) as GameObject;
            thrownGift.GetComponent<giftScript>().target = go.GetComponent<EnemyScript>().giftPlace;
            if (manager.isLeveling)
            {
                manager.score++;
            }
            else
            {
                manager.score += 50;
                Instantiate(scorePoints, transform.position, scorePoints.transform.rotation);
            }
            santa.GetComponent<Animator>().SetTrigger("throw");
            go.GetComponent<EnemyScript>().isDone = true;

            audio.PlayOneShot(swoosh);
            // Random.Range with ints excludes the upper bound, so this is 0 or 1: a 50% chance of
            // a laugh, and then an even pick of the two clips.
            int hohoRoll = Random.Range(0, 2);

            if (hohoRoll == 0)
            {
                // The laugh replaces audio.clip and is skipped while the source is already
                // playing, so it never cuts off a running clip.
                if (!audio.isPlaying)
                {
                    int whichHoho = Random.Range(0, 2);
                    if (whichHoho == 0)
                    {
                        audio.clip = hoho1;
                        audio.Play();
                    }
                    else
                    {
                        audio.clip = hoho2;
                        audio.Play();
                    }
                }
            }
        }
    }
    void checkToKill()
    {
        killEnemy(spikeRayUp, Vector2.up, upLife);
        killEnemy(spikeRayDown, -Vector2.up, downLife); 
        killEnemy(spikeRayUp2, Vector2.up, upLife);
        killEnemy(spikeRayDown2, -Vector2.up, downLife); 
    }

    /// <summary>
    /// Steps the car straight toward the pointer's world point at MouseSpeed per second while the
    /// button is held and the pointer Y is strictly between -2.9 and 2.9.
    /// </summary>
    void newCarControl()
    {
        Vector3 mousePosition = cam.ScreenToWorldPoint(Input.mousePosition);
        mousePosition.z = transform.position.z;

        if (Input.GetMouseButton(0) && mousePosition.y > -2.9f && mousePosition.y < 2.9f){
			transform.position = Vector3.MoveTowards(transform.position, mousePosition, MouseSpeed * Time.deltaTime);
		}
    }
    void carControl()
    {
    

		// While held, X always follows the pointer; Y only updates inside (-2.8, 3), so dragging
		// above or below stops vertical movement at the last valid Y.
		if(Input.GetMouseButton(0))
		{
			
			//Yeni konumumuzu hesaplayacağız
			
			//Ekranda(Dünyada) tıkladığız konumun X eksenini alacağız
			characterNewXPosition = cam.ScreenToWorldPoint(Input.mousePosition).x;
			
			
			if(cam.ScreenToWorldPoint(Input.mousePosition).y > -2.8f && cam.ScreenToWorldPoint(Input.mousePosition).y < 3f)			
			{
				characterNewYPosition = cam.ScreenToWorldPoint(Input.mousePosition).y;	
			}
			
			//Karakterimizi hareket ettiriyoruz
			//Eski konumundan, yeni konumuna. Bu esnada hızımıza dikkat ediyoruz..
			Vector3 characterPos = transform.position;
			// Each axis moves at most maxMoveSpeed * smoothDeltaTime per call, e.g. 10 * 0.02 =
			// 0.2 units, and never overshoots the target.
			characterPos.x = Mathf.MoveTowards(characterPos.x, characterNewXPosition, maxMoveSpeed * Time.smoothDeltaTime);
			characterPos.y = Mathf.MoveTowards(characterPos.y, characterNewYPosition, maxMoveSpeed * Time.smoothDeltaTime);
			
			//Son olarakda hesapladığımız kondumunuda atıyoruz.
			transform.position = characterPos;
			
		}

    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Any trigger whose name contains "Bonus" is collected: destroyed, worth 20 score and 20
        // nextCoins, with sound and a popup.
        if (coll.name.Contains("Bonus"))
        {
            Destroy(coll.gameObject);
            manager.score += 20;
            manager.nextCoins += 20;
            audio.PlayOneShot(bonus);

            Instantiate(bonusPoints, coll.transform.position, bonusPoints.transform.rotation);
            audio.PlayOneShot(bonus);
        }
    }
}
