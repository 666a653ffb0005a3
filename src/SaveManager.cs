using UnityEngine;

/// <summary>
/// Saved values over PlayerPrefs, for string, bool (stored as 0/1), int and float. Every Set is
/// written through at once.
/// </summary>
public class SaveManager : Singleton<SaveManager>
{
	#region Public methods
	/// <summary>
	/// The saved value, or _DefaultValue when the key was never saved.
	/// </summary>
	public T Get<T>(string _Key, T _DefaultValue)
	{
		if (!PlayerPrefs.HasKey(_Key))
			return _DefaultValue;

		object value = _DefaultValue;
		if (typeof(T) == typeof(string))
			value = PlayerPrefs.GetString(_Key);
		else if (typeof(T) == typeof(bool))
			value = PlayerPrefs.GetInt(_Key) != 0;
		else if (typeof(T) == typeof(int))
			value = PlayerPrefs.GetInt(_Key);
		else if (typeof(T) == typeof(float))
			value = PlayerPrefs.GetFloat(_Key);

		return (T)value;
	}

	public void Set<T>(string _Key, T _Value)
	{
		object value = _Value;
		if (typeof(T) == typeof(string))
			PlayerPrefs.SetString(_Key, (string)value);
		else if (typeof(T) == typeof(bool))
			PlayerPrefs.SetInt(_Key, (bool)value ? 1 : 0);
		else if (typeof(T) == typeof(int))
			PlayerPrefs.SetInt(_Key, (int)value);
		else if (typeof(T) == typeof(float))
			PlayerPrefs.SetFloat(_Key, (float)value);

		PlayerPrefs.Save();
	}
	#endregion
}
