using System.Collections;
using UnityEngine;

/// <summary>
/// Carried by ActionDelayManager's prefab: runs one action after a delay, then destroys its own
/// object. The delay is counted in real time, since the game slows time while these delays run.
/// </summary>
public class ActionDelay : MonoBehaviour
{
	public void DelayAction(float _Delay, System.Action _Action)
	{
		StartCoroutine(RunAfterDelay(_Delay, _Action));
	}

	IEnumerator RunAfterDelay(float _Delay, System.Action _Action)
	{
		yield return new WaitForSecondsRealtime(_Delay);
		_Action();
		Destroy(gameObject);
	}
}
