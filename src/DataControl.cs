/*
 * Keeps per-level progress for eleven levels in the static gamedata array and draws it on the
 * level-select screen. Awake fills each slot's level number and goal score. On ToSelect it reloads
 * best scores and unlock flags from PlayerPrefs, places lock icons and new-record badges over the
 * level images, writes the best scores and updates the stored total. On GameOver, SaveScore stores
 * a higher best score and unlocks the next level when the goal is beaten. Slot i holds level i +
 * 1, and PlayerPrefs keys are the level number followed by "Score" or "Unlock".
 */
using UnityEngine;
using System.Collections;

public class DataControl : MonoBehaviour
{
	public Transform ImgLevel_1, ImgLevel_2, ImgLevel_3, ImgLevel_4, ImgLevel_5;
	public Transform ImgLevel_6, ImgLevel_7, ImgLevel_8, ImgLevel_9, ImgLevel_10;
	public Transform ImgLevel_11, TotalScoreSprite;
	public tk2dTextMesh BestScoreLevel_1, BestScoreLevel_2, BestScoreLevel_3, BestScoreLevel_4, BestScoreLevel_5;
	public tk2dTextMesh BestScoreLevel_6, BestScoreLevel_7, BestScoreLevel_8, BestScoreLevel_9, BestScoreLevel_10;
	public tk2dTextMesh BestScoreLevel_11, TotalScoreText;
	private string levelName;
	public NewRecord newRecord;
	public LockImg lockImg;
	
	private Vector3 getPosition;
	private int goalScore, TotalScore;
	
	public static GameData[] gamedata = new GameData[11];

	void Awake ()
	{
		newRecord.CreatePool ();
		lockImg.CreatePool ();
		for (int i = 0; i < 11; i++)
		{
			gamedata[i].gameLevel = i + 1;	
			gamedata[i].GoalScore = GetGoalScore (i + 1);
		}
	}

	void OnEnable ()
	{
		GameEventManager.ToSelect += ToSelect;
		GameEventManager.GameOver += GameOver;
	}

	void OnDisable ()
	{
		GameEventManager.ToSelect -= ToSelect;
		GameEventManager.GameOver -= GameOver;
	}
	
	/// <summary>
	/// Takes a zero-based slot; an index outside 0 to 10 matches no case and returns whatever the
	/// getPosition field held from the previous call.
	/// </summary>
	private Vector3 GetPosition (int level)
	{
		switch (level)
		{
		case 0:
			getPosition = ImgLevel_1.position;
			break;
		case 1:
			getPosition = ImgLevel_2.position;
			break;
		case 2:
			getPosition = ImgLevel_3.position;
			break;
		case 3:
			getPosition = ImgLevel_4.position;
			break;
		case 4:
			getPosition = ImgLevel_5.position;
			break;
		case 5:
			getPosition = ImgLevel_6.position;
			break;
		case 6:
			getPosition = ImgLevel_7.position;
			break;
		case 7:
			getPosition = ImgLevel_8.position;
			break;
		case 8:
			getPosition = ImgLevel_9.position;
			break;
		case 9:
			getPosition = ImgLevel_10.position;
			break;
		case 10:
			getPosition = ImgLevel_11.position;
			break;
		}
		return getPosition;
	}
	
	/// <summary>
	/// Takes a one-based level number, unlike GetPosition; outside 1 to 11 the previous goalScore
	/// field value is returned.
	/// </summary>
	private int GetGoalScore (int level)
	{
		switch (level)
		{
		case 1:
			goalScore = 240;
			break;
		case 2:
			goalScore = 280;
			break;
		case 3:
			goalScore = 270;
			break;
		case 4:
			goalScore = 260;
			break;
		case 5:
			goalScore = 290;
			break;
		case 6:
			goalScore = 240;
			break;
		case 7:
			goalScore = 280;
			break;
		case 8:
			goalScore = 300;
			break;
		case 9:
			goalScore = 280;
			break;
		case 10:
			goalScore = 300;
			break;
		case 11:
			goalScore = 300;
			break;
		}
		return goalScore;
	}

	/// <summary>
	/// Waits 0.5 s, then places a badge 1 unit right and 0.2 up from each flagged level image and
	/// clears every flag, so each record is shown on one visit to the select screen.
	/// </summary>
	private IEnumerator JugeNewRecord ()
	{
		Vector3 Offset = new Vector3 (1f, 0.2f, -0.01f);
		yield return new WaitForSeconds (0.5f);
		for (int i = 0; i < 11; i++)
		{
			if (gamedata [i].newRecord)
			{
				newRecord.Spawn (GetPosition (i) + Offset);
			}
		}
		RemoveNewRecord ();
	}

	/// <summary>
	/// Lock icons destroy themselves when SceneControl raises recycle, so they are rebuilt on each
	/// visit.
	/// </summary>
	private void JugeLock ()
	{
		Vector3 Offset = new Vector3 (0, 0, -0.01f);
		for (int i = 0; i < 11; i++)
		{
			if (!gamedata[i].Unlocked)
			{
				lockImg.Spawn (GetPosition (i) + Offset);
			}
		}
	}

