using UnityEngine;
/// <summary>
/// Base for per-device layout adjustments keyed by m_Model. Subclasses override Apply.
/// </summary>
public abstract class ModelException:MonoBehaviour
{
	public enum Model
	{
		IPAD,
		IPHONE_6,
		IPHONE_X
	}

	public Model m_Model;

	protected virtual void Awake() {

	}

	protected virtual void Apply() {

	}
}
