/// <summary>
/// A stage character of CelebrationManager: its skins and its celebration clips.
/// </summary>
public class Puppet
{
	private PlayerSkinController m_SkinController;
	private Celebration m_Celebration;

	public Puppet(PlayerSkinController _SkinController, Celebration _Celebration)
	{
		m_SkinController = _SkinController;
		m_Celebration = _Celebration;
	}

	public PlayerSkinController SkinController { get { return m_SkinController; } }
	public Celebration Celebration { get { return m_Celebration; } }
}
