using System.Collections.Generic;

/// <summary>
/// The gold items, one for each prop id.
/// </summary>
public class MoneyGoldConfig
{
    public static readonly MoneyGoldConfig Instance = new MoneyGoldConfig();

    List<MoneyGold> golds = new List<MoneyGold>
    {
        new MoneyGold { item_id = 1 },
        new MoneyGold { item_id = 2 },
        new MoneyGold { item_id = 3 },
    };

    public MoneyGold getMoneyGoldByItemId(int id)
    {
        return golds.Find(gold => gold.item_id == id);
    }
}
