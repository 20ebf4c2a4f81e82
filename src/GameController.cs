/*
 * Starts the game on its first frame and decides deaths. Hits are ignored while the runner is
 * already dead, invincible, shielded or flying; otherwise the death is marked once and then passed
 * to the runner.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

	public static GameController instance;
	public GameState _GameState = new GameState();

	void Awake(){
		instance = this;
	}

	void Start(){
		_GameState._GameActive = true;
		PlayerControler.instance.StartGame();
	}

	// typeDie 1: fell over an obstacle, 2: caught by the chaser.
	public void collidedWithObstacle(int typeDie){
		PlayerControler PC = PlayerControler.instance;
		if(_GameState._IsDie || PC._IsUndie || PC._IsDefence || PC._IsFly)
			return;

		_GameState._IsDie = true;
		PC.Die(typeDie);
	}
}
