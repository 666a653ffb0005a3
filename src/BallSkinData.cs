/*
 * Unlockable ball skin asset holding an icon and a skin number; Show draws the icon untinted in a
 * UI image.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "Data/BallSkin", fileName = "BallSkinData01")]
public class BallSkinData : UnlockableData
{
    public Sprite m_Icon;
    public int m_SkinID;

    public override void Show(Image _Icon)
    {
        _Icon.color = Color.white;
        _Icon.sprite = m_Icon;
    }
}
