using UnityEngine;

/// <summary>
/// Plain-object singleton, not a MonoBehaviour. It is created on first access, and Init runs right
/// after construction.
/// </summary>
public class Singleton<T> where T : Singleton<T>, new()
{
	// Access to the current/last instance
	static T _instance;

	protected Singleton () { }

	/// <summary>
	/// This auto-spawns the manager if a singleton instance is requested
	/// </summary>
	/// <value>The instance.</value>
	public static T Instance {
		get
		{
			if(Singleton<T>._instance == null)
			{
				Singleton<T>._instance = new T();
				// The field is assigned before Init runs, so calling Instance inside Init returns
				// this object instead of creating another.
				Singleton<T>._instance.Init();
			}

			return Singleton<T>._instance;
		}
	}

	/// <summary>
	/// Helper function for others to call to check if we are alive
	/// </summary>
	public void Call() { }

	protected virtual void Init() { }
}
