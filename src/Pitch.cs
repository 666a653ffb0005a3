/*
 * Colours each team's touchdown area by setting the colour of its renderer's material.
 */
using UnityEngine;

public class Pitch : MonoBehaviour
{
    [SerializeField] private MeshRenderer m_TouchdownAreaTeamA = default;
    [SerializeField] private MeshRenderer m_TouchdownAreaTeamB = default;


    public void SetColor(Team _Team, Color _Color)
    {
        switch (_Team)
        {
            case Team.A:
                // Renderer.material returns this renderer's own material instance, so other
                // objects sharing the material are not changed.
                m_TouchdownAreaTeamA.material.color = _Color;
                break;
            case Team.B:
                m_TouchdownAreaTeamB.material.color = _Color;
                break;
        }
    }
}
