/*
 * Fills and shows the end-of-run panel when the player dies, in one of two layouts chosen by
 * GameController's mode. In challenge mode it lists each objective of the current level with its
 * progress and a met or unmet colour. If every listed objective is met, it raises and saves the
 * player level and may show a newly unlocked item. In time attack mode it shows the three bonus
 * tallies and play time. Both layouts save a new high score before showing it. OnClickContinue and
 * OnExtraLife then restore play and spend one of the local lives. Start must run before
 * OnPlayerDead, because it caches the objectives array and the level.
 */
using UnityEngine;
using UnityEngine.UI;
using TELROLIX.Data;
using TELROLIX.XR;
using SaveManager = TELROLIX.Data.SaveManager;

public class GameOver : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake to the last GameOver that woke, so other scripts can reach the panel without a
	/// reference.
	/// </summary>
	public static GameOver instance;
	public GameObject gameOverGo;
	/// <summary>
	/// Active during play, hidden while the panel is up; OnExtraLife turns them back on.
	/// </summary>
	public GameObject[] inGameGo;
	/// <summary>
	/// Start enables both; OnExtraLife enables firstLane but turns firstLaneCoins off.
	/// </summary>
	public GameObject firstLane, firstLaneCoins;

	public Image statusImage;
	/// <summary>
	/// Index 0 marks failed or unmet rows and index 1 marks completed or met rows, so at least two
	/// entries are required.
	/// </summary>
	public Color[] statusColor;
	public Text statusText;
	/// <summary>
	/// taskTexts and taskStatus are paired by index and filled from row 0 upward; challenges can
	/// need up to six rows.
	/// </summary>
	public Text[] taskTexts;
	public Image[] taskStatus;

	public Text lifeText;
	public Button continueBtn;

	public Text levelText, gemsText, highscoreText, scoreText;

	[Header("UnlockItems")]
	public GameObject taskObj;
	public GameObject itemUnlockObj;
	public Text newItemTitleText;
	public Text newItemInfoText;
	public Image newItemImg;
	/// <summary>
	/// Indexed by level - 1 for levels 1 to 10, so ten sprites are needed for every unlock to have
	/// an image.
	/// </summary>
	public Sprite[] newItemSprites;


	/// <summary>
	/// Read once in Start and not refreshed when playerLevel is incremented below.
	/// </summary>
	int level;
	/// <summary>
	/// Continues left in this scene; reset to 3 in Start and lowered by OnExtraLife.
	/// </summary>
	public int life =3;
	/// <summary>
	/// Zero-based by level: level n uses objectives[n - 1].
	/// </summary>
	GameObjectives[] objectives;


	void Awake () 
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		gameOverGo.SetActive (false);
		life = 3;

		// Objectives.instance must already be assigned when this Start runs.
		objectives = Objectives.instance.objectives;
		level = SaveManager.Instance.state.playerLevel;

		for(int i=0;i<inGameGo.Length;i++)
			inGameGo [i].SetActive (true);

		firstLane.SetActive (true);
		firstLaneCoins.SetActive (true);
	}
		
	//This function is called when player dies
	public void OnPlayerDead()
	{
		// Turned back on in OnExtraLife.
		GetComponent<RotateWithCamera> ().m_RotateWithCamera = false;

		for(int i=0;i<inGameGo.Length;i++)
			inGameGo [i].SetActive (false);

		// In any other mode neither method runs, so gameOverGo stays hidden.
		if (GameController.instance.gameMode == GameMode.challenges)
			SetObjectives (level-1);
		else if (GameController.instance.gameMode == GameMode.timeattack)
			OnTimeAttackGameOver ();
	}

	//To set objectives for current level
	void SetObjectives(int l)
	{
		// txtCounter is the one-based number of the next free row, so txtCounter - 1 is its index
		// and, at the end, the count of rows shown; j counts the shown objectives that are met.
		int txtCounter = 1;
		int j = 0;

		// All rows are hidden first so rows from an earlier call do not stay visible.
		for(int i=0; i<taskTexts.Length; i++)
			taskTexts [i].enabled = false;
		for(int i=0; i<taskStatus.Length; i++)
			taskStatus [i].enabled = false;
		
		levelText.text = "LEVEL: " + SaveManager.Instance.state.playerLevel;

		gemsText.text = "GEMS: "+SaveManager.Instance.state.gems;

		// The high score is saved before it is displayed, so the label includes this run.
		if (GameController.instance.score > SaveManager.Instance.state.careerHighScore) 
		{
			SaveManager.Instance.state.careerHighScore = GameController.instance.score;
			SaveManager.Instance.UpdateStats ();
		}

		highscoreText.text = "HIGHSCORE: " + SaveManager.Instance.state.careerHighScore;

		scoreText.text = "SCORE: " + GameController.instance.score;


		// On the last objective entry (e.g. 10 entries at level 10, l = 9) the panel shows free
		// play with no tasks and no level change; the continue button and lifeText are left as
		// they were.
		if (objectives.Length == (l + 1)) 
		{
			statusText.text = "FREE PLAY";
			statusImage.color = statusColor [1];
			gameOverGo.SetActive(true);
			return;
		}


		// Each kind with a nonzero target takes the next free row. Its objectivesCompleted slot is
		// fixed by kind (0 gems through 5 police lanes), whatever row it lands on. Progress is
		// capped at the target, e.g. 15 gems toward 10 shows (10/10). The row colour follows the
		// completed flag, not the counter.
		if (objectives [l].collectCoins != 0)
		{
			if(InGameObjectives.instance.coinsCollected >= objectives[l].collectCoins)
				taskTexts[txtCounter - 1].text = "Collect " + objectives[l].collectCoins + " Gems  ("+objectives[l].collectCoins + "/" + objectives[l].collectCoins + ")"; 
			else
				taskTexts[txtCounter - 1].text = "Collect " + objectives[l].collectCoins + " Gems  ("+
				InGameObjectives.instance.coinsCollected + "/" + objectives[l].collectCoins + ")"; 
				
			taskTexts [txtCounter - 1].enabled = true;

			if (InGameObjectives.instance.objectivesCompleted [0]) 
			{
				j++;
				taskStatus [txtCounter - 1].color = statusColor [1];
			}
			else
				taskStatus [txtCounter - 1].color = statusColor [0]; 

			taskStatus [txtCounter - 1].enabled = true;
			txtCounter++;
		}

		// Same pattern as the gems row, using slot 1.
		if (objectives [l].forwardHops != 0) 
		{
			if (InGameObjectives.instance.forwardHops >= objectives [l].forwardHops)
				taskTexts [txtCounter - 1].text = objectives [l].forwardHops + " Forward Hops  ("+
					objectives [l].forwardHops + "/" + objectives [l].forwardHops + ")";
			else
				taskTexts [txtCounter - 1].text = objectives [l].forwardHops + " Forward Hops  ("+
					InGameObjectives.instance.forwardHops + "/" + objectives [l].forwardHops + ")";
			
			taskTexts [txtCounter - 1].enabled = true;
			if (InGameObjectives.instance.objectivesCompleted [1]) 
			{
				j++;
				taskStatus [txtCounter - 1].color = statusColor [1];
			}
			else
				taskStatus [txtCounter - 1].color = statusColor [0]; 
			
			taskStatus [txtCounter - 1].enabled = true;
			txtCounter++;
		}

		// Uses slot 2 and the riversCrossed counter.
		if (objectives [l].crossRivers != 0) 
		{
			if (InGameObjectives.instance.riversCrossed >= objectives [l].crossRivers)
				taskTexts [txtCounter - 1].text = "Cross " + objectives [l].crossRivers + " Hoverboard Lanes  ("+
					objectives [l].crossRivers + "/" + objectives [l].crossRivers + ")";
			else
				taskTexts [txtCounter - 1].text = "Cross " + objectives [l].crossRivers + " Hoverboard Lanes  ("+
					InGameObjectives.instance.riversCrossed + "/" + objectives [l].crossRivers + ")";
			taskTexts [txtCounter - 1].enabled = true;
			if (InGameObjectives.instance.objectivesCompleted [2]) 
			{
				j++;
				taskStatus [txtCounter - 1].color = statusColor [1];
			}
			else
				taskStatus [txtCounter - 1].color = statusColor [0]; 
				
			taskStatus [txtCounter - 1].enabled = true;
			txtCounter++;
		}

		// Uses slot 3 and the tracksCrossed counter.
		if (objectives [l].crossTrainTracks != 0) 
		{
			if (InGameObjectives.instance.tracksCrossed >= objectives [l].crossTrainTracks)
				taskTexts [txtCounter - 1].text = "Cross " + objectives [l].crossTrainTracks + " Train Tracks  ("+
					objectives [l].crossTrainTracks + "/" + objectives [l].crossTrainTracks + ")"; 
			else
				taskTexts [txtCounter - 1].text = "Cross " + objectives [l].crossTrainTracks + " Train Tracks  ("+
					InGameObjectives.instance.tracksCrossed + "/" + objectives [l].crossTrainTracks + ")"; 
			
			taskTexts [txtCounter - 1].enabled = true;
			if (InGameObjectives.instance.objectivesCompleted [3]) 
			{
				j++;
				taskStatus [txtCounter - 1].color = statusColor [1];
			}
			else
				taskStatus [txtCounter - 1].color = statusColor [0]; 
			
			taskStatus [txtCounter - 1].enabled = true;
			txtCounter++;
		}

		// Uses slot 4 and the lane3RoadCrossed counter.
		if (objectives [l].cross3LaneRoads != 0)
		{
			if(InGameObjectives.instance.lane3RoadCrossed >= objectives[l].cross3LaneRoads)
				taskTexts[txtCounter - 1].text = objectives[l].cross3LaneRoads + " Tripple Lane Roads  ("+
					objectives[l].cross3LaneRoads + "/" + objectives[l].cross3LaneRoads + ")";
			else
				taskTexts[txtCounter - 1].text = objectives[l].cross3LaneRoads + " Tripple Lane Roads  ("+
					InGameObjectives.instance.lane3RoadCrossed + "/" + objectives[l].cross3LaneRoads + ")";
				
			taskTexts [txtCounter - 1].enabled = true;

			if (InGameObjectives.instance.objectivesCompleted [4]) 
			{
				j++;
				taskStatus [txtCounter - 1].color = statusColor [1];
			}
			else
				taskStatus [txtCounter - 1].color = statusColor [0]; 
			
			taskStatus [txtCounter - 1].enabled = true;
			txtCounter++;
		}

		// Uses slot 5 and the fastLaneRoadCrossed counter.
		if (objectives [l].crossFastLaneRoads != 0) 
		{
			if (InGameObjectives.instance.fastLaneRoadCrossed >= objectives [l].crossFastLaneRoads)
				taskTexts [txtCounter - 1].text = "Cross " + objectives [l].crossFastLaneRoads + " Police Lane Roads  ("+
					objectives [l].crossFastLaneRoads + "/" + objectives [l].crossFastLaneRoads + ")"; 
			else
				taskTexts [txtCounter - 1].text = "Cross " + objectives [l].crossFastLaneRoads + " Police Lane Roads  ("+
					InGameObjectives.instance.fastLaneRoadCrossed + "/" + objectives [l].crossFastLaneRoads + ")"; 
			
			taskTexts [txtCounter - 1].enabled = true;
			if (InGameObjectives.instance.objectivesCompleted [5]) 
			{
				j++;
				taskStatus [txtCounter - 1].color = statusColor [1];
			}
			else
				taskStatus [txtCounter - 1].color = statusColor [0]; 
			
			taskStatus [txtCounter - 1].enabled = true;
			txtCounter++;
		}


		// Completed when every shown row is met, e.g. three rows give txtCounter 4 and need j ==
		// 3. A level with all targets zero shows no rows and counts as completed.
		if (j == txtCounter-1)
		{
			statusImage.color = statusColor [1];
			statusText.text = "COMPLETED";


			// NewItemsUnlock handles levels 1 to 10. The test runs before the increment, so
			// completing level 10 still shows the level 10 item.
			if (SaveManager.Instance.state.playerLevel <= 10)
			{
				taskObj.SetActive (false);
				itemUnlockObj.SetActive (true);
				NewItemsUnlock (SaveManager.Instance.state.playerLevel);
			}
			else
			{
				taskObj.SetActive (true);
				itemUnlockObj.SetActive (false);
			}
				
			// The new level is saved and relabelled at once; the cached level field keeps the old
			// value.
			SaveManager.Instance.state.playerLevel ++;
			SaveManager.Instance.UpdateStats ();		
			levelText.text = "LEVEL: " + SaveManager.Instance.state.playerLevel;

			// Both leaderboard reports send the already raised level and the career high score.
			Analytics.instance.UpdateLevelComplete ();
			Leaderboard.instance.ReportLevel(SaveManager.Instance.state.playerLevel);
			Leaderboard.instance.ReportScore(SaveManager.Instance.state.careerHighScore);
		}
		else
		{
			statusImage.color = statusColor [0];
			statusText.text = "FAILED";
			taskObj.SetActive (true);
			itemUnlockObj.SetActive (false);

			// A failed level reports the unchanged level.
			Analytics.instance.UpdateLevelFailed ();
			Leaderboard.instance.ReportLevel(SaveManager.Instance.state.playerLevel);
			Leaderboard.instance.ReportScore(SaveManager.Instance.state.careerHighScore);
		}

		gameOverGo.SetActive (true);

		// Continue is offered only after a failed level with lives left. Otherwise it is hidden,
		// its Pulsate is stopped and its scale is reset to 1 so it does not reappear mid-pulse.
		if (life > 0 && j != txtCounter-1)
			continueBtn.gameObject.SetActive (true);
		else if (life == 0 || j == txtCounter - 1) 
		{
			continueBtn.gameObject.SetActive (false);
			continueBtn.GetComponent<Pulsate> ().enabled = false;
			continueBtn.gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
		}

		lifeText.text = "x" + life;
	}

	void NewItemsUnlock(int lev)
	{
		// lev must be between 1 and newItemSprites.Length. For a lev outside 1 to 10 the switch
		// matches no case and the title and info keep their previous text.
		newItemImg.sprite = newItemSprites [lev - 1];
		switch (lev) 
		{
		case 1:
			newItemTitleText.text = "SPACE BUS";
			newItemInfoText.text = "Can You Avoid Getting Hit By This Big Vehicle?";
			break;
		case 2:
			newItemTitleText.text = "POWER UP";
			newItemInfoText.text = "Collect Score Booster Power Up To Double Your Score!";
			break;
		case 3:
			newItemTitleText.text = "HOVERBOARD LANE";
			newItemInfoText.text = "Can You Cross Lane Of Moving Hoverboards?";
			break;
		case 4:
			newItemTitleText.text = "NEW MODE";
			newItemInfoText.text = "Can You Score The Maximum In 60 Seconds?";
			break;
		case 5:
			newItemTitleText.text = "POWER UP";
			newItemInfoText.text = "Collect Gem Booster Power Up To Collect 2x More Gems!";
			break;
		case 6:
			newItemTitleText.text = "CHARACTER 2";
			newItemInfoText.text = "He Has Ability To Use Pause Time Power Up!";
			break;
		case 7:
			newItemTitleText.text = "3 LANE ROADS";
			newItemInfoText.text = "Can You Cross These Wide Roads?";
			break;
		case 8:
			newItemTitleText.text = "CHARACTER 3";
			newItemInfoText.text = "He Has Ability To Use Invincible (no hit) Power Up!";
			break;
		case 9:
			newItemTitleText.text = "TRAINS";
			newItemInfoText.text = "Can You Cross These Fast Running Trains?";
			break;
		case 10:
			newItemTitleText.text = "POLICE LANE";
			newItemInfoText.text = "Can You Cross These Fast Running Police Vehicles?";
			break;
		}
	}

	//On game over in time attack mode
	public void OnTimeAttackGameOver()
	{
		// Time attack always uses the first three rows, one per bonus kind, and hides the rest, so
		// taskTexts and taskStatus need at least 3 entries.
		for(int i=0; i<taskTexts.Length; i++)
			taskTexts [i].enabled = i < 3;
		for(int i=0; i<taskStatus.Length; i++)
			taskStatus [i].enabled = i < 3;

		// A nonzero tally marks its row as met; a zero tally writes "= 0" with the unmet colour.
		if (GameController.instance.bonusx2 != 0) 
		{
			taskTexts [0].text = "Bonus Time 2s = " + GameController.instance.bonusx2;
			taskStatus [0].color = statusColor [1];
		} 
		else 
		{
			taskTexts [0].text = "Bonus Time 2s = 0";
			taskStatus [0].color = statusColor [0];
		}
		

		if (GameController.instance.bonusx3 != 0) 
		{
			taskTexts [1].text = "Bonus Time 3s = " + GameController.instance.bonusx3;
			taskStatus [1].color = statusColor [1];
		} 
		else 
		{
			taskTexts [1].text = "Bonus Time 3s = 0";
			taskStatus [1].color = statusColor [0];
		}


		if (GameController.instance.bonusx5 != 0) 
		{
			taskTexts [2].text = "Bonus Time 5s = " + GameController.instance.bonusx5;
			taskStatus [2].color = statusColor [1];
		} 
		else 
		{
			taskTexts [2].text = "Bonus Time 5s = 0";
			taskStatus [2].color = statusColor [0];
		}
				

		gameOverGo.SetActive (true);
		// levelText is reused for play time, cast to int, so 59.8 seconds shows as "59s".
		levelText.text = "PLAY TIME: " + (int)GameController.instance.playTime +"s";

		gemsText.text = "GEMS: "+SaveManager.Instance.state.gems;

		// Time attack keeps its own high score, separate from careerHighScore.
		if (GameController.instance.score > SaveManager.Instance.state.timeAttackHighScore) 
		{
			SaveManager.Instance.state.timeAttackHighScore = GameController.instance.score;
			SaveManager.Instance.UpdateStats ();
		}

		highscoreText.text = "HIGHSCORE: " + SaveManager.Instance.state.timeAttackHighScore;

		scoreText.text = "SCORE: " + GameController.instance.score;
	}

	public void OnClickContinue() 
	{
		// With unlimitedLife the continue is granted at once; otherwise the request is handed to
		// AdManager.
		if (SaveManager.Instance.state.unlimitedLife)
			OnExtraLife ();
		else
			AdManager.instance.OnClickExtraLifeAd ();
	}

	public void OnExtraLife() 
	{
		// The local life count drops on every continue, including with unlimitedLife.
		life--;
		CharacterDead.instance.AlivePose ();
		gameOverGo.SetActive (false);

		for(int i=0;i<inGameGo.Length;i++)
			inGameGo [i].SetActive (true);

		GetComponent<RotateWithCamera> ().m_RotateWithCamera = true;

		firstLane.SetActive (true);
		// Coins of the first lane stay off on a continue, so it does not hand out its coins again.
		firstLaneCoins.SetActive (false);
		LevelCreator.instance.OnExtraLife ();

		// The player is put back at a fixed spawn point, and dead is cleared only after the scene
		// objects are restored.
		PlayerMovement.instance.gameObject.transform.position = new Vector3 (0f, 0.8f, 5f);
		PlayerMovement.instance.dead = false;
	}

	public void OnClickMenu()
	{
		// Uses the same scene-index argument that PlayScene passes to FadeOut.
		FadeManager.instance.FadeOut (0);
	}
}
