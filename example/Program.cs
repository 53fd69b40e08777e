// The start: an example host program that does the part of the Unity editor and engine. It builds the
// scene that the editor would hold, then runs the frame loop on commands read one a line (README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Holder for the objects made only to be copied, created switched off, so scripts added under
	/// it (by Wire or by BuildLevels) are never woken, started or updated. Copies made from its
	/// children are roots that take the child's own active flag, so they do run.
	/// </summary>
	private static GameObject prefabs;
	/// <summary>
	/// The screen roots in the order of the name list in Build; Show prints the active ones in that
	/// order.
	/// </summary>
	private static List<GameObject> screens;
	/// <summary>
	/// Every script added through Add, in the order added, kept so that Build can wire each one
	/// once the whole scene exists.
	/// </summary>
	private static List<MonoBehaviour> scripts;

	public static void Main ()
	{
		Build ();
		string line;
		// Ends when a script calls Application.Quit, which clears isPlaying, or when input runs
		// out and ReadLine gives null.
		while (Application.isPlaying && (line = Console.ReadLine ()) != null)
		{
			Command (line);
		}
	}

	/// <summary>
	/// Builds the scene with every script's public fields wired, then runs the first frame, in
	/// which the title screen comes up.
	/// </summary>
	public static void Build ()
	{
		scripts = new List<MonoBehaviour> ();
		screens = new List<GameObject> ();
		// Both holders start switched off, so scripts added to root are not woken yet; Awake and
		// OnEnable wait for root.SetActive (true) below, after every field has been wired.
		prefabs = Make ("Prefabs", null, false);
		GameObject root = Make ("SceneControl", null, false);
		SceneControl scene = Add<SceneControl> (null, root);
		SoundManage sound = Add<SoundManage> (null, root);
		DataControl data = Add<DataControl> (null, root);
		TimeControl time = Add<TimeControl> (null, root);
		ReadyControl ready = Add<ReadyControl> (null, root);
		// Each name must be a public field of SceneControl, because Set looks the field up by name
		// and a missing one makes GetField return null and SetValue throw. Each screen is its own
		// switched-off root, not a child of root.
		foreach (string name in new[] { "titleScene", "chooseScene", "level_1", "level_2", "level_3", "level_4", "level_5", "level_6", "level_7", "level_8", "level_9", "level_10", "level_11", "endScene" })
		{
			screens.Add (Make (name, null, false));
			Set (scene, name, screens [screens.Count - 1]);
		}
		Add<TitleMove> (null, scene.titleScene);
		Add<EndScore> (null, scene.endScene);
		for (int i = 1; i <= 11; i++)
		{
			LevelButton image = Add<LevelButton> ("ImgLevel_" + i, scene.chooseScene);
			image.level = i;
			// Lays the images out four to a row, one unit apart; for i = 6, (i - 1) % 4 = 1 gives
			// x = -0.5, and the integer division (i - 1) / 4 = 1 gives y = 0.5.
			image.transform.position = new Vector3 (-1.5f + (i - 1) % 4, 1.5f - (i - 1) / 4, 0f);
			// DataControl needs public fields ImgLevel_1 to ImgLevel_11 and BestScoreLevel_1 to
			// BestScoreLevel_11, or Set throws.
			Set (data, "ImgLevel_" + i, image.transform);
			Set (data, "BestScoreLevel_" + i, Add<tk2dTextMesh> ("BestScoreLevel_" + i, scene.chooseScene));
		}
		data.TotalScoreSprite = Make ("TotalScoreSprite", scene.chooseScene, true).transform;
		data.TotalScoreText = Add<tk2dTextMesh> ("TotalScoreText", scene.chooseScene);
		// A null name puts the text mesh on the switched-off "Level" object itself rather than on
		// a new child.
		time.Level = Add<tk2dTextMesh> (null, Make ("Level", root, false));
		time.LevelNum = Add<tk2dTextMesh> ("LevelNum", time.Level.gameObject);
		time.Hint = Make ("Hint", root, false);
		time.HintScore = Add<tk2dTextMesh> ("HintScore", time.Hint);
		time.Hint2 = Make ("Hint2", scene.endScene, false);
		time.HintScore2 = Add<tk2dTextMesh> ("HintScore2", time.Hint2);
		sound.soundSprite = Add<tk2dSprite> ("soundSprite", root);
		sound.soundSprite.SetSprite ("sound_on");
		// The sprite goes on the prefab so that every copy spawned from it carries one too, since
		// Instantiate copies components.
		ready.ready = Add<Ready> ("Ready", prefabs);
		ready.ready.gameObject.AddComponent<tk2dSprite> ();
		BuildLevels (scene);
		// The bound is read on every pass, so scripts that Wire adds for fields, appended to the
		// end of the list, are wired in turn.
		for (int i = 0; i < scripts.Count; i++)
		{
			Wire (scripts [i]);
		}
		// Switching root on sends Awake, then OnEnable, to each script under it. The screens are
		// separate roots and stay off, so their scripts wake only when a screen is switched on.
		root.SetActive (true);
		Engine.Step ();
	}

	/// <summary>
	/// The objects of the levels that have code: 1 tiles, 2 button, 3 lever, 10 board, 11 numbers.
	/// </summary>
	private static void BuildLevels (SceneControl scene)
	{
		Cube_1 tiles = Add<Cube_1> ("Cube_1", scene.level_1);
		// Cube_1 needs fields Prefab_0 to Prefab_16. Each tile gets a sprite and a 0.2 by 0.2 2D
		// box, so its spawned copies can overlap the 0.05 cursor box and get trigger messages.
		for (int i = 0; i < 17; i++)
		{
			CubeDestroy tile = Add<CubeDestroy> ("Tile_" + i, prefabs);
			tile.gameObject.AddComponent<tk2dSprite> ();
			tile.gameObject.AddComponent<Collider2D> ().size = new Vector3 (0.2f, 0.2f, 0f);
			Set (tiles, "Prefab_" + i, tile.gameObject);
		}
		cursor pointer = Add<cursor> ("cursor", scene.level_1);
		pointer.tag = "cursor";
		pointer.gameObject.AddComponent<Collider2D> ().size = new Vector3 (0.05f, 0.05f, 0f);

		Add<ButtonControl> ("ButtonControl", scene.level_2);

		RotateControl lever = Add<RotateControl> ("Lever", scene.level_3);
		lever.cursor = Add<cursor_3> ("cursor_3", scene.level_3).transform;
		Handle handle = Add<Handle> ("Handle", lever.gameObject);
		handle.FatherObj = lever.transform;
		// The handle sits one unit along z from the lever; its 3D boxes only overlap when their z
		// ranges meet as well, unlike the 2D boxes.
		handle.transform.localPosition = new Vector3 (0f, 0f, 1f);
		handle.gameObject.AddComponent<Collider> ().size = new Vector3 (0.2f, 0.2f, 0.2f);
		// Collider is a plain component, so with a name given it lands on a new child called
		// FinishingPoint.
		Collider finish = Add<Collider> ("FinishingPoint", scene.level_3);
		finish.tag = "finishingPoint";
		finish.transform.position = new Vector3 (1f, 0f, 0f);
		finish.size = new Vector3 (0.3f, 0.3f, 0.3f);

		PositionControl board = Add<PositionControl> ("PositionControl", scene.level_10);
		// Both cells and the coin live under the switched-off holder and act only through their
		// spawned copies.
		board.cube_1 = Add<Cube_10> ("Cell_1", prefabs);
		board.cube_2 = Add<Cube_10> ("Cell_2", prefabs);
		board.cube_1.gameObject.AddComponent<Collider2D> ().size = new Vector3 (0.7f, 0.7f, 0f);
		board.cube_2.gameObject.AddComponent<Collider2D> ().size = new Vector3 (0.7f, 0.7f, 0f);
		board.CoinObj = Make ("Coin", prefabs, true);
		board.CoinObj.tag = "coin";
		board.CoinObj.AddComponent<Collider2D> ().size = new Vector3 (0.3f, 0.3f, 0f);
		Add<HorseControl> ("Horse", scene.level_10).gameObject.AddComponent<Collider2D> ().size = new Vector3 (0.3f, 0.3f, 0f);

		NumControl numbers = Add<NumControl> ("NumControl", scene.level_11);
		numbers.Right = Add<Juge> ("Right", prefabs);
		numbers.Wrong = Add<Juge> ("Wrong", prefabs);
		// Right keeps the first value of JugeType, right, since the field is left at its default.
		numbers.Wrong.juge = JugeType.wrong;
	}

	/// <summary>
	/// Runs one typed command; each command runs frames (README).
	/// </summary>
	public static void Command (string line)
	{
		// Empty entries are dropped, so repeated spaces are harmless. number[i - 1] holds word i,
		// and numbers stays true only if every argument parsed, which the mouse and wait commands
		// require.
		string[] word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float[] number = new float[word.Length];
		bool numbers = true;
		for (int i = 1; i < word.Length; i++)
		{
			// The invariant culture makes "0.5" parse the same under any system locale.
			numbers &= float.TryParse (word [i], NumberStyles.Float, CultureInfo.InvariantCulture, out number [i - 1]);
		}
		// A blank line becomes "" and falls through to the unknown-command message.
		switch (word.Length == 0 ? "" : word [0])
		{
		case "send" when word.Length == 3:
			// Only an object active in the hierarchy counts, so same-named objects on hidden
			// screens are skipped and the first match wins.
			GameObject target = Engine.objects.Find (found => found.name == word [1] && found.activeInHierarchy);
			if (target == null)
			{
				Console.WriteLine ("no object " + word [1] + " on the screen");
				break;
			}
			target.SendMessage (word [2]);
			Engine.Step ();
			break;
		// The press is seen on this very frame, because Input.NextFrame compares the held flag
		// with the previous frame's.
		case "down" when numbers && word.Length == 3:
			Input.mousePosition = new Vector3 (number [0], number [1], 0f);
			Input.mouseHeld = true;
			Engine.Step ();
			break;
		case "move" when numbers && (word.Length == 3 || word.Length == 4):
			Vector3 from = Input.mousePosition;
			// Frames are seconds / 0.02, rounded, with at least one; "move 1 0 0.5" gives 25
			// frames, each covering 1/25 of the way. Without a third number, number[2] stays 0, so
			// the pointer jumps in one frame.
			int frames = Math.Max (1, (int)Math.Round (number [2] / Time.deltaTime));
			for (int i = 1; i <= frames; i++)
			{
				// Straight-line steps from where the pointer was when the command began.
				Input.mousePosition = from + (new Vector3 (number [0], number [1], 0f) - from) * ((float)i / frames);
				Engine.Step ();
			}
			break;
		case "up" when word.Length == 1:
			Input.mouseHeld = false;
			Engine.Step ();
			break;
		// The key is held for exactly one frame, so GetKey reports it only during that Step.
		case "key" when word.Length == 2 && Enum.TryParse (word [1], out KeyCode key):
			Input.keysHeld.Add (key);
			Engine.Step ();
			Input.keysHeld.Remove (key);
			break;
		case "wait" when numbers && word.Length == 2:
			// Runs round(seconds / 0.02) frames; "wait 1" gives 50, and anything under 0.01 s
			// gives none.
			Engine.Run (number [0]);
			break;
		case "show" when word.Length == 1:
			Show ();
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	/// <summary>
	/// Prints the active screens, each active text and each sprite that was set, and each live
	/// spawned copy with its position.
	/// </summary>
	private static void Show ()
	{
		Console.WriteLine ("screens: " + string.Join (" ", screens.FindAll (screen => screen.activeInHierarchy).ConvertAll (screen => screen.name)));
		foreach (GameObject shown in Engine.objects)
		{
			if (!shown.activeInHierarchy)
			{
				continue;
			}
			tk2dTextMesh text = shown.GetComponent<tk2dTextMesh> ();
			tk2dSprite sprite = shown.GetComponent<tk2dSprite> ();
			if (text != null && text.text != null)
			{
				Console.WriteLine ("text " + shown.name + ": " + text.text);
			}
			if (sprite != null && sprite.spriteName != null)
			{
				Console.WriteLine ("sprite " + shown.name + ": " + sprite.spriteName);
			}
			// Only copies made by Instantiate are marked spawned, so the prefabs themselves are
			// never listed.
			if (shown.spawned)
			{
				Console.WriteLine ("spawned " + shown.name + " at " + shown.transform.position);
			}
		}
	}

	/// <summary>
	/// Gives each public field still empty an object named after it: a clip, a child object, a text
	/// mesh, sprite or sound source on a child, or a script on a prefab under the switched-off holder.
	/// </summary>
	private static void Wire (MonoBehaviour script)
	{
		// DeclaredOnly skips inherited fields. Value-type fields and fields already set, such as
		// those Build assigned, are left as they are.
		foreach (FieldInfo field in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			Type type = field.FieldType;
			if (type.IsValueType || field.GetValue (script) != null)
			{
				continue;
			}
			object value;
			if (type == typeof (AudioClip))
			{
				value = new AudioClip (field.Name);
			}
			else if (type == typeof (GameObject))
			{
				value = Make (field.Name, script.gameObject, true);
			}
			else if (type == typeof (Transform))
			{
				value = Make (field.Name, script.gameObject, true).transform;
			}
			else
			{
				// A script type is placed under the switched-off holder, so it stays asleep as a
				// spawn source. Any other component goes on a new child of the script's own
				// object.
				value = Add (type, field.Name, typeof (MonoBehaviour).IsAssignableFrom (type) ? prefabs : script.gameObject);
			}
			// AudioSource.Play prints the clip's name, so each wired source gets a clip named
			// after its field.
			if (value is AudioSource source)
			{
				source.clip = new AudioClip (field.Name);
			}
			field.SetValue (script, value);
		}
	}

	private static T Add<T> (string name, GameObject parent) where T : Component
	{
		return (T)Add (typeof (T), name, parent);
	}

	/// <summary>
	/// Adds the component to the parent itself when no name is given, else to a new child.
	/// </summary>
	private static Component Add (Type type, string name, GameObject parent)
	{
		// The new child is switched on itself, but it stays inactive in the hierarchy while its
		// parent is off.
		Component added = (name == null ? parent : Make (name, parent, true)).AddComponent (type);
		if (added is MonoBehaviour script)
		{
			// Recorded so that Build's wiring loop reaches scripts added at any point, Wire's
			// included.
			scripts.Add (script);
		}
		return added;
	}

	private static GameObject Make (string name, GameObject parent, bool active)
	{
		GameObject made = new GameObject (name);
		// The flag is set before parenting; the parent setter then calls Changed again, so scripts
		// added later wake only if the whole chain is active.
		made.SetActive (active);
		made.transform.parent = parent?.transform;
		return made;
	}

	private static void Set (object target, string field, object value)
	{
		// Public instance fields only; a name the type lacks makes GetField return null and this
		// line throw.
		target.GetType ().GetField (field).SetValue (target, value);
	}
}
