using UnityEngine;
using UnityEngine.UI;

using RandomizeSuite;

[RequireComponent(typeof(InputField))]
public class NicknameInputField:MonoBehaviour {
	const string c_DefaultNickname = "You";

	InputField	m_InputField;

	public string Nickname
	{
		// The typed name is the user's name, so the team A banner shows it at once.
		get {
			return UserInfo.Instance.Name;
		}
		set
		{
			UserInfo.Instance.Name = value;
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
