using UnityEngine;

public static class Data {

	public static int _CoinAll = PlayerPrefs.GetInt("CoinAll");
	// The store page shown: 0 power-ups, 1 abilities, 2 utilities.
	public static int _IndexCurrentPageStore;
	public static int[] _ValueAbilities = new int[3];
	// For each ability the price of each of its five levels, separated by '*'.
	public static string[] _PriceAbilities = { "100*200*400*800*1600", "150*300*600*1200*2400", "200*400*800*1600*3200" };
	public static int _SumAbititi;

	public static void LoadAbilities(){
		for(int i = 0; i < _ValueAbilities.Length; i++)
			_ValueAbilities[i] = PlayerPrefs.GetInt("Abilities" + i);
	}

	public static void SaveAbilities(){
		for(int i = 0; i < _ValueAbilities.Length; i++)
			PlayerPrefs.SetInt("Abilities" + i, _ValueAbilities[i]);
		PlayerPrefs.Save();
	}

	public static void SaveMoney(){
		PlayerPrefs.SetInt("CoinAll", _CoinAll);
		PlayerPrefs.Save();
	}

	// Counts the abilities whose next level the coins can pay for, as LoadNew flags them.
	public static void LoadNumNew(){
		_SumAbititi = 0;
		for(int i = 0; i < _ValueAbilities.Length; i++){
			if(_ValueAbilities[i] < 5 && int.Parse(_PriceAbilities[i].Split('*')[_ValueAbilities[i]]) <= _CoinAll)
				_SumAbititi++;
		}
	}
}
