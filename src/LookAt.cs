using UnityEngine;

//Object rotates with player - Disable on player
public class LookAt : MonoBehaviour 
{
	public GameObject target;

	void OnEnable()
	{
		// Searched only when unset; Update needs an object tagged Player to exist.
		if (target == null)
			target = GameObject.FindGameObjectWithTag ("Player");
	}

	// Update is called once per frame
	void Update () 
	{
		transform.LookAt (target.transform);
	}
}
