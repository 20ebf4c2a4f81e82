/*
 * Ends the chase. Each frame, once the evict flag is set and _ChaseTime seconds have passed since
 * setChaseTimeStart, it clears the flag on the runner.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour {

	public static EnemyController instance;
	public float _ChaseTime = 3f;

	private float _ChaseTimeStart;

	void Awake(){
		instance = this;
	}

	void Update(){
		PlayerControler PC = PlayerControler.instance;
		if(PC._IsEvict && Time.time - _ChaseTimeStart >= _ChaseTime)
			PC.setEvict(false);
	}

	public void setChaseTimeStart(){
		_ChaseTimeStart = Time.time;
	}

	public void PullPlayer(){
		transform.position = PlayerControler.instance.transform.position;
	}
}
