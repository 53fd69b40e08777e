using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Launches the game in this process as its start does, and plays typed commands.
/// </summary>
public static class Game
{
	private static Dictionary<FieldInfo, object> initial;
	private static StringWriter output;

	/// <summary>
	/// Sets every static field of the game, the stand-ins and the start back to its first value, as
	/// a new process would have it.
	/// </summary>
	public static void Fresh ()
	{
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object> ();
			foreach (Type type in typeof (Program).Assembly.GetTypes ())
			{
				foreach (FieldInfo field in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!field.IsLiteral && !field.IsInitOnly && !type.ContainsGenericParameters)
					{
						initial [field] = field.GetValue (null);
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> field in initial)
		{
			object value = field.Value;
			if (value is Array array)
			{
				value = array.Clone ();
			}
			else if (value is IEnumerable && !(value is string))
			{
				value = Activator.CreateInstance (value.GetType ());
			}
			field.Key.SetValue (null, value);
		}
		output = new StringWriter ();
		Console.SetOut (output);
	}

	public static void Launch ()
	{
		Fresh ();
		Program.Build ();
	}

	/// <summary>
	/// Launches, opens the picker and picks the level, which a save has unlocked first where given.
	/// </summary>
	public static void Pick (int level, bool saved = false)
	{
		Launch ();
		if (saved)
		{
			PlayerPrefs.SetInt (level + "Unlock", 1);
		}
		Do ("send SceneControl StartButton", "send ImgLevel_" + level + " LevelClick");
	}

	/// <summary>
	/// Runs the commands, one a line, and gives back the lines they printed.
	/// </summary>
	public static List<string> Do (params string[] commands)
	{
		int from = output.GetStringBuilder ().Length;
		foreach (string command in string.Join ("\n", commands).Split ('\n'))
		{
			Program.Command (command);
		}
		return Lines (output.ToString ().Substring (from));
	}

	public static List<string> Lines (string printed)
	{
		return new List<string> (printed.Split (Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}

	public static List<string> Printed ()
	{
		return Lines (output.ToString ());
	}

	public static string Text (List<string> shown, string name)
	{
		string line = shown.Find (found => found.StartsWith ("text " + name + ": "));
		return line?.Substring (name.Length + 7);
	}

	public static int Count (List<string> shown, string start)
	{
		return shown.FindAll (found => found.StartsWith (start)).Count;
	}
}
