using UnityEngine;

// The store's utilities page: tabs and badges as the power-ups page, as page 2.
public class UtilitiesController : PowerUpController {

	public static new UtilitiesController instance;

	void Awake(){
		instance = this;
		_IndexPage = 2;
	}
}
