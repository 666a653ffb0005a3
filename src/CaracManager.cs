/*
 * Keeps the defence and attack Carac arrays by reference, exactly as they are passed in.
 */
using UnityEngine;

public class CaracManager {

    private Carac[] m_DefCaracs, m_AtkCaracs;

    public CaracManager(Carac[] _DefCaracs, Carac[] _AtkCaracs) {
        m_DefCaracs = _DefCaracs;
        m_AtkCaracs = _AtkCaracs;
    }
}
