using UnityEngine;

#if (UNITY_EDITOR)
using UnityEditor;
#endif

public class TCP2_ShaderUpdateUnityTime : MonoBehaviour
{

	void LateUpdate()
	{
		Shader.SetGlobalFloat("unityTime",Time.time);
	}
}
