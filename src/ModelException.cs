/*
 * Base class for components that apply a tweak only when the screen's long-to-short side ratio is
 * within 0.05 of the chosen model's shape. Subclasses override Apply.
 */
using UnityEngine;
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
		// Portrait shapes: iPad 4:3, iPhone 6 16:9, iPhone X 19.5:9.
		float _Ratio = (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height);
		float _ModelRatio = m_Model == Model.IPAD ? 4f / 3f : m_Model == Model.IPHONE_6 ? 16f / 9f : 19.5f / 9f;
		if (Mathf.Abs(_Ratio - _ModelRatio) < 0.05f)
			Apply();
	}

	protected virtual void Apply() {

	}
}
