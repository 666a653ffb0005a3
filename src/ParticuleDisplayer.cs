/*
 * Shows the particle effect while the sibling PhysicBody's movement is inactive, and pauses and
 * hides it while movement is active.
 */
using UnityEngine;

public class ParticuleDisplayer : MonoBehaviour
{
    [SerializeField] private ParticleSystem m_Particule = default;

    private void Awake()
    {
        PhysicBody _Physic = GetComponent<PhysicBody>();
        _Physic.OnMovementActiveChange += OnMovementActive;
    }
    private void OnMovementActive(bool _IsActive)
    {
        DisplayParticule(!_IsActive);
    }
    public void DisplayParticule(bool _IsDisplayed)
    {
        m_Particule.gameObject.SetActive(_IsDisplayed);
        // The local position is reset each time so the effect sits at the object's origin.
        m_Particule.gameObject.transform.localPosition = Vector3.zero;

        if (_IsDisplayed)
            m_Particule.Play();
        else
            m_Particule.Pause();
    }
}
