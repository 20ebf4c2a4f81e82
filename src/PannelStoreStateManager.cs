using UnityEngine;
using UnityEngine.UI;

// On the object named "PanelStoreState".
public class PannelStoreStateManager : MonoBehaviour {

	public void setlbCoin(int coin){
		GetComponent<Text>().text = coin + "";
	}
}
