/// <summary>
/// Holds the play-running and runner-dead flags, kept by GameController.
/// </summary>
public class GameState {
	public bool _GameActive;
	public bool _IsDie;
}
