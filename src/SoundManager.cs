using UnityEngine;

/// <summary>
/// Plays the game's sounds, kept across scenes: the looping cart sound and the one-shot effects.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	private AudioSource cartLoopSource;
	private AudioSource effectsSource;

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);

		cartLoopSource = gameObject.AddComponent<AudioSource> ();
		cartLoopSource.clip = Resources.Load<AudioClip> ("Sounds/cart_loop");
		cartLoopSource.loop = true;
		effectsSource = gameObject.AddComponent<AudioSource> ();
	}

	public void PlayCartLoop(bool play)
	{
		if (!play) {
			cartLoopSource.Stop ();
		} else if (!cartLoopSource.isPlaying) {
			cartLoopSource.Play ();
		}
	}

	public void PlayRandomGiggleSound()
	{
		PlayEffect ("Sounds/giggle_" + UnityEngine.Random.Range (1, 4));
	}

	public void PlayButtonClickSound()
	{
		PlayEffect ("Sounds/button_click");
	}

	// Reached through iTween's oncomplete when a dropped item lands in the cart.
	public void PlayItemToCartSound()
	{
		PlayEffect ("Sounds/item_to_cart");
	}

	private void PlayEffect(string resourcePath)
	{
		effectsSource.PlayOneShot (Resources.Load<AudioClip> (resourcePath));
	}
}
