/*
 * Starts or stops the stream sound from one flag and reports whether it is playing.
 */
using UnityEngine;

public class SoundObstructController : MonoBehaviour {

	public static SoundObstructController instance;
	public AudioSource _Tream;

	void Awake(){
		instance = this;
	}

	public void PlayTream(bool isPlay){
		if(isPlay) _Tream.Play(); else _Tream.Stop();
	}

	public bool CheckPlayTream(){
		return _Tream.isPlaying;
	}
}
