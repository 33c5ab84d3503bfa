/// <summary>
/// The player's figures that are saved with the user data.
/// </summary>
public class PlayerAttribute
{
    public float moveSpeed = 6;
}
