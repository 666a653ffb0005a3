using UnityEngine;

/// <summary>
/// Scene singleton base. Instance is found lazily in the scene (inactive objects included), so it
/// can be read before the target's own Awake; it is searched again once the cached one is destroyed.
/// It declares no Awake or OnDestroy: the subclasses declare their own.
/// </summary>
public abstract class SingletonMB<T> : MonoBehaviour where T : SingletonMB<T>
{
	static T s_Instance;

	public static T Instance
	{
		get
		{
			// Unity's == null is also true for a destroyed object.
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType<T>(true);
			}
			return s_Instance;
		}
	}
}
