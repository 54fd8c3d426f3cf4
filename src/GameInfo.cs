/// <summary>
/// The game's shared state: the heartbeat flag and the room the player is in (-1 when none).
/// </summary>
public class GameInfo
{
	public static readonly GameInfo Instance = new GameInfo ();

	public bool heartBeatOn = false;
	public int roomID = -1;
	public int roomNum = -1;
	int reelPerMoney = 1;

	public int GetReelPerMoney ()
	{
		return reelPerMoney;
	}

	public static string GetMoneyString (int money)
	{
		return string.Format ("{0:#,0}", money);
	}
}
