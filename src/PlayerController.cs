using UnityEngine;

/// <summary>
/// The user's controller: the drag direction of the finger steers the player.
/// </summary>
public class PlayerController : Controller, ITouchDirectionController
{
    #region Monobehaviour methods
    private void Awake()
    {
        // TouchDirectionController finds this component in its own Awake.
        gameObject.AddComponent<TouchDirectionController>();
    }
    #endregion

    #region ITouchDirectionController
    /// <summary>
    /// Called every frame; Vector2.zero means the finger is not moving away from its anchor.
    /// </summary>
    public void OnMove(Vector2 _Direction)
    {
        if (_Direction == Vector2.zero)
            SendNoInput();
        else
            SendDirection(_Direction);
    }
    #endregion
}
