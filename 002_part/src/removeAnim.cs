using UnityEngine;

public class removeAnim : MonoBehaviour {

	public GameObject destroyWithMe;
	/// <summary>
	/// Destroys this object together with the optional linked object.
	/// </summary>
	public void removeAtEnd () {
		Destroy (gameObject);
		if(destroyWithMe != null)
		{
			Destroy (destroyWithMe);	
		}
	}
}
