/*
 * Runs each level's timer. GameStart resets the pointer and text, then waits 4 s, the length of
 * the four one-second countdown steps, before setting isStart and AcceptInput. While running,
 * Update turns the pointer 6 degrees per second and counts up; at 11 s it clamps the time and
 * fires GameOver. GameOver stops the timer and, after SaveScore has had time to run, shows Hint2
 * with the goal when the next level is still locked. The static instance gives SceneControl access
 * to the timer sound and Hint2.
 */
using UnityEngine;
using System.Collections;

public class TimeControl : MonoBehaviour
{
	public tk2dTextMesh timeText;
	public Transform timerPointer, timerCenter;
	private float time;
	public static bool isStart, AcceptInput;
	private Vector3 InitPosition;
	public tk2dTextMesh Level, LevelNum;
	public GameObject Hint, Hint2;
	public tk2dTextMesh HintScore, HintScore2;
	public AudioSource SoundTimer;
	public AudioClip SoundTimeOver;
	public static TimeControl instance;
	
	void Awake ()
	{
		instance = this;
	}

	void OnEnable ()
	{
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		InitPosition = timerPointer.position;
	}

	void OnDisable ()
	{
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;
	}

	void Update ()
	{
		if (isStart)
		{
			// At 6 degrees per second the pointer turns about 66 degrees over the 11 s round.
			timerPointer.RotateAround (timerCenter.position, Vector3.forward, Time.deltaTime * -6f);
			// The time is checked before it is increased, so the shown text never passes 11.000.
			if (time >= 11f)
			{
				time = 11f;
				GameEventManager.TriggerGameOver ();
			}
			timeText.text = time.ToString ("0.000");
			time += Time.deltaTime;
		}
		// Labels are hidden during a scene change so the next GameStart shows them fresh.
		if (SceneControl.recycle)
		{
			Level.gameObject.SetActive (false);
			Hint.SetActive(false);
		}
	}
	
	private IEnumerator WaitForStart ()
	{
		isStart = false;
		AcceptInput = false;
		time = 0;
		timeText.text = time.ToString ("0.000");
		// Slot LevelSceneNum is the next level while the hint shows the current level's goal: on
		// level 2, if level 3 is locked, the hint shows 280.
		if (SceneControl.LevelSceneNum < 11 && !DataControl.gamedata[SceneControl.LevelSceneNum].Unlocked)
		{
			Hint.SetActive (true);
			HintScore.text = string.Empty + DataControl.gamedata[SceneControl.LevelSceneNum-1].GoalScore;
		}
		yield return new WaitForSeconds (4f);
		isStart = true;
		AcceptInput = true;
		if (SoundManage.SoundOn)
		{
			SoundTimer.Play ();
		}
	}
	
	private void GameStart ()
	{
		Level.gameObject.SetActive (true);
		LevelNum.text = string.Empty + SceneControl.LevelSceneNum;
		timerPointer.eulerAngles = new Vector3 (0,0,0);
		timerPointer.position = InitPosition;
		StartCoroutine (WaitForStart ());
	}

	private IEnumerator waitToJuge ()
	{
		// 0.03 s is longer than SaveScore's 0.02 s wait, so a level unlocked by this round is
		// already marked and the hint stays hidden.
		yield return new WaitForSeconds (0.03f);
		if (SceneControl.LevelSceneNum < 11 && !DataControl.gamedata[SceneControl.LevelSceneNum].Unlocked)
		{
			Hint2.SetActive (true);
			HintScore2.text = string.Empty + DataControl.gamedata[SceneControl.LevelSceneNum-1].GoalScore;
		}
		else
		{
			Hint2.SetActive(false);
		}		
	}

	private void GameOver ()
	{
		isStart = false;
		AcceptInput = false;
		if (SoundManage.SoundOn && SoundTimer.isPlaying)
		{
			SoundTimer.Stop ();
			tk2dUIAudioManager.Instance.Play (SoundTimeOver);
		}
		StartCoroutine (waitToJuge ());
	}
}
