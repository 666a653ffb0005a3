using UnityEngine;

/// <summary>
/// Source of a player's steering: the user's finger (PlayerController) or the AI (IAController).
/// </summary>
public abstract class Controller : MonoBehaviour
{
    #region Events
    public delegate void OnDirectionReceivedEvent(Vector2 _Direction);
    public event OnDirectionReceivedEvent OnDirectionReceived;

    public delegate void OnNoInputEvent();
    public event OnNoInputEvent OnNoInput;
    #endregion

    #region Protected methods
    protected void SendDirection(Vector2 _Direction)
    {
        if (OnDirectionReceived != null)
            OnDirectionReceived.Invoke(_Direction);
    }

    protected void SendNoInput()
    {
        if (OnNoInput != null)
            OnNoInput.Invoke();
    }
    #endregion
}
