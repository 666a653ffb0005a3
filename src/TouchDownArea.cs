/*
 * Logs a message whenever an object carrying a Ball component enters this trigger. The wording
 * depends on the area's team.
 */
using UnityEngine;

public class TouchDownArea : MonoBehaviour {

    public Team m_Team;

    private void OnTriggerEnter(Collider _Collider) {
        Ball _Ball = _Collider.GetComponent<Ball>();
        if (_Ball) {
            if (m_Team == Team.A) {
                Debug.Log("Defeat !");
            } else {
                Debug.Log("Victory !");
            }
            Debug.Log("TOUCHDOWN !");
        }
    }
}
