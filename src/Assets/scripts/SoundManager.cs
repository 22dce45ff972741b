/*
 * Plays the coin, gem and trink clips through the AudioSource on its own object. The static calls
 * go to the instance last set in Awake, so a SoundManager must be awake first.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public AudioClip coin;
	public AudioClip gem;
	public AudioClip trink;

	private static SoundManager instance;
	private AudioSource audioSource;

	private void Awake(){
		instance = this;
		audioSource = GetComponent<AudioSource>();
	}

	public static void PlayCoin(){
		Play(instance.coin, 1f);
	}

	public static void PlayGem(){
		Play(instance.gem, 1f);
	}

	public static void PlayTrink(float pitch){
		Play(instance.trink, pitch);
	}

	private static void Play(AudioClip clip, float pitch){
		instance.audioSource.pitch = pitch;
		instance.audioSource.PlayOneShot(clip);
	}
}
