using UnityEngine;

/// <summary>
/// Carried by each level image in the picker; its button sends LevelClick.
/// </summary>
public class LevelButton : MonoBehaviour
{
	public int level;

	/// <summary>
	/// An open level is chosen and SceneControl moves to it; a locked one does nothing.
	/// </summary>
	private void LevelClick ()
	{
		if (DataControl.gamedata [level - 1].Unlocked)
		{
			SceneControl.LevelSceneNum = level;
			GameEventManager.TriggerSelect ();
		}
	}
}
