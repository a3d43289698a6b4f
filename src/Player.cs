/// <summary>
/// State of the player's car that carCollision sets.
/// </summary>
public class Player {
	public static bool dead;
	public static bool shield;
}
