using System.Collections.Generic;

/// <summary>
/// The props sold for money; ratio is the prop's effect, such as the Speed prop's speed factor.
/// </summary>
public class MoneyPropConfig
{
    public static readonly MoneyPropConfig Instance = new MoneyPropConfig();

    List<MoneyProp> props = new List<MoneyProp>
    {
        new MoneyProp { prop_id = 1, name = "Shield", ratio = 1f },
        new MoneyProp { prop_id = 2, name = "Speed", ratio = 1.5f },
        new MoneyProp { prop_id = 3, name = "Resurrection", ratio = 1f },
    };

    public MoneyProp getMoneyPropByPropName(string name)
    {
        return props.Find(prop => prop.name == name);
    }
}
