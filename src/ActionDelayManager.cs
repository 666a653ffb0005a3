/*
 * Spawns a child instance of the ActionDelay prefab for each request and hands it the delay and
 * callback to run.
 */
using UnityEngine;

public class ActionDelayManager : SingletonMB<ActionDelayManager> {

    [SerializeField]
    private GameObject m_ActionDelayPrefab;

    public void DelayAction(float _Delay, System.Action _Action) {
        GameObject _ActionDelayInstance = Instantiate(m_ActionDelayPrefab, transform);
        _ActionDelayInstance.GetComponent<ActionDelay>().DelayAction(_Delay, _Action);
    }
}
