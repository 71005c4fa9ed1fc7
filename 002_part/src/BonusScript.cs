using UnityEngine;

public class BonusScript : MonoBehaviour {
    public float speed;

    public CarManager manager;
	// Use this for initialization
	void Start () {
        GetComponent<Rigidbody2D>().velocity = new Vector2(speed, 0);
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector3.right * speed * Time.deltaTime);
        // Removed once it passes x = 10, so a bonus spawned further left lives until it drifts
        // right past that edge.
        if (transform.position.x > 10)
        {
            Destroy(gameObject);
        }
	}
}
