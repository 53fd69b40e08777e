/// <summary>
/// The game's events. Scripts subscribe in OnEnable; each trigger raises its event when anyone
/// listens.
/// </summary>
public static class GameEventManager
{
	public delegate void GameEvent ();
	public static event GameEvent GameInit, GameStart, GameOver, ToSelect, Select;

	public static void TriggerGameInit ()
	{
		if (GameInit != null)
		{
			GameInit ();
		}
	}

	public static void TriggerGameStart ()
	{
		if (GameStart != null)
		{
			GameStart ();
		}
	}

	public static void TriggerGameOver ()
	{
		if (GameOver != null)
		{
			GameOver ();
		}
	}

	public static void TriggerGameToSelect ()
	{
		if (ToSelect != null)
		{
			ToSelect ();
		}
	}

	public static void TriggerSelect ()
	{
		if (Select != null)
		{
			Select ();
		}
	}
}
