/*
 * Lazily caches a value that SaveManager stores under a key. The first read loads it, falling back
 * to the default, and each write updates the cache and saves right away.
 */
using UnityEngine;
using UnityEngine.UI;

public class PersistentVariable<T>
{
	bool	m_Init;
	T		m_Value;
	string	m_Key;
	T		m_DefaultValue;

	protected static SaveManager s_SaveManager = null;

	public PersistentVariable(string _PlayerPrefKey, T _DefaultValue = default(T)) {
		if (s_SaveManager == null)
			s_SaveManager = Singleton<SaveManager>.Instance;

		m_Init = false;
		m_Key = _PlayerPrefKey;
		m_DefaultValue = _DefaultValue;
	}

	public T Value {
		get {
			if (!m_Init)
			{
				m_Value = s_SaveManager.Get(m_Key, m_DefaultValue);
				m_Init = true;
			}

			return m_Value;
		}
		set
		{
			m_Value = value;
			s_SaveManager.Set(m_Key, m_Value);
		}
	}
}
