using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The penalty pause after too many wrong taps: counts down, then resumes play.
/// </summary>
public class PenaltyPauseMenu : MonoBehaviour
{
	public GameObject gameController;
	public Text penaltyTimeText;
	public float penaltyTime = 5.0f;

	private float timeLeft;

	// Sent again by the level controller each time the penalty starts.
	void Start()
	{
		timeLeft = penaltyTime;
		penaltyTimeText.text = System.Math.Ceiling(timeLeft).ToString();
	}

	void Update()
	{
		if(timeLeft <= 0.0f)
			return;

		timeLeft -= Time.deltaTime;
		penaltyTimeText.text = System.Math.Ceiling(System.Math.Max(timeLeft, 0.0f)).ToString();

		if(timeLeft <= 0.0f)
			gameController.SendMessage("ResumeGame");
	}
}
