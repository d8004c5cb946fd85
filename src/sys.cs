/// <summary>
/// Short way to the running game: sys.app is the main_game that stays loaded across scenes.
/// </summary>
public class sys
{
	public static main_game app
	{
		get { return main_game.self; }
	}
}
