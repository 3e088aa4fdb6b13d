/*
 * Gives scripts one place to start and stop each game sound. Awake stores the instance in the
 * static Instance, and each method plays or stops exactly one AudioSource field, so every source
 * must be assigned before its method is called.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds, one AudioSource each; scripts reach it through Instance.
/// </summary>
public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Instance is null until Awake runs, and each later Awake replaces it with the newest
	/// instance.
	/// </summary>
	public static SoundManager Instance;

	public AudioSource soundClick;
	public AudioSource backgroundMusic;
	public AudioSource backgroundMenuMusic;
	public AudioSource soundCorrect;
	public AudioSource soundWrong;
	public AudioSource soundHintInactivity;
	public AudioSource soundHint;
	public AudioSource clock;
	public AudioSource clockEnd;
	public AudioSource soundWinStar;
	public AudioSource soundFinishMenuPointsWon;
	public AudioSource soundFinishMenuStarsWon;
	public AudioSource soundFinishMenuNextStar;
	public AudioSource soundFinishMenuCoinsReward;
	public AudioSource soundLogo;
	public AudioSource soundEyeBlink;
	public AudioSource soundShowStartButton;
	public AudioSource soundReadyGoCountdown;

	void Awake()
	{
		Instance = this;
	}

	public void SoundClickPlay()
	{
		soundClick.Play();
	}

	public void BackgroundMusicPlay()
	{
		backgroundMusic.Play();
	}

	public void BackgroundMusicStop()
	{
		backgroundMusic.Stop();
	}

	public void BackgroundMenuMusicPlay()
	{
		backgroundMenuMusic.Play();
	}

	public void BackgroundMenuMusicStop()
	{
		backgroundMenuMusic.Stop();
	}

	public void SoundCorrectPlay()
	{
		soundCorrect.Play();
	}

	public void SoundWrongPlay()
	{
		soundWrong.Play();
	}

	public void SoundHintInactivity()
	{
		soundHintInactivity.Play();
	}

	public void SoundHint()
	{
		soundHint.Play();
	}

	public void ClockPlay()
	{
		clock.Play();
	}

	/// <summary>
	/// Stops the same clock source that ClockPlay starts.
	/// </summary>
	public void ClockPlayStop()
	{
		clock.Stop();
	}

	/// <summary>
	/// clockEnd is its own source; playing it does not stop clock.
	/// </summary>
	public void ClockEndPlay()
	{
		clockEnd.Play();
	}

	public void SoundWinStarPlay()
	{
		soundWinStar.Play();
	}

	public void SoundFinishMenuPointsWon()
	{
		soundFinishMenuPointsWon.Play();
	}

	public void SoundFinishMenuStarsWon()
	{
		soundFinishMenuStarsWon.Play();
	}

	public void SoundFinishMenuNextStar()
	{
		soundFinishMenuNextStar.Play();
	}

	public void SoundFinishMenuCoinsReward()
	{
		soundFinishMenuCoinsReward.Play();
	}

	public void SoundLogoPlay()
	{
		soundLogo.Play();
	}

	public void SoundEyeBlink()
	{
		soundEyeBlink.Play();
	}

	public void SoundShowStartButton()
	{
		soundShowStartButton.Play();
	}

	public void SoundReadyGoCountdown()
	{
		soundReadyGoCountdown.Play();
	}
}
