/*
 * Popup view whose only behaviour is closing itself through OnClose.
 */
using UnityEngine;
using Dalmevan.LevelViews;

public class IAPView : View<IAPView>
{
    #region Accessors
    public void OnClose()
    {
        Hide();
    }
    #endregion
}
