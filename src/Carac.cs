/*
 * Describes one tunable stat by its range and maps a difficulty from 0 to 1 onto it, rising or
 * falling depending on the strength flag.
 */
using UnityEngine;

public class Carac {

    private float m_Min, m_Max, m_Average, m_Step;
    private bool m_IsHighValueStrong;
    

    public Carac(float _Min, float _Max, float _Average, float _Step, bool _IsHighValueStrong) {
        m_Min = _Min;
        m_Max = _Max;
        m_Average = _Average;
        m_Step = _Step;
        m_IsHighValueStrong = _IsHighValueStrong;
    }


    /// <summary>
    /// Return the carac value regarding the difficulty
    /// </summary>
    public float Value(float _Difficulty = 0.5f) {
        // With min 2 and max 6, a difficulty of 0.75 gives 5 when high values are strong and 3
        // otherwise. Difficulty is not clamped.
        if (m_IsHighValueStrong) {
            return (m_Max - m_Min) * _Difficulty + m_Min;
        } else {
            return (m_Max - m_Min) * (1 - _Difficulty) + m_Min;
        }
    }
}
