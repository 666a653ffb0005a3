/*
 * Unlockable celebration asset pairing an icon with a CelebrationAnim; Show resets the image tint
 * to white and draws the icon.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "Data/Celebration", fileName = "CelebrationData01")]
public class CelebrationData : UnlockableData
{
    public Sprite m_Icon;
    public CelebrationAnim m_CelebrationAnim;

    public override void Show(Image _Icon)
    {
        _Icon.color = Color.white;
        _Icon.sprite = m_Icon;
    }
}
