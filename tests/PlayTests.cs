/*
 * Plays the whole game from the start's scene through text commands. Game.Launch or Game.Pick
 * builds a fresh scene, and Game.Do runs commands such as send, wait, down, move, up and show. The
 * tests then read the printed lines for played clips, spawned objects, sprite names, screen lists
 * and text values. Some checks also reach into Engine.objects, static fields such as
 * DataControl.gamedata and TimeControl.isStart, or PlayerPrefs. Each Do returns only the lines it
 * printed, so an assertion about a stage reads the output of the Do that produced it. Helpers
 * build long command strings from square coordinates and press counts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The game, played through the start's scene and commands as a user plays them.
/// </summary>
public class PlayTests
{
	[Fact]
	public void LaunchShowsTheTitleWipesTheSavesAndPlaysTitleMusic ()
	{
		Game.Fresh ();
		PlayerPrefs.SetInt ("1Score", 300);
		// Main reads its commands from standard input; here it waits five seconds and prints the
		// scene once. The 1Score saved beforehand must read zero afterward, so launching wipes
		// saves.
		Console.SetIn (new StringReader ("wait 5\nshow\n"));
		Program.Main ();
		List<string> printed = Game.Printed ();
		Assert.Equal ("play Title", printed [0]);
		Assert.Contains ("screens: titleScene", printed);
		Assert.Equal (0, PlayerPrefs.GetInt ("1Score"));
		TitleMove title = Engine.objects.Find (found => found.name == "titleScene").GetComponent<TitleMove> ();
		// The quaternion's z component is checked, not an angle; the narrow range pins how far the
		// pointer has turned after the five-second wait.
		Assert.InRange (title.timerPointer.localRotation.z, -0.56f, -0.55f);
		Assert.Equal (1.1f, title.transform.localScale.x);
	}

	[Fact]
	public void StartButtonOpensThePickerWithBestScoresAndLocksWhileTitleMusicGoesOn ()
	{
		Game.Launch ();
		List<string> shown = Game.Do ("send SceneControl StartButton", "show");
		Assert.Equal ("play SoundStart", shown [0]);
		Assert.Contains ("screens: chooseScene", shown);
		Assert.DoesNotContain ("play Title", shown);
		for (int level = 1; level <= 11; level++)
		{
			Assert.Equal ("0", Game.Text (shown, "BestScoreLevel_" + level));
		}
		Assert.Equal ("0", Game.Text (shown, "TotalScoreText"));
		// Eleven levels show ten locks. No lock may appear at (-1.50, 1.50, -0.01), and in these
		// tests only level 1 opens without a save.
		Assert.Equal (10, Game.Count (shown, "spawned lockImg(Clone)"));
		Assert.DoesNotContain ("spawned lockImg(Clone) at (-1.50, 1.50, -0.01)", shown);
	}

	[Fact]
	public void ALockedLevelDoesNothingAndAnOpenOneCountsDownThenRunsTheTimer ()
	{
		Game.Launch ();
		// Level 2 has no save here, so clicking it leaves the picker up. Level 1 then opens with
		// the countdown sprite Ready_3 and a goal of 240.
		List<string> locked = Game.Do ("send SceneControl StartButton", "send ImgLevel_2 LevelClick", "wait 0.5", "show");
		Assert.Contains ("screens: chooseScene", locked);
		List<string> open = Game.Do ("send ImgLevel_1 LevelClick", "wait 0.2", "show");
		Assert.Contains ("screens: level_1", open);
		Assert.Contains ("play Ingame", open);
		Assert.Contains ("play daojishi", open);
		Assert.Contains ("sprite Ready(Clone): Ready_3", open);
		Assert.Equal ("1", Game.Text (open, "LevelNum"));
		Assert.Equal ("240", Game.Text (open, "HintScore"));
		// After 3.5 s more, the three countdown clips have played in order and the timer still
		// reads 0.000. Only after one more second does SoundTimer play and the time move.
		List<string> counted = Game.Do ("wait 3.5", "show");
		Assert.Equal (new[] { "play sound2", "play sound1", "play soundGo" }, counted.GetRange (0, 3));
		Assert.Equal ("0.000", Game.Text (counted, "timeText"));
		List<string> running = Game.Do ("wait 1", "show");
		Assert.Equal ("play SoundTimer", running [0]);
		Assert.NotEqual ("0.000", Game.Text (running, "timeText"));
	}

	[Fact]
	public void TheRoundEndsAtElevenSecondsWithTimeOverResultMusicAndTheEndScreen ()
	{
		Game.Pick (1);
		// The round must still run at 14.8 s and be over by 15.3 s. Since the timer lasts 11 s, it
		// must start between 3.8 and 4.3 s after the pick. The end plays Result before
		// SoundTimeOver and puts endScene over level_1.
		List<string> before = Game.Do ("wait 14.8", "show");
		Assert.DoesNotContain ("play SoundTimeOver", before);
		Assert.Equal ("screens: level_1", before.Find (line => line.StartsWith ("screens")));
		List<string> after = Game.Do ("wait 0.5", "show");
		Assert.Equal (new[] { "play Result", "play SoundTimeOver", "screens: level_1 endScene" }, after.GetRange (0, 3));
		Assert.Equal ("11.000", Game.Text (after, "timeText"));
		Assert.Equal ("0", Game.Text (after, "endScore"));
		Assert.Equal ("0", Game.Text (after, "bestScore"));
		Assert.Equal ("240", Game.Text (after, "HintScore2"));
	}

	[Fact]
	public void Level1TilesThatTheCursorLeavesSpinAwayAndScoreOneEach ()
	{
		Game.Pick (1);
		// During the countdown, a drag across the board scores nothing and all 400 tiles stay. The
		// same drag after the timer starts takes 20 tiles, each with one clip and one point; wait
		// 0.4 lets them go before the count of 380.
		List<string> countdown = Game.Do ("wait 1", "down -2.5 0", "move 3.5 0 1", "up", "show");
		Assert.Equal ("0", Game.Text (countdown, "ScoreText"));
		Assert.Equal (400, Game.Count (countdown, "spawned Tile_"));
		List<string> dragged = Game.Do ("wait 3", "down -2.5 0", "move 3.5 0 2", "up", "wait 0.4", "show");
		Assert.Equal (20, Game.Count (dragged, "play audios"));
		Assert.Equal ("20", Game.Text (dragged, "ScoreText"));
		Assert.Equal (380, Game.Count (dragged, "spawned Tile_"));
		Assert.Equal ("20", Game.Text (Game.Do ("wait 9", "show"), "endScore"));
	}

	[Fact]
	public void Level2PressesScoreNothingBeforeTheTimerAndSixEachWhileItRuns ()
	{
		Game.Pick (2, true);
		// Before the timer runs, a press still swaps the button sprite down and up but leaves
		// NumText at 0. After wait 4, three presses give 3 × 6 = 18.
		List<string> early = Game.Do ("send ButtonControl ButtonClickDown", "show");
		Assert.Equal ("0", Game.Text (early, "NumText"));
		Assert.Contains ("sprite Button: ButtonDown", early);
		Assert.Contains ("sprite Button: ButtonUp", Game.Do ("send ButtonControl ButtonClickUp", "show"));
		Game.Do ("wait 4");
		List<string> pressed = Game.Do ("send ButtonControl ButtonClickDown", "send ButtonControl ButtonClickDown", "send ButtonControl ButtonClickDown", "show");
		Assert.Equal ("18", Game.Text (pressed, "NumText"));
		Assert.Equal ("18", Game.Text (Game.Do ("wait 12", "show"), "endScore"));
	}

	[Fact]
	public void Level3LeverPassesThroughTheFinishingPointScoreTenInTheScoringDirectionOnly ()
	{
		Game.Pick (3, true);
		// The cursor is pressed at (0, 2) on the lever, then moved round a circle of radius 2 in
		// quarter turns.
		Game.Do ("wait 4.5", "down 0 2", "send Lever clickDown");
		// Going through (2, 0) first is a clockwise lap and scores 0. The next lap runs the other
		// way back to (0, 2) and scores 10 with one clip.
		List<string> clockwise = Game.Do ("move 2 0 0.5", "move 0 -2 0.5", "move -2 0 0.5", "move 0 2 0.5", "show");
		Assert.Equal ("0", Game.Text (clockwise, "ScoreText"));
		List<string> counter = Game.Do ("move -2 0 0.5", "move 0 -2 0.5", "move 2 0 0.5", "move 0 2 0.5", "show");
		Assert.Equal ("play audios", counter [0]);
		Assert.Equal ("10", Game.Text (counter, "ScoreText"));
		Assert.Equal ("10", Game.Text (Game.Do ("up", "send Lever clickUp", "wait 8", "show"), "endScore"));
	}

	[Fact]
	public void Level10PieceMovesInLineOnlyAndScoresFiftyOnTheCoin ()
	{
		Game.Pick (10, true);
		Game.Do ("wait 4.5");
		Transform horse = Engine.objects.Find (found => found.name == "Horse").transform;
		Vector3 coin = Engine.objects.Find (found => found.name == "Coin(Clone)").transform.position;
		// Squares lie 0.72 apart from (-1.7, -2.4). A coin at (0.46, -0.96) gives column
		// round(2.16 / 0.72) = 3 and row round(1.44 / 0.72) = 2.
		int column = (int)Math.Round ((coin.x + 1.7f) / 0.72f), row = (int)Math.Round ((coin.y + 2.4f) / 0.72f);
		// The refused click goes to the diagonal square (1, 1), or to (2, 2) when the coin sits on
		// (1, 1), so it never lands on the coin.
		int wrong = column == 1 && row == 1 ? 2 : 1;
		Vector3 start = horse.position;
		Assert.Contains ("play SoundMoveWrong", Game.Do (Click (wrong, wrong)));
		Assert.Equal (start, horse.position);
		// Moving along row 0 to the coin's column and then up that column keeps each step in a
		// straight line. Eating the coin spawns exactly one new coin.
		List<string> eaten = Game.Do (Click (column, 0), Click (column, row), "wait 0.5", "show");
		Assert.Contains ("play SoundEatCoin", eaten);
		Assert.Equal ("50", Game.Text (eaten, "ScoreText"));
		Assert.Equal (1, Game.Count (eaten, "spawned Coin(Clone)"));
		Assert.Equal ("50", Game.Text (Game.Do ("wait 11", "show"), "endScore"));
	}

	private static string Click (int column, int row)
	{
		// Invariant formatting writes decimal points as dots in any culture. The up on a second
		// line completes the click.
		return FormattableString.Invariant ($"down {-1.7f + 0.72f * column} {-2.4f + 0.72f * row}\nup");
	}

	[Fact]
	public void Level11TheLargerNumberScoresTwentyAndTheSmallerShowsTheWrongMarker ()
	{
		Game.Pick (11, true);
		List<string> shown = Game.Do ("wait 4.5", "show");
		// The right button depends on the numbers shown after the countdown, so the test reads
		// both texts and presses the smaller one first. It then presses the larger twice, which
		// yields one Right marker and 20, not 40.
		bool leftLarger = int.Parse (Game.Text (shown, "NumText_1_1")) > int.Parse (Game.Text (shown, "NumText_1_2"));
		List<string> wrong = Game.Do ("send NumControl Button_1_" + (leftLarger ? 2 : 1), "show");
		Assert.Contains ("play SoundWrong", wrong);
		Assert.Equal (1, Game.Count (wrong, "spawned Wrong(Clone)"));
		Assert.Equal ("0", Game.Text (wrong, "ScoreText"));
		string larger = "send NumControl Button_1_" + (leftLarger ? 1 : 2);
		List<string> right = Game.Do (larger, larger, "show");
		Assert.Contains ("play SoundRight", right);
		Assert.Equal (1, Game.Count (right, "spawned Right(Clone)"));
		Assert.Equal ("20", Game.Text (right, "ScoreText"));
		Assert.Equal ("20", Game.Text (Game.Do ("wait 11", "show"), "endScore"));
	}

	[Fact]
	public void AScoreAboveTheGoalIsSavedAsTheBestAndOpensTheNextLevelAndOneUnderItDoesNot ()
	{
		// Level 2 scores 6 a press against a goal of 280. 46 presses give 276, one press short, so
		// nothing opens. After a restart and its countdown, 47 presses give 282, which is saved as
		// 2Score, removes HintScore2 and sets gamedata[2].Unlocked.
		Game.Pick (2, true);
		Game.Do ("wait 4.2");
		List<string> under = Game.Do (Presses (46), "wait 11", "show");
		Assert.Equal ("276", Game.Text (under, "endScore"));
		Assert.Equal ("276", Game.Text (under, "bestScore"));
		Assert.Equal ("280", Game.Text (under, "HintScore2"));
		Assert.False (DataControl.gamedata [2].Unlocked);
		List<string> above = Game.Do ("send SceneControl EndToRestartTransformScene", "wait 4.2", Presses (47), "wait 11", "show");
		Assert.Equal ("282", Game.Text (above, "endScore"));
		Assert.Equal ("282", Game.Text (above, "bestScore"));
		Assert.Null (Game.Text (above, "HintScore2"));
		Assert.Equal (282, PlayerPrefs.GetInt ("2Score"));
		Assert.True (DataControl.gamedata [2].Unlocked);
	}

	private static string Presses (int count)
	{
		// One press command per line, so Do splits them back into single commands.
		return string.Join ("\n", Enumerable.Repeat ("send ButtonControl ButtonClickDown", count));
	}

	[Fact]
	public void EndScreenRestartsPicksOrMovesToAnOpenNextLevelAndPulsesTheHintWhileItIsLocked ()
	{
		Game.Pick (1);
		// A score of 20 is below level 1's goal of 240. So Next leaves the end screen up, and the
		// locked hint shows at a scale of 1.2.
		Game.Do ("wait 4.5", "down -2.5 0", "move 3.5 0 2", "up", "wait 10");
		List<string> locked = Game.Do ("send SceneControl EndToNextTransformScene", "show");
		Assert.Contains ("screens: level_1 endScene", locked);
		Assert.Equal (1.2f, TimeControl.instance.Hint2.transform.localScale.x);
		// In the picker the best and total read 20 and two newRecord markers spawn. A restarted
		// round that scores nothing leaves the total at 20 and spawns no markers.
		List<string> picker = Game.Do ("send SceneControl EndToSelectTransformScene", "wait 1", "show");
		Assert.Contains ("screens: chooseScene", picker);
		Assert.Equal ("20", Game.Text (picker, "BestScoreLevel_1"));
		Assert.Equal ("20", Game.Text (picker, "TotalScoreText"));
		Assert.Equal (2, Game.Count (picker, "spawned newRecord(Clone)"));
		List<string> restarted = Game.Do ("send ImgLevel_1 LevelClick", "wait 15.5", "send SceneControl EndToRestartTransformScene", "wait 0.5", "show");
		Assert.Contains ("screens: level_1", restarted);
		Assert.Contains ("Restart", restarted);
		Assert.Contains ("sprite Ready(Clone): Ready_3", restarted);
		// Saved unlocks for levels 10 and 11 let Next from level 10 open level 11. Next from level
		// 11, the last one, goes back to the picker.
		PlayerPrefs.SetInt ("10Unlock", 1);
		PlayerPrefs.SetInt ("11Unlock", 1);
		List<string> kept = Game.Do ("wait 15", "send SceneControl EndToSelectTransformScene", "wait 1", "show");
		Assert.Equal ("20", Game.Text (kept, "TotalScoreText"));
		Assert.Equal (0, Game.Count (kept, "spawned newRecord(Clone)"));
		List<string> next = Game.Do ("send ImgLevel_10 LevelClick", "wait 15.5", "send SceneControl EndToNextTransformScene", "wait 0.5", "show");
		Assert.Contains ("screens: level_11", next);
		Assert.Equal ("11", Game.Text (next, "LevelNum"));
		List<string> last = Game.Do ("wait 15", "send SceneControl EndToNextTransformScene", "wait 0.5", "show");
		Assert.Contains ("screens: chooseScene", last);
	}

	[Fact]
	public void RestartAndExitActOnlyWhileTheRoundRuns ()
	{
		Game.Pick (1);
		// During the countdown, RestartButton and ExitButton change nothing, so only the level_1
		// screen line appears.
		Assert.Equal (new[] { "screens: level_1" }, Game.Do ("wait 1", "send SceneControl RestartButton", "send SceneControl ExitButton", "show").FindAll (line => line.StartsWith ("screens")));
		// Once the timer runs, restart resets the score and the 400 tiles and replays the
		// countdown clip. Exit then goes to the picker with title music, no tiles and the timer
		// stopped.
		List<string> restarted = Game.Do ("wait 3.5", "down -2.5 0", "move 3.5 0 2", "up", "send SceneControl RestartButton", "wait 0.5", "show");
		Assert.Equal ("0", Game.Text (restarted, "ScoreText"));
		Assert.Equal (400, Game.Count (restarted, "spawned Tile_"));
		Assert.Contains ("play daojishi", restarted);
		List<string> left = Game.Do ("wait 4", "send SceneControl ExitButton", "wait 0.5", "show");
		Assert.Contains ("screens: chooseScene", left);
		Assert.Contains ("play Title", left);
		Assert.Equal (0, Game.Count (left, "spawned Tile_"));
		Assert.False (TimeControl.isStart);
		// Leaving mid-round through LevelToSelectButton also stops the round: waiting past 11 s
		// brings no time-over sound.
		List<string> back = Game.Do ("send ImgLevel_1 LevelClick", "wait 4.5", "send SceneControl LevelToSelectButton", "wait 12", "show");
		Assert.Contains ("screens: chooseScene", back);
		Assert.DoesNotContain ("play SoundTimeOver", back);
		Assert.False (TimeControl.isStart);
	}

	[Fact]
	public void LeavingALevelTakesItsScriptsOffTheGameEvents ()
	{
		Game.Launch ();
		int[] levels = { 1, 2, 3, 10, 11 };
		foreach (int level in levels)
		{
			PlayerPrefs.SetInt (level + "Unlock", 1);
		}
		Game.Do ("send SceneControl StartButton");
		// Opening and leaving each level must bring the handler count back to what the picker had,
		// so no level script stays subscribed.
		int before = Handlers ("GameStart") + Handlers ("GameOver");
		foreach (int level in levels)
		{
			Game.Do ("send ImgLevel_" + level + " LevelClick", "wait 4.5", "send SceneControl LevelToSelectButton", "wait 0.5");
			Assert.Equal (before, Handlers ("GameStart") + Handlers ("GameOver"));
		}
	}

	private static int Handlers (string gameEvent)
	{
		// GameStart and GameOver are read as private static fields, and their invocation lists are
		// counted.
		Delegate handlers = (Delegate)typeof (GameEventManager).GetField (gameEvent, BindingFlags.Static | BindingFlags.NonPublic).GetValue (null);
		return handlers.GetInvocationList ().Length;
	}

	[Fact]
	public void SoundSwitchFlipsTheSpriteFadesTheMusicAndSilencesEveryEffect ()
	{
		Game.Launch ();
		// With sound switched off first, only Title and Ingame print, and no effect clips from the
		// picker, countdown or tiles. BgMusic stays at volume 0 until switched back to 1.
		List<string> off = Game.Do ("send SceneControl SoundSwitch", "send SceneControl StartButton", "send ImgLevel_1 LevelClick", "wait 4.5", "down -2.5 0", "move 3.5 0 1", "show");
		Assert.Contains ("sprite soundSprite: sound_off", off);
		Assert.Equal (new[] { "play Title", "play Ingame" }, off.FindAll (line => line.StartsWith ("play")));
		AudioSource music = Engine.objects.Find (found => found.name == "BgMusic").GetComponent<AudioSource> ();
		Assert.Equal (0f, music.volume);
		Assert.Contains ("sprite soundSprite: sound_on", Game.Do ("send SceneControl SoundSwitch", "show"));
		Assert.Equal (1f, music.volume);
	}

	[Fact]
	public void EscapeQuits ()
	{
		Game.Fresh ();
		// Escape comes before show and no title screen line is printed, so the run ends and
		// Application.isPlaying is false.
		Console.SetIn (new StringReader ("key Escape\nshow\n"));
		Program.Main ();
		Assert.False (Application.isPlaying);
		Assert.DoesNotContain ("screens: titleScene", Game.Printed ());
	}
}
