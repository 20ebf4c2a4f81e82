/*
 * Four runner sounds, each started by passing true and stopped by passing false to its own method.
 * Starting one never stops another.
 */
using UnityEngine;

public class SoundPlayerControler : MonoBehaviour {

	public static SoundPlayerControler instance;
	public AudioSource _Run;
	public AudioSource _Jump;
	public AudioSource _Duck;
	public AudioSource _Hurt;

	void Awake(){
		instance = this;
	}

	public void PlayRun(bool isPlay){
		if(isPlay) _Run.Play(); else _Run.Stop();
	}

	public void PlayJump(bool isPlay){
		if(isPlay) _Jump.Play(); else _Jump.Stop();
	}

	public void PlayDuck(bool isPlay){
		if(isPlay) _Duck.Play(); else _Duck.Stop();
	}

	public void PlayHurt(bool isPlay){
		if(isPlay) _Hurt.Play(); else _Hurt.Stop();
	}
}
