/*
 * Tests the store's ability page on a freshly built scene with cleared prefs. Each test seeds
 * ability levels through the Abilities<n> prefs or the Data statics, then calls setTab, btnUpdate
 * or ReloadNew. It checks the level markers, price labels, tab and badge objects on this page and
 * on the other store pages, and the saved prefs file.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The store's pages on the example's scene, from empty saved data.
public class StoreTests {

	private readonly AbilitiesController abilities;

	public StoreTests(){
		PlayerPrefs.DeleteAll();
		Scene.Build();
		Host.Frame();
		abilities = AbilitiesController.instance;
	}

	/// <summary>
	/// A marker's state is read from the name of the sprite on the Level&lt;n&gt; child, such as
	/// Full or Empty.
	/// </summary>
	private string Marker(int ability, int level){
		return abilities._ListObjImageAbilities[ability].transform.Find("Level" + level).GetComponent<Image>().sprite.name;
	}

	[Fact]
	public void SetTab_ShowsLevelsAndNextPrices_TurnsTheOtherTabsOff_HidesTheBadgesOfThePageLeft(){
		PlayerPrefs.SetInt("Abilities0", 2);
		PlayerPrefs.SetInt("Abilities1", 5);
		Data._IndexCurrentPageStore = 0;
		abilities.setTab(true);
		// The next price doubles with each level: level 0 shows 200 for the third ability, level 2
		// shows 400, and level 5 shows an empty label because it cannot go higher.
		Assert.Equal("Full", Marker(0, 2));
		Assert.Equal("Empty", Marker(0, 3));
		Assert.Equal("400", abilities._ListTextPrice[0].text);
		Assert.Equal("", abilities._ListTextPrice[1].text);
		Assert.Equal("200", abilities._ListTextPrice[2].text);
		Assert.True(abilities._ListObjTab[0].activeSelf && !abilities._ListObjTab[1].activeSelf);
		Assert.False(PowerUpController.instance._ListObjTab[0].activeSelf || UtilitiesController.instance._ListObjTab[0].activeSelf);
		Assert.False(PowerUpController.instance._imgNew[0].activeSelf);
		Assert.True(UtilitiesController.instance._imgNew[0].activeSelf);
		// Opening the tab moves the stored page index from 0 to 1.
		Assert.Equal(1, Data._IndexCurrentPageStore);
		abilities.setTab(false);
		Assert.False(abilities._ListObjTab[0].activeSelf);
	}

	[Fact]
	public void Upgrade_PaysTheLevelsPrice_SavesAndShows_NothingWithTooFewCoinsOrAtLevel5(){
		PlayerPrefs.SetInt("Abilities1", 5);
		abilities.setTab(true);
		Data._CoinAll = 250;
		abilities.btnUpdate(0);
		// Going from level 0 to 1 costs 100, so 250 coins become 150 and the next price shown is
		// 200.
		Assert.Equal(150, Data._CoinAll);
		Assert.Equal(1, Data._ValueAbilities[0]);
		Assert.Equal("Full", Marker(0, 1));
		Assert.Equal("Empty", Marker(0, 2));
		Assert.Equal("150", GameObject.Find("PanelStoreState").GetComponent<Text>().text);
		Assert.Equal("200", abilities._ListTextPrice[0].text);
		Assert.Contains("CoinAll=150", File.ReadAllLines("PlayerPrefs.txt"));
		Assert.Contains("Abilities0=1", File.ReadAllLines("PlayerPrefs.txt"));

		// With 150 coins against a price of 200 nothing changes, and an ability at level 5 stays
		// put even with 10000 coins.
		abilities.btnUpdate(0);
		Data._CoinAll = 10000;
		abilities.btnUpdate(1);
		Assert.Equal(new[] { 1, 5, 0 }, Data._ValueAbilities);
		Assert.Equal(10000, Data._CoinAll);
	}

	[Fact]
	public void Badges_CountWhatTheCoinsCanBuy_HiddenWhenShowNewIsOff(){
		Data._IndexCurrentPageStore = 1;
		abilities.setTab(true);
		// With 160 coins, two abilities at level 0 are affordable at 100 each, but the third costs
		// 200, so the badge reads 2 and the third button badge stays off.
		Data._CoinAll = 160;
		abilities.ReloadNew();
		Assert.True(PowerUpController.instance._imgNew[0].activeSelf);
		Assert.Equal("2", abilities._lbNew[0].text);
		Assert.True(abilities._imgNew[0].activeSelf);
		Assert.True(abilities._listImgBtnNew[0].activeSelf && abilities._listImgBtnNew[1].activeSelf);
		Assert.False(abilities._listImgBtnNew[2].activeSelf);

		// With _IsShowNew off, ReloadNew hides every badge, including those of the other pages.
		PanelMenuController.instance._IsShowNew = false;
		abilities.ReloadNew();
		Assert.False(abilities._imgNew[0].activeSelf || abilities._listImgBtnNew[0].activeSelf);
		Assert.False(PowerUpController.instance._imgNew[0].activeSelf || UtilitiesController.instance._imgNew[0].activeSelf);
	}
}
