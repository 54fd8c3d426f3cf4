/// <summary>
/// Record with only public fields, no methods; callers set and read every field directly.
/// </summary>
public class jackPotInfo
{
    public string code;
    public int duplicate;
    public int isbonus;
    public int bonusbadang;
    public int itemId;
    public int itemCt;
    public string title;
    public int[] itemRandom;
    public int position;
}
