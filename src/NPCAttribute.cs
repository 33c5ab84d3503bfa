/// <summary>
/// Enemy figures per wave.
/// </summary>
public static class NPCAttribute
{
    public static int[] BossBlood01 = { 1000, 1500, 2000, 3000, 4000 };
}
