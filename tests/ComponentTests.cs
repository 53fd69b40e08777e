/*
 * Drives single game components outside the built scene. Each test resets static state with
 * Game.Fresh, builds GameObjects by hand and advances time with Engine.Step or Engine.Run. It then
 * checks the component's fields, events and active flags. Messages reach components through
 * Messenger.Broadcast or SendMessage, and input arrives through the Input.mouseHeld flag, so each
 * assertion follows the step that should have caused it.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The components that the game's scene does not use, run by a caller through the frame loop.
/// </summary>
public class ComponentTests
{
	[Fact]
	public void TimerControlCountsItsTimerDownAfterGameStartAndEndsTheRoundAtZero ()
	{
		Game.Fresh ();
		int over = 0;
		GameEventManager.GameOver += () => over++;
		// Timer is static and set before the component exists. The first 0.5 s, run before
		// TriggerGameStart, must leave it at 1, so the countdown waits for the game-start event.
		TimerControl.Timer = 1f;
		new GameObject ("Timer").AddComponent<TimerControl> ();
		Engine.Run (0.5f);
		Assert.Equal (1f, TimerControl.Timer);
		GameEventManager.TriggerGameStart ();
		Engine.Run (0.9f);
		Assert.Equal (0, over);
		// From 1 s, 0.9 s of running leaves about 0.1, checked as a range rather than an exact
		// float. The next 0.2 s crosses zero, so GameOver fires exactly once and isStart is
		// cleared.
		Assert.InRange (TimerControl.Timer, 0.05f, 0.15f);
		Engine.Run (0.2f);
		Assert.Equal (1, over);
		Assert.False (TimerControl.isStart);
	}

	[Fact]
	public void SceneManageShowsTheNamedSectionAtOnceOrAfterAPositiveOrNegativeDelay ()
	{
		Game.Fresh ();
		GameObject holder = new GameObject ("SceneManage");
		// The holder stays inactive while the four section fields are filled by reflection, so the
		// code that runs on activation sees all four set. Index 0 of the array is unused, so each
		// index matches its Scene0N name.
		holder.SetActive (false);
		SceneManage manage = holder.AddComponent<SceneManage> ();
		GameObject[] section = new GameObject[5];
		for (int i = 1; i <= 4; i++)
		{
			section [i] = new GameObject ("Scene0" + i);
			section [i].SetActive (false);
			typeof (SceneManage).GetField ("Scene0" + i).SetValue (manage, section [i]);
		}
		holder.SetActive (true);
		Engine.Step ();
		Assert.True (section [1].activeSelf);
		Messenger.Broadcast ("switchScene", "Scene03");
		Assert.False (section [1].activeSelf);
		Assert.True (section [3].activeSelf);
		Messenger.Broadcast ("switchSceneDelay", "Scene02", 0.2f);
		// A positive delay hides the current section at once and shows the new one only after the
		// delay has run out.
		Assert.False (section [3].activeSelf || section [2].activeSelf);
		Engine.Run (0.2f);
		Assert.True (section [2].activeSelf);
		// With a negative delay the order is reversed: the new section shows at once, and the old
		// one is hidden after 0.2 s.
		Messenger.Broadcast ("switchSceneDelay", "Scene04", -0.2f);
		Assert.True (section [4].activeSelf && section [2].activeSelf);
		Engine.Run (0.2f);
		Assert.False (section [2].activeSelf);
		Assert.True (section [4].activeSelf);
	}

	[Fact]
	public void UserInputRaisesTouchDownAndUpWhileItAcceptsInputAndNoTouchDownWhileItDoesNot ()
	{
		Game.Fresh ();
		UserInput input = new GameObject ("UserInput").AddComponent<UserInput> ();
		int down = 0, up = 0;
		input.touchDown += () => down++;
		input.touchUp += () => up++;
		// After GameStart, one held frame and then one released frame give one touchDown and one
		// touchUp. After GamePause, a fresh press adds no touchDown.
		input.gameObject.SendMessage ("GameStart");
		Input.mouseHeld = true;
		Engine.Step ();
		Input.mouseHeld = false;
		Engine.Step ();
		Assert.Equal ((1, 1), (down, up));
		input.gameObject.SendMessage ("GamePause");
		Input.mouseHeld = true;
		Engine.Step ();
		Assert.Equal (1, down);
	}
}
