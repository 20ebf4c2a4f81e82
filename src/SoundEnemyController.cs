/*
 * Starts or stops the chase sound from one flag.
 */
using UnityEngine;

public class SoundEnemyController : MonoBehaviour {

	public static SoundEnemyController instance;
	public AudioSource _Evict;

	void Awake(){
		instance = this;
	}

	public void PlayEvict(bool isPlay){
		if(isPlay) _Evict.Play(); else _Evict.Stop();
	}
}
