using UnityEngine;

public class EndScore : MonoBehaviour
{
	public tk2dTextMesh endScore, bestScore;
		
	/// <summary>
	/// Reads the values saved at GameOver; the end screen opens after SaveScore, so bestScore
	/// already counts a new record.
	/// </summary>
	void OnEnable ()
	{
		endScore.text = string.Empty + DataControl.gamedata[SceneControl.LevelSceneNum-1].currentScore;
		bestScore.text = string.Empty + DataControl.gamedata[SceneControl.LevelSceneNum-1].bestScore;
	}
}
