/*
 * Lets Unity serialize a Dictionary by copying its entries into two parallel lists before saving
 * and rebuilding the dictionary from those lists after loading.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Permissions;


[System.Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
	[SerializeField]
	private List<TKey> m_Keys          = new List<TKey>();
	[SerializeField]
	private List<TValue> m_Values      = new List<TValue>();

	public void OnBeforeSerialize()
	{
		m_Keys.Clear();
		m_Values.Clear();

		foreach( var kvp in this )
		{
			m_Keys.Add( kvp.Key );
			m_Values.Add( kvp.Value );
		}
	}

	public void OnAfterDeserialize()
	{
		this.Clear();

		// The dictionary has already been cleared at this point, so a count mismatch throws and
		// leaves it empty.
		if(m_Keys.Count != m_Values.Count)
			throw new System.Exception(string.Format("there are {0} keys and {1} values after deserialization. Make sure that both key and value types are serializable.", m_Keys.Count, m_Values.Count));

		// Add throws on a duplicate key, so the saved key list must hold unique keys.
		for( var i = 0; i < m_Keys.Count; ++i )
			this.Add(m_Keys[i], m_Values[i]);
	}
}
