using RemoteTool;
using UnityEngine;
using UnityEngine.Networking;



// If you want to show more variables in the inspector, use the RemoteSettings.cs script (to open with notepad) in the Assets/Scripts/RemoteConfig
public class RemoteManager : MonoBehaviour
{
    // DO NOT MODIFY
    public static RemoteManager instance = null;
    /// <summary>
    /// Loaded from Resources in InitGame when not assigned, so an asset named "RemoteSettings" must
    /// sit in a Resources folder.
    /// </summary>
    [HideInInspector] public RemoteTool.RemoteSettings remoteSettings;
    
    /// <summary>
    /// Cohort for logic. 0 = WithoutPass cohort because remote settings for passing doesn't exist.
    /// </summary>
    [ReadOnly] public string actualCohort;


    /// <summary>
    /// To configure all the things you need.
    /// </summary>
    public void InitGame()
    {
        if (remoteSettings == null)
        {
            remoteSettings = Resources.Load<RemoteTool.RemoteSettings>("RemoteSettings");
        }
        
        // Index 0 takes the remotely served "VERSION" string, or "WithoutPass" when the key is
        // absent; any other index uses the locally set cohort string instead.
        if (remoteSettings.index == 0)
        {
            actualCohort = UnityEngine.RemoteSettings.GetString("VERSION", "WithoutPass");
        }
        else
        {
            actualCohort = remoteSettings.cohort;
        }
    }
    
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        InitGame();
    }
}
