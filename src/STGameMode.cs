/// <summary>
/// The slot game's mode; in Event the multiplier is always 2.
/// </summary>
public enum STGameMode
{
	Normal,
	Event
}
