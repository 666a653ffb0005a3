/*
 * Field-only marker attribute with no data; RemoteManager tags actualCohort with it.
 */
using UnityEngine;

[System.AttributeUsageAttribute(System.AttributeTargets.Field, Inherited = true)]
public class ReadOnlyAttribute : PropertyAttribute
{
	
}
