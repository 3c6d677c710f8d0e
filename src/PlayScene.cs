/*
 * Moves between scenes through FadeManager after a short coroutine delay. On scene index 0, a
 * returning player (firstTime false) is sent on to scene 1 at once. MenuScene clears that flag and
 * saves. GameScene spends one saved life and picks scene 2, 3 or 4 at random, depending on how
 * many characters are unlocked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TELROLIX.Data;

//This class handles scene transition
public class PlayScene : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		if (SceneManager.GetActiveScene().buildIndex == 0 && SaveManager.Instance.state.firstTime == false)
			MenuScene ();
	}

	public void MenuScene () 
	{
		SaveManager.Instance.state.firstTime = false;
		SaveManager.Instance.UpdateStats ();
		StartCoroutine(LoadScene(1));
	}

	public void MoreGames()
	{
		StartCoroutine(LoadScene(5));
	}

	public void GameScene () 
	{
		if (SaveManager.Instance.state.life > 0) 
		{
			SaveManager.Instance.state.life--;
			SaveManager.Instance.UpdateStats ();
			
			if (SaveManager.Instance.state.totalCharactersUnlocked == 7) 
			{
				// Int Random.Range excludes the upper bound, giving 0 to 99, so values below 50
				// make an even split between scenes 2 and 3.
				int scn = Random.Range (0, 100);

				if (scn < 50)
					StartCoroutine (LoadScene (2));
				else
					StartCoroutine (LoadScene (3));
			} 
			else if (SaveManager.Instance.state.totalCharactersUnlocked > 7) 
			{
				// 0 to 32 loads scene 2, 33 to 65 scene 3, and 66 to 99 scene 4.
				int scn = Random.Range (0, 100);

				if (scn < 33)
					StartCoroutine (LoadScene (2));
				else if (scn >= 33 && scn < 66)
					StartCoroutine (LoadScene (3));
				else if (scn >= 66)
					StartCoroutine (LoadScene (4));
			} 
			else 
				StartCoroutine (LoadScene (2));
		}
		else
			DisplayMessage.instance.ShowMsg ("No Life!");
	}

	/// <summary>
	/// The 0.1 second wait runs only while this object stays active; the fade starts afterward.
	/// </summary>
	IEnumerator LoadScene(int scene) 
	{
		yield return new WaitForSeconds (0.1f);
		FadeManager.instance.FadeOut (scene);
	}
}
