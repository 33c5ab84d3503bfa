/// <summary>
/// One money prop: its id, lookup name and effect ratio.
/// </summary>
public class MoneyProp
{
    public int prop_id;
    public string name;
    public float ratio;
}
