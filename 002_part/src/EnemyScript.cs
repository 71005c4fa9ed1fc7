using UnityEngine;

public class EnemyScript : MonoBehaviour {
    public float speed;
    public bool isBurned;
    public bool isDone;
    public bool isFly;

    public GameObject giftPlace;
    public SpriteRenderer gift;

	// Update is called once per frame
	void Update () {
        transform.Translate(Vector3.right * speed * Time.deltaTime);
        if (isFly)
        {
            transform.Translate(Vector3.up * Mathf.Abs(speed) * Time.deltaTime);
        }

        //gone once off screen
        if (Mathf.Abs(transform.position.x) > 12 || transform.position.y > 7)
        {
            Destroy(gameObject);
        }
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            //a fresh enemy gets a gift, a burned or done one kills the car
            if (!isBurned && !isDone)
            {
                coll.GetComponent<CarControl>().throwGift(gameObject);
            }
            else
            {
                coll.GetComponent<CarControl>().death();
            }
        }
    }
}
