using UnityEngine;

/// <summary>
/// The skins of a player, puppet or ragdoll: child objects, one per skin ID, sharing the team
/// material. It works without Awake, since puppets may sit under inactive stages.
/// </summary>
public class PlayerSkinController : MonoBehaviour
{
	#region Fields
	/// <summary>
	/// Indexed by PlayerSkinData.m_SkinID.
	/// </summary>
	[SerializeField] private GameObject[] m_Skins;

	private bool m_FollowInventory;
	#endregion

	#region Public methods
	/// <summary>
	/// Applied to every renderer of every skin, active or not.
	/// </summary>
	public Material Material
	{
		set
		{
			for (int i = 0; i < m_Skins.Length; i++)
			{
				Renderer[] renderers = m_Skins[i].transform.GetComponentsInChildren<Renderer>(true);
				for (int j = 0; j < renderers.Length; j++)
				{
					renderers[j].material = value;
				}
			}
		}
	}

	public void ActiveSkin(int _SkinId)
	{
		for (int i = 0; i < m_Skins.Length; i++)
		{
			m_Skins[i].SetActive(i == _SkinId);
		}
	}

	/// <summary>
	/// Applies the equipped skin and team colour. With _FollowInventory it also follows the
	/// inventory's previews and changes (the shop puppet); it subscribes only once.
	/// </summary>
	public void RefreshSkins(bool _FollowInventory = true)
	{
		InventoryManager inventory = SingletonMB<InventoryManager>.Instance;
		ActiveSkin(inventory.GetPlayerSkin().m_SkinID);
		Material = inventory.GetPlayerTeamColor().m_TeamMat;

		if (_FollowInventory && !m_FollowInventory)
		{
			m_FollowInventory = true;
			inventory.OnPlayerSkinChanged += OnPlayerSkinChanged;
			inventory.OnTeamColorChanged += OnTeamColorChanged;
		}
	}
	#endregion

	#region Inventory events
	private void OnPlayerSkinChanged(PlayerSkinData _Skin)
	{
		ActiveSkin(_Skin.m_SkinID);
	}

	private void OnTeamColorChanged(TeamColorData _Color)
	{
		Material = _Color.m_TeamMat;
	}
	#endregion
}
