/*
 * Holds the background source and one audio source per sound effect, exposing the instance set in
 * Awake through the static Instance property so other scripts can call Play.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource BGSource;
	public AudioSource writeSource;
	public AudioSource revokeSource;
	public AudioSource buttonSource;
	public AudioSource deleteSource;
	public AudioSource passSource;
	public AudioSource tipsSource;
	public AudioSource falseClickSource;
	public AudioSource trySource;

	private static SoundManager mInstance;

	public static SoundManager Instance{
		get{ 
			return mInstance;
		}
	}

	void Awake () {
		mInstance = this;
	}
}
