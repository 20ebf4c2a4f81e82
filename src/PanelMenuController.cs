/*
 * Exposes the flag PowerUpController.LoadNew reads to keep badges shown.
 */
using UnityEngine;

public class PanelMenuController : MonoBehaviour {

	public static PanelMenuController instance;
	public bool _IsShowNew;

	void Awake(){
		instance = this;
	}
}
