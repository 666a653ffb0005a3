/*
 * One of several ball skin objects, each of which enables itself only while InventoryManager's
 * selected skin ID equals m_SkinID, and which turns its child trail on or off when Ball raises
 * OnTrailEnable.
 */
using UnityEngine;

[DefaultExecutionOrder(10)]
public class BallSkin : MonoBehaviour
{
    public int m_SkinID;

    private TrailRenderer m_TrailRenderer;
    private Ball m_Ball;

    private void Awake()
    {
        SingletonMB<InventoryManager>.Instance.OnBallSkinChanged += OnBallSkinChanged;
        gameObject.SetActive(SingletonMB<InventoryManager>.Instance.GetBallSkin().m_SkinID == m_SkinID);
        // The includeInactive flag lets a disabled trail child still be found.
        m_TrailRenderer = GetComponentInChildren<TrailRenderer>(true);
        m_Ball = SingletonMB<Ball>.Instance;
        m_Ball.OnTrailEnable += ActivateTrail;
    }

    private void OnBallSkinChanged(BallSkinData _Data)
    {
        gameObject.SetActive(_Data.m_SkinID == m_SkinID);
    }

    public void ActivateTrail(bool _IsActive)
    {
        // Clearing before disabling drops old trail points so they do not reappear when the trail
        // is enabled again.
        if (!_IsActive)
            m_TrailRenderer.Clear();
        m_TrailRenderer.enabled = _IsActive;
    }
}
