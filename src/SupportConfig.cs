using System.Collections.Generic;

/// <summary>
/// The supports the player can call: 1 the laser drones, 2 the flame tower, 3 the black hole.
/// </summary>
public class SupportConfig
{
    public static readonly SupportConfig Instance = new SupportConfig();

    List<SupportInfo> supports = new List<SupportInfo>
    {
        new SupportInfo { ID = 1, Num = 3, Index = 41, Blood = 100, Damage = 20, Speed = 10, Model = Model.Ghost20, Time = 20 },
        new SupportInfo { ID = 2, Num = 1, Index = 42, Blood = 300, Damage = 5, Speed = 0, Model = Model.FireTower, Time = 15 },
        new SupportInfo { ID = 3, Num = 1, Index = 43, Blood = 0, Damage = 0, Speed = 10, Model = Model.BlackHole, Time = 10 },
    };

    public SupportInfo GetSupport(int id)
    {
        return supports.Find(info => info.ID == id);
    }
}