	private void ShowBestScore ()
	{
		BestScoreLevel_1.text = string.Empty + gamedata [0].bestScore;
		BestScoreLevel_2.text = string.Empty + gamedata [1].bestScore;
		BestScoreLevel_3.text = string.Empty + gamedata [2].bestScore;
		BestScoreLevel_4.text = string.Empty + gamedata [3].bestScore;
		BestScoreLevel_5.text = string.Empty + gamedata [4].bestScore;
		BestScoreLevel_6.text = string.Empty + gamedata [5].bestScore;
		BestScoreLevel_7.text = string.Empty + gamedata [6].bestScore;
		BestScoreLevel_8.text = string.Empty + gamedata [7].bestScore;
		BestScoreLevel_9.text = string.Empty + gamedata [8].bestScore;
		BestScoreLevel_10.text = string.Empty + gamedata [9].bestScore;
		BestScoreLevel_11.text = string.Empty + gamedata [10].bestScore;
	}

	private void RemoveNewRecord ()
	{
		for (int i = 0; i < 11; i++)
		{
			gamedata [i].newRecord = false;
		}
	}

	/// <summary>
	/// The total is the sum of the eleven best scores. For example, best scores of 240 and 280 with
	/// all others 0 give 520; a stored 500 is then replaced by 520 and a badge appears beside the
	/// total, while a stored 600 is kept and shown.
	/// </summary>
	private void StateTotalScore ()
	{
		TotalScore = PlayerPrefs.GetInt ("TotalScore");

		int i = 0;
		for (int j = 0; j < 11; j++)
		{
			i += gamedata [j].bestScore;
		}
		if (TotalScore < i)
		{
			TotalScore = i;
			PlayerPrefs.SetInt ("TotalScore", TotalScore);
			newRecord.Spawn (TotalScoreSprite.position + new Vector3 (1f, .3f, -0.01f));
		}
		TotalScoreText.text = string.Empty + TotalScore;
	}

	private void ToSelect ()
	{
		
		for (int i = 0; i < 11; i++)
		{
			// Missing keys read as 0, so a level never played shows 0 and stays locked.
			gamedata [i].bestScore = PlayerPrefs.GetInt (gamedata [i].gameLevel + "Score");
			gamedata [i].unlock = PlayerPrefs.GetInt (gamedata [i].gameLevel + "Unlock");
		}

		// Level 1 is written as unlocked on every visit, so it is open even after PlayerPrefs are
		// cleared.
		PlayerPrefs.SetInt (gamedata [0].gameLevel + "Unlock", 1);
		gamedata [0].unlock = PlayerPrefs.GetInt (gamedata [0].gameLevel + "Unlock");

		// Unlocked is only set to true, here and in SaveScore, and never back to false.
		for (int ii = 0; ii < 11; ii++)
		{
			if (gamedata [ii].unlock == 1)
			{
				gamedata [ii].Unlocked = true;
			}
		}
		JugeLock ();
		StartCoroutine (JugeNewRecord ());
		ShowBestScore ();
		StateTotalScore ();
	}

	private IEnumerator SaveScore ()
	{
		// SceneControl waits 0.1 s and TimeControl 0.03 s after GameOver, so both read the values
		// this 0.02 s step saves.
		yield return new WaitForSeconds (0.02f);
		gamedata [SceneControl.LevelSceneNum-1].bestScore = PlayerPrefs.GetInt (gamedata[SceneControl.LevelSceneNum-1].gameLevel + "Score");
		
		// Only a strictly higher score counts as a record; the badge flag is consumed later by
		// JugeNewRecord.
		if (gamedata [SceneControl.LevelSceneNum - 1].currentScore > gamedata [SceneControl.LevelSceneNum - 1].bestScore)
		{
			gamedata [SceneControl.LevelSceneNum - 1].newRecord = true;
			PlayerPrefs.SetInt (gamedata [SceneControl.LevelSceneNum - 1].gameLevel + "Score", gamedata [SceneControl.LevelSceneNum-1].currentScore);// save bestScore to local
		}
		// Slot LevelSceneNum is the next level. Finishing level 3 with 275 against its goal of 270
		// writes "4Unlock" = 1, while a score equal to the goal does not unlock; level 11 has no
		// next level.
		if (SceneControl.LevelSceneNum < 11 && gamedata [SceneControl.LevelSceneNum-1].currentScore > gamedata [SceneControl.LevelSceneNum-1].GoalScore)
		{
			PlayerPrefs.SetInt (gamedata [SceneControl.LevelSceneNum].gameLevel + "Unlock", 1);
		}
		
		// Reloads every slot so the Unlocked flags read by SceneControl and TimeControl reflect
		// what was just saved.
		for (int i = 0; i < 11; i++)
		{
			gamedata [i].bestScore = PlayerPrefs.GetInt (gamedata [i].gameLevel + "Score");
			gamedata [i].unlock = PlayerPrefs.GetInt (gamedata [i].gameLevel + "Unlock");
			if (gamedata [i].unlock == 1)
			{
				gamedata [i].Unlocked = true;
			}
		}
	}
	
	private void GameOver ()
	{
		StartCoroutine (SaveScore ());
	}
}
