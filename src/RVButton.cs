using UnityEngine;

/// <summary>
/// Rewarded-video offer button whose Animator plays a countdown while the offer runs.
/// </summary>
[RequireComponent(typeof(Animator))]
public class RVButton : MonoBehaviour
{
	private const string c_CountDownState = "CountDown";
	private const string c_IdleState = "Idle";

	public void StartCountDownAnimation()
	{
		GetComponent<Animator>().Play(c_CountDownState);
	}

	public void StopCountdownAnimation()
	{
		GetComponent<Animator>().Play(c_IdleState);
	}
}
