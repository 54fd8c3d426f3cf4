/// <summary>
/// The player: user id, coin, bonus and money, and the shown text of each.
/// </summary>
public class MyInfo
{
	public static readonly MyInfo Instance = new MyInfo ();

	public string userID = string.Empty;
	int coin = 0;
	int bonus = 0;
	int money = 0;

	public int GetCoin ()
	{
		return coin;
	}

	public void SetCoin (int value)
	{
		coin = value;
	}

	public int GetBonus ()
	{
		return bonus;
	}

	public void SetBonus (int value)
	{
		bonus = value;
	}

	public int GetMoney ()
	{
		return money;
	}

	public string WriteCoin ()
	{
		return GameInfo.GetMoneyString (coin);
	}

	public string WriteBonus ()
	{
		return GameInfo.GetMoneyString (bonus);
	}
}
