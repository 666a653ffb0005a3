using UnityEngine;
using UnityEngine.UI;

using RandomizeSuite;

[RequireComponent(typeof(InputField))]
public class NicknameInputField:MonoBehaviour {
	const string c_DefaultNickname = "You";
	const string c_NicknamePlayerPrefKey = "nickname";

	public static PersistentVariable<string> s_PersistentNickname;

	InputField	m_InputField;

	public string Nickname
	{
		get {
			// Created on first read, so the save manager is reached only once a nickname is
			// needed.
			if (s_PersistentNickname == null)
				s_PersistentNickname = new PersistentVariable<string>(c_NicknamePlayerPrefKey, c_DefaultNickname);
			return s_PersistentNickname.Value;
		}
		set
		{
			s_PersistentNickname.Value = value;
		}
	}

	void	Awake() {
		m_InputField = GetComponent<InputField>();
		m_InputField.text = Nickname;
	}

	public void OnValueChanged(string _Value)
	{
		// An emptied field saves "You" instead of an empty name, while the field text itself stays
		// empty.
		if (string.IsNullOrEmpty(_Value))
			_Value = c_DefaultNickname;

		Nickname = _Value;
	}
}
