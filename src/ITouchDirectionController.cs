using UnityEngine;

/// <summary>
/// Receives the drag direction from TouchDirectionController every frame.
/// </summary>
public interface ITouchDirectionController
{
    void OnMove(Vector2 _Direction);
}
