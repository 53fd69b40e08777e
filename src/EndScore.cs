using UnityEngine;

public class EndScore : MonoBehaviour
{
	public tk2dTextMesh endScore, bestScore;
		
	/// <summary>
	/// Reads the values saved at GameOver; bestScore is the one loaded before any new record was
	/// written.
	/// </summary>
	void OnEnable ()
	{
		endScore.text = string.Empty + DataControl.gamedata[SceneControl.LevelSceneNum-1].currentScore;
		bestScore.text = string.Empty + DataControl.gamedata[SceneControl.LevelSceneNum-1].bestScore;
	}
}
