using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// The round timer on the HUD's bar: counts the round's seconds while enabled and not paused,
/// shows the share left on its Image and ends when time is up.
/// </summary>
public class ProgressBarManager : MonoBehaviour {

	public float progressTime = 60f;

	private float elapsedTime;
	private bool isPaused;
	private Image progressImage;

	public bool EnableProgress { get; set; }

	// Also set from outside to end the round early.
	public bool ProgressEnded { get; set; }

	void Start () {
		progressImage = GetComponent<Image> ();
	}

	void Update () {
		if (!EnableProgress || isPaused || ProgressEnded) {
			return;
		}
		elapsedTime += Time.deltaTime;
		progressImage.fillAmount = Math.Max (0f, 1f - elapsedTime / progressTime);
		if (elapsedTime >= progressTime) {
			ProgressEnded = true;
		}
	}

	public void PauseProgress()
	{
		isPaused = true;
	}

	public void ResumeProgress()
	{
		isPaused = false;
	}
}
