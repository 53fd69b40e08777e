/// <summary>
/// One level's record in DataControl.gamedata: its number and goal, this round's score, the best
/// saved score, and the unlock read from the save.
/// </summary>
public struct GameData
{
	public int gameLevel, GoalScore, currentScore, bestScore, unlock;
	public bool Unlocked, newRecord;
}
