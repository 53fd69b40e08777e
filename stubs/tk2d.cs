// Stand-in for 2D Toolkit (tk2d): text meshes and sprites keep what is set on them, with no renderer;
// the UI audio manager prints the clip it would play.
using UnityEngine;

public class tk2dTextMesh : Component
{
	public string text;
	public Color color = Color.white;
}

/// <summary>
/// A blank placeholder sprite, 0.2 by 0.2 units, that keeps the name of the sprite set on it.
/// </summary>
public class tk2dSprite : Component
{
	public string spriteName;
	public Color color = Color.white;

	public void SetSprite (string name)
	{
		spriteName = name;
	}

	public Bounds GetBounds ()
	{
		return new Bounds { size = new Vector3 (0.2f, 0.2f, 0f) };
	}
}

public class tk2dUIAudioManager
{
	public static readonly tk2dUIAudioManager Instance = new tk2dUIAudioManager ();

	public void Play (AudioClip clip)
	{
		Debug.Log ("play " + clip.name);
	}
}
