using UnityEngine;

/// <summary>
/// Plays a puppet's celebration clips, by Animator state name.
/// </summary>
[RequireComponent(typeof(Animator))]
public class Celebration : MonoBehaviour
{
	public void PlayAnimation(string _StateName)
	{
		GetComponent<Animator>().Play(_StateName);
	}
}
