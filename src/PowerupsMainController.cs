using UnityEngine;

public class PowerupsMainController : MonoBehaviour {

	public static PowerupsMainController instance;

	void Awake(){
		instance = this;
	}

	// A trip loses the shield and the magnet.
	public void ResetPower(){
		PlayerControler.instance.ActiveDefence(false);
		PlayerControler.instance._Magnet.SetActive(false);
	}
}
