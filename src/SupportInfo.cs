/// <summary>
/// One support: how many units of which pool index and AI model, their figures, and how long
/// they stay.
/// </summary>
public class SupportInfo
{
    public int ID;
    public int Num;
    public int Index;
    public float Blood;
    public float Damage;
    public float Speed;
    public Model Model;
    public float Time;
}
