/*
 * Moves its transform by axis units per second in local space, in unscaled time by default.
 */
using UnityEngine;

public class Translate : MonoBehaviour
{
	public Vector3 axis;       
	public bool unscaledTime = true;
	
	void Start ()
	{
	}
	
	void Update () 
	{
		if (unscaledTime)
			transform.Translate (axis * Time.unscaledDeltaTime);
		else
			transform.Translate (axis * Time.deltaTime);
	}

}
