/*
 * Plays an intro clip once on the music source, then switches to a looping clip when the intro
 * ends; sound effects play on a separate source at a random pitch.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public AudioClip introClip;
	public AudioClip loopClip;
	public AudioClip bounceClip;
	public AudioClip brickClip;
	public AudioClip tackleClip;
	public AudioSource musicSource;
	public AudioSource sfxSource;
	private const float pitchBase = 1.05946f;

	// Use this for initialization
	void Start () {

		if (introClip != null)
		{
			musicSource.clip = introClip;
			musicSource.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (loopClip != null && musicSource.clip == introClip && !musicSource.isPlaying)
		{
			musicSource.clip = loopClip;
			musicSource.loop = true;
			musicSource.Play();
		}
	}

	public void PlayClip(AudioClip clip)
	{
		// The random value is truncated to a whole step count, and each step multiplies the pitch
		// by 1.05946. For example, 5 steps give about 1.335.
		sfxSource.pitch = Mathf.Pow(pitchBase, (int)(Random.value*12));
		sfxSource.PlayOneShot(clip);
	}
}
