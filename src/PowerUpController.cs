/*
 * Drives one store page. setTab shows either the on tab or the off tab and, when switching on,
 * records this page's index in Data. LoadNew hides the page's badges unless the menu's flag keeps
 * them, and UtilitiesController reuses all of this with index 2.
 */
using UnityEngine;

public class PowerUpController : MonoBehaviour {

	public static PowerUpController instance;
	public GameObject[] _ListObjTab;
	public GameObject[] _imgNew;
	// The store page that this one is: 0 power-ups.
	protected int _IndexPage = 0;

	void Awake(){
		instance = this;
	}

	public void setTab(bool _isOn){
		_ListObjTab[0].SetActive(_isOn);
		_ListObjTab[1].SetActive(!_isOn);
		if(_isOn)
			Data._IndexCurrentPageStore = _IndexPage;
	}

	public void HideNew(){
		foreach(GameObject obj in _imgNew)
			obj.SetActive(false);
	}

	public void LoadNew(){
		if(!PanelMenuController.instance._IsShowNew)
			HideNew();
	}
}
