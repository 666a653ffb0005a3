/*
 * Unlockable team colour asset holding a material, bright and dark colours, a sprite and an
 * optional colour family.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "Data/TeamColor", fileName = "TeamColorData")]
public class TeamColorData : UnlockableData
{
    public Material m_TeamMat;
    public Color m_TeamBrightColor;
    public Color m_TeamDarkColor;
    public Sprite m_TeamSprite;

    [Tooltip("If not empty, can't be matched against people of the same Family")]
    public string m_ColorFamily;

    public override void Show(Image _Icon)
    {
        // Unlike the other unlockables, the icon is tinted with the team material's colour instead
        // of white.
        _Icon.color = m_TeamMat.color;
        _Icon.sprite = m_TeamSprite;
    }
}
