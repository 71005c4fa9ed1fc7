using UnityEngine;

public class MyButton : MonoBehaviour {

    public bool isUp;

	// Update is called once per frame
	void Update () {
        //a touch released over this button's collider
        if (Input.GetMouseButtonUp(0))
        {
            RaycastHit2D hit = Physics2D.GetRayIntersection(Camera.main.ScreenPointToRay(Input.mousePosition), Mathf.Infinity);
            if (hit.collider != null && hit.collider.gameObject == gameObject)
            {
                isUp = true;
            }
        }
	}
}
