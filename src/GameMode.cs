/// <summary>
/// The kinds of race; the current one is the chosen match's.
/// </summary>
public class GameMode
{
	public enum Mode
	{
		NORMAL_MATCH,
		TIME_TRIAL,
		KONCKOUT_MATCH,
		SURVIVAL_MATCH,
	}

	public static Mode GetGameMode()
	{
		return GameManager.CurMatch.gamemode;
	}
}
