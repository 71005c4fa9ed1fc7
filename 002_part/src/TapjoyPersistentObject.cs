/*
 * Component holding a ray, raycast hit and inspector-set TextMesh field.
 */
using UnityEngine;

public class TapjoyPersistentObject : MonoBehaviour {


	Ray ray;
	RaycastHit rayCastHit;
	
	public TextMesh getTapPointsText;
}
