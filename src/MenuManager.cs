/*
 * Switches between the play-mode panel and the objectives panel, and starts the chosen mode.
 * playMode 0 first lists the current level's objectives; starting from there spends one saved life
 * and fades to scene 1. playMode 1 needs level 5, then spends a life and fades to scene 2. Start
 * must run before OnClickPlay, because it caches the shared objectives array.
 */
using UnityEngine;
using UnityEngine.UI;
using TELROLIX.Data;

//This class activates panels and updates objectives info in Menu scene
public class MenuManager : MonoBehaviour 
{
	public static MenuManager instance;

	public GameObject playModesPanel, objectivesPanel;
	public Text careerTagText, timeAttackTagText, titleText;
	public Text[] levelTaskText;
	/// <summary>
	/// 0 selects challenges and 1 selects time attack; other values make OnClickPlay do nothing.
	/// </summary>
	public int playMode;

	//For Objectives
	GameObjectives[] objectives;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		//For Objectives
		objectives = Objectives.instance.objectives;
		playModesPanel.SetActive (true);
		objectivesPanel.SetActive (false);

		careerTagText.text = "Level Up Completing Challenges";

		if (SaveManager.Instance.state.playerLevel < 5)
			timeAttackTagText.text = "Unlocks At Level 5";
		else
			timeAttackTagText.text = "Score Maximum In 60 Seconds";
	}

	public void OnClickPlay()
	{
		if (playMode == 0) 
		{
			SetObjectives ();
			playModesPanel.SetActive (false);
			objectivesPanel.SetActive (true);
		}
		else if (playMode == 1) 
		{
			// The level check comes before the life check, so a locked player sees the unlock
			// message even with no lives.
			if (SaveManager.Instance.state.playerLevel < 5)
				DisplayMessage.instance.ShowMsg ("Reach Level 5 To Unlock Time Attack Mode!");
			else if (SaveManager.Instance.state.life > 0 || SaveManager.Instance.state.unlimitedLife) 
			{
				// The life is decremented and saved before the fade, including when unlimitedLife
				// is set.
				SaveManager.Instance.state.life--;
				SaveManager.Instance.UpdateStats ();
				FadeManager.instance.FadeOut (2);

				Analytics.instance.UpdateTimeAttackPlay ();
			} 
			else 
				DisplayMessage.instance.ShowMsg ("Cannot Start, You Have No Life Left");
		}
	}

	public void OnClickObjectivesBack()
	{
		playModesPanel.SetActive (true);
		objectivesPanel.SetActive (false);
	}

	public void OnClickObjectivesPlay()
	{
		
		if (SaveManager.Instance.state.life > 0 || SaveManager.Instance.state.unlimitedLife) 
		{
			SaveManager.Instance.state.life--;
			SaveManager.Instance.UpdateStats ();
			FadeManager.instance.FadeOut (1);

			Analytics.instance.UpdateCareerPlay ();
		} 
		else 
			DisplayMessage.instance.ShowMsg ("Cannot Start, You Have No Life Left");
	}

	//Set Objectives
	void SetObjectives()
	{
		// One-based, so objectives[level - 1] holds this level's targets.
		int level = SaveManager.Instance.state.playerLevel;
		// One-based number of the next free row.
		int j = 1;

		// All rows are hidden first so rows from a previous level do not stay visible.
		for (int i = 0; i < levelTaskText.Length; i++)
			levelTaskText [i].gameObject.SetActive (false);


		// Same free-play rule as GameOver: with 10 objective entries, level 10 shows free play and
		// no rows.
		if (objectives.Length == level) 
		{
			titleText.text = "FREE PLAY";
			return;
		}
		else
			titleText.text = "CHALLENGES";

		// Rows follow the same order of kinds as GameOver's summary. One row is used per nonzero
		// target, so levelTaskText needs as many entries as the largest count of targets in one
		// level.
		if (objectives [level-1].collectCoins != 0)
		{
			levelTaskText[j - 1].text = "Collect " + objectives [level-1].collectCoins + " Gems";
			levelTaskText [j - 1].gameObject.SetActive (true);
			j++;
		}

		if (objectives [level-1].forwardHops != 0) 
		{
			levelTaskText [j - 1].text = objectives [level-1].forwardHops + " Forward Hops";
			levelTaskText [j - 1].gameObject.SetActive (true);
			j++;
		}

		if (objectives [level-1].crossRivers != 0) 
		{
			levelTaskText [j - 1].text = "Cross " + objectives [level-1].crossRivers + " Hoverboard Lanes";
			levelTaskText [j - 1].gameObject.SetActive (true);
			j++;	
		}

		if (objectives [level-1].crossTrainTracks != 0) 
		{
			levelTaskText [j - 1].text = "Cross " + objectives [level-1].crossTrainTracks + " Train Tracks";
			levelTaskText [j - 1].gameObject.SetActive (true);
			j++;
		}

		if (objectives [level-1].cross3LaneRoads != 0)
		{
			levelTaskText[j - 1].text = "Cross " + objectives[level-1].cross3LaneRoads + " Tripple Lane Roads";
			levelTaskText [j - 1].gameObject.SetActive (true);
			j++;
		}

		if (objectives [level-1].crossFastLaneRoads != 0) 
		{
			levelTaskText [j - 1].text = "Cross " + objectives [level-1].crossFastLaneRoads + " Police Lane Roads";
			levelTaskText [j - 1].gameObject.SetActive (true);
			j++;
		}
	}

	//To show leaderboaard
	public void OnClickLeaderboard()
	{
		Leaderboard.instance.ShowLeaderboard ();
		Analytics.instance.UpdateLeaderboard ();
	}
}
