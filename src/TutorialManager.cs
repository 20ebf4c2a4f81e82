/*
 * Shows and hides five hint objects. Up and down also record their state in flags, and GameOver
 * hides all five.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {

	public static TutorialManager instance;
	public bool _isTuto;
	public bool _isUpActive;
	public bool _isDownActive;
	public GameObject _Up;
	public GameObject _Down;
	public GameObject _Left;
	public GameObject _Right;
	public GameObject _Turn;

	void Awake(){
		instance = this;
	}

	public void TutoUp(bool isShow){
		_isUpActive = isShow;
		_Up.SetActive(isShow);
	}

	public void TutoDown(bool isShow){
		_isDownActive = isShow;
		_Down.SetActive(isShow);
	}

	public void TutoLeft(bool isShow){
		_Left.SetActive(isShow);
	}

	public void TutoRight(bool isShow){
		_Right.SetActive(isShow);
	}

	public void TutoTurn(bool isShow){
		_Turn.SetActive(isShow);
	}

	/// <summary>
	/// Goes through the setters so the up and down flags are cleared along with their objects.
	/// </summary>
	public void GameOver(){
		TutoUp(false);
		TutoDown(false);
		TutoLeft(false);
		TutoRight(false);
		TutoTurn(false);
	}
}
