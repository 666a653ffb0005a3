/*
 * On Start, fetches 10 strings from stringsPool through RandomizeStringList and writes each one to
 * the console log.
 */
using UnityEngine;
using System.Collections.Generic;
using RandomizeSuite;

namespace RandomizeSuite
{
	public class GenerateNameExample : MonoBehaviour
	{

		// Use this for initialization
		void Start()
		{
			names = RandomizeStringList.instance.GetRandomStrings(stringsPool, 10, false);
			foreach (string n in names)
			{
				Debug.Log(n);
			}
		}

		/// <summary>
		/// Keeps data serialized under the old field name "namesPool".
		/// </summary>
		[UnityEngine.Serialization.FormerlySerializedAsAttribute("namesPool")]
		public StringPool stringsPool;

		List<string> names = new List<string>();


	}

}
