using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;



namespace RemoteTool
{
	/// <summary>
	/// RemoteManager reads index and cohort from this asset at startup.
	/// </summary>
	[System.Serializable] [CreateAssetMenu(fileName = "RemoteSettings", menuName = "Remote Settings/New Remote Settings", order = 1)]
	public class RemoteSettings : ScriptableObject
	{
		/// <summary>
		/// All the different A/B test names you'll use in the game.
		/// </summary>
		public List<string> ABTests;

		/// <summary>
		/// The cohort given by remote settings. Don't modify this variable.
		/// </summary>
		[HideInInspector] public int index;
		
		/// <summary>
		/// Cohort forced for debug purposes.
		/// </summary>
		[FormerlySerializedAs("debugForcedCohort")] [HideInInspector] public string cohort;
	}
}
