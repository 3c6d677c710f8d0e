/*
 * Shows or hides lock objects for the two boosters and two characters from the saved player level,
 * at Start and whenever CheckUnlockStatus is called again.
 */
using UnityEngine;
using TELROLIX.Data;

public class LockUnlockItems : MonoBehaviour {
	public GameObject scoreBoosterLock;
	public GameObject gemBoosterLock;
	public GameObject[] char2Lock, char3Lock;

	// Use this for initialization
	void Start () 
	{
		CheckUnlockStatus ();
	}

	//To check and unlock gameplay items
	public void CheckUnlockStatus()
	{
		if (SaveManager.Instance.state.playerLevel >= 3) {
			scoreBoosterLock.SetActive (false);
		} else {
			scoreBoosterLock.SetActive (true);
		}

		if (SaveManager.Instance.state.playerLevel >= 6) {
			gemBoosterLock.SetActive (false);
		} else {
			gemBoosterLock.SetActive (true);
		}

		// At level 7 or above every char2Lock object is shown except element 0; below 7 only
		// element 0 is shown. char3Lock follows the same pattern from level 9, so both arrays need
		// at least one entry.
		if (SaveManager.Instance.state.playerLevel >= 7) {
			for (int i = 0; i < char2Lock.Length; i++)
				char2Lock[i].SetActive (true);
			char2Lock [0].SetActive (false);
		} 
		else 
		{
			for (int i = 0; i < char2Lock.Length; i++)
				char2Lock[i].SetActive (false);
			char2Lock [0].SetActive (true);
		}

		if (SaveManager.Instance.state.playerLevel >= 9) {
			for (int i = 0; i < char3Lock.Length; i++)
				char3Lock[i].SetActive (true);
			char3Lock [0].SetActive (false);
		} 
		else 
		{
			for (int i = 0; i < char3Lock.Length; i++)
				char3Lock[i].SetActive (false);
			char3Lock [0].SetActive (true);
		}
	}
}
