/*
 * Sound-effect object that destroys its own GameObject once its AudioSource stops playing, or at
 * once when Stop is called.
 */
using UnityEngine;
using System.Collections;

namespace ELNOVO.util{
public class SFXSound : MonoBehaviour {

	private AudioSource sfxSource;
	private bool isPlay;
	public void Play()
	{
		StartCoroutine(StartCheck());
	}

	public void Stop()
	{
		sfxSource.Stop();
		Destroy(gameObject);
	}

	System.Collections.IEnumerator StartCheck()
	{
		// Waiting one frame delays the isPlaying check in Update until the next frame.
		yield return null;
		isPlay = true;
		sfxSource = GetComponent<AudioSource>();
	}

	void Update()
	{
		if(isPlay){
			if(!sfxSource.isPlaying){
				Destroy(gameObject);
			}
		}
	}
}
}
