/// <summary>
/// One gold item, found by MoneyGoldConfig through its item id.
/// </summary>
public class MoneyGold
{
    public int item_id;
}
