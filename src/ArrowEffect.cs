using UnityEngine;

//This class animates vehicles with arrow effect
public class ArrowEffect : MonoBehaviour 
{
	public float startPos;
	public float endPos;
	public float speed = 10f;                           //Speed of vehicle
	public bool towards = true;                         //To transfer vehicle towards this pos
	public GameObject[] objsToDisableOnBackward;

	/// <summary>
	/// An object enabled while heading backward makes speed negative here, so the sign of speed
	/// always matches the direction.
	/// </summary>
	void OnEnable()
	{
		if (!towards) 
		{
			speed = -Mathf.Abs(speed);
			DisableObjs ();
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// Moves in local right; positive speed heads toward endPos and negative back toward
		// startPos.
		transform.Translate (Vector3.right * Time.deltaTime * speed);

		if (towards) 
		{
			if (transform.localPosition.x >= endPos) 
			{
				// Turns once past endPos, so a large step can overshoot it by a frame's movement.
				towards = false;
				speed = -speed;
				DisableObjs ();
			}
		}

		if (!towards) 
		{
			if (transform.localPosition.x <= startPos) 
			{
				towards = true;
				speed = -speed;
				EnableObjs ();
			}
		}
	}

	void DisableObjs()
	{
		if (objsToDisableOnBackward.Length == 0)
			return;
		
		for (int i = 0; i < objsToDisableOnBackward.Length; i++)
			objsToDisableOnBackward [i].SetActive (false);
	}

	void EnableObjs()
	{
		if (objsToDisableOnBackward.Length == 0)
			return;

		for (int i = 0; i < objsToDisableOnBackward.Length; i++)
			objsToDisableOnBackward [i].SetActive (true);
	}
}
