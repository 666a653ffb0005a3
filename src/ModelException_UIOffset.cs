/*
 * Moves this RectTransform's world position by m_Offset when the base ratio check matches.
 */
using UnityEngine;
using UnityEngine.UI;
public class ModelException_UIOffset : ModelException {

	public Vector2 m_Offset;

	protected override void Apply()
	{
		RectTransform rect = GetComponent<RectTransform>();
		rect.position += (Vector3) m_Offset; 
	}
}
