using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "Data/PlayerSkin", fileName = "PlayerSkinData01")]
public class PlayerSkinData : UnlockableData
{
    public Sprite m_Icon;
    /// <summary>
    /// Index of the skin among PlayerSkinController.m_Skins.
    /// </summary>
    public int m_SkinID;

    public override void Show(Image _Icon)
    {
        // Resets the tint to white so a colour set earlier on this Image does not stay.
        _Icon.color = Color.white;
        _Icon.sprite = m_Icon;
    }
}
