using UnityEngine;
using UnityEngine.UI;

public class AbilitiesController : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so the most recently awakened instance is the one other code reaches.
	/// </summary>
	public static AbilitiesController instance;
	public GameObject[] _ListObjTab;
	public Sprite[] _ListSpriteAbilities;
	public GameObject[] _ListObjImageAbilities;
	public Text[] _ListTextPrice;
	public GameObject[] _imgNew;
	public Text[] _lbNew;
	public GameObject[] _listImgBtnNew;

	/// <summary>
	/// Power and Uti are only assigned in setTab(true), which must run before ReloadNew or
	/// btnUpdate use them.
	/// </summary>
	private PowerUpController Power;
	private UtilitiesController Uti;
	
	void Awake(){
		instance = this;
	}

	public void LoadNew(){
		if(PanelMenuController.instance._IsShowNew){
			if(Data._SumAbititi > 0){
				_imgNew[0].SetActive(true);
				_imgNew[1].SetActive(true);
				_lbNew[0].text = Data._SumAbititi + "";
				_lbNew[1].text = Data._SumAbititi + "";
			}
			else{
				_imgNew[0].SetActive(false);
				_imgNew[1].SetActive(false);
			}

			for(int i = 0; i < Data._ValueAbilities.Length; i++){
				string[] Str = Data._PriceAbilities[i].Split('*');
				// The level is checked first so the next price is only read below level 5. With
				// prices "100*200*300*400*500" and level 2, the next price is 300, and the badge
				// shows if coins are at least 300.
				if(Data._ValueAbilities[i] < 5 && int.Parse(Str[Data._ValueAbilities[i]]) <= Data._CoinAll){
					_listImgBtnNew[i].SetActive(true);
				}
				else{
					_listImgBtnNew[i].SetActive(false);
				}
			}
		}
		else{
			HideNew();
		}
	}

	public void HideNew(){
		_imgNew[0].SetActive(false);
		_imgNew[1].SetActive(false);

		for(int i = 0; i < _listImgBtnNew.Length; i++){
			_listImgBtnNew[i].SetActive(false);
		}
	}

	public void ReloadNew(){
		Data.LoadNumNew();
		LoadNew();
		Power.LoadNew();
		Uti.LoadNew();
	}
	
	public void LoadAbilities(){
		Data.LoadAbilities();
		
		for(int i = 0; i < _ListObjImageAbilities.Length; i++){
			Image[] Img = _ListObjImageAbilities[i].GetComponentsInChildren<Image>();
			// Fills one pip per owned level. The offset of one skips the first Image found, since
			// GetComponentsInChildren also returns an Image on the object itself.
			for(int j = 0; j < Data._ValueAbilities[i]; j++){
				Img[j+1].sprite = _ListSpriteAbilities[1];
			}
			string[] Str = Data._PriceAbilities[i].Split('*');
			// At level 5 no price is left, so the label is cleared.
			_ListTextPrice[i].text = (Data._ValueAbilities[i] == 5)?"":Str[Data._ValueAbilities[i]];
		}
	}

	public void setTab(bool _isOn){
		if(_isOn){
			LoadAbilities();

			_ListObjTab[0].SetActive(true);
			_ListObjTab[1].SetActive(false);

			Power = PowerUpController.instance;
			Power.setTab(false);

			Uti = UtilitiesController.instance;
			Uti.setTab(false);

			// Hides the badges of the store page being left (0 and 2 map to the other two
			// controllers) before this page becomes current.
			switch (Data._IndexCurrentPageStore){
				case 0:
					Power.HideNew();
					break;
				case 2:
					Uti.HideNew();
					break;
			}
			
			Data._IndexCurrentPageStore = 1;
		}
		else{
			_ListObjTab[0].SetActive(false);
			_ListObjTab[1].SetActive(true);
		}
	}

	/// <summary>
	/// Upgrades one ability by a level if it is below 5 and affordable. It then saves, refreshes
	/// the coin label and recomputes every badge, because the coin total changed.
	/// </summary>
	public void btnUpdate(int index){
		if(Data._ValueAbilities[index] >= 5)
			return;

		string[] Str = Data._PriceAbilities[index].Split('*');
		if(Data._CoinAll < int.Parse (Str[Data._ValueAbilities[index]]))
			return;
		Data._CoinAll -= int.Parse (Str[Data._ValueAbilities[index]]);
		Data._ValueAbilities[index]++;
		
		Image[] Img = _ListObjImageAbilities[index].GetComponentsInChildren<Image>();
		// After the increment, the new level equals the pip index under the same offset used in
		// LoadAbilities. For example, level 3 fills Img[3].
		Img[Data._ValueAbilities[index]].sprite = _ListSpriteAbilities[1];
		
		Data.SaveAbilities();

		GameObject.Find("PanelStoreState").GetComponent<PannelStoreStateManager>().setlbCoin(Data._CoinAll);
		Data.SaveMoney();
		
		_ListTextPrice[index].text = (Data._ValueAbilities[index] == 5)?"":Str[Data._ValueAbilities[index]];

		ReloadNew();
	}
}
