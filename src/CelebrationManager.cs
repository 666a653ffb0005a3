/*
 * Drives the character stages for the shop and for match results, using one player puppet, four
 * opponent puppets and one shop puppet. It reacts to phase changes, equipped-celebration changes
 * and shop category switches by toggling stages and choosing clip names from m_Celebrations.
 * m_Animate carries state between the two shop handlers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CelebrationManager : SingletonMB<CelebrationManager> {

    /// <summary>
    /// Maps each animation enum to the clip name passed to PlayAnimation. SetOpponents picks
    /// entries by position, so the first two listed must remain the losing poses and the rest the
    /// winning clips.
    /// </summary>
    Dictionary<CelebrationAnim, string> m_Celebrations = new Dictionary<CelebrationAnim, string>() {
        {CelebrationAnim.Sad, "sad"},
        {CelebrationAnim.Idle, "Idle"},
        {CelebrationAnim.Victory, "victory"},
        {CelebrationAnim.Chicken, "dance_01_Chicken"},
        {CelebrationAnim.HipHop, "dance_02_HipHop"},
        {CelebrationAnim.Robot, "dance_03_Robot"},
        {CelebrationAnim.Thriller, "dance_04_Thriller"},
        {CelebrationAnim.Wave, "dance_05_Wave"},
        {CelebrationAnim.Jump, "dance_06_Jump"},        
    };

    private FSMManager m_FsmManager;
    private PlayerManager m_PlayerManager;
	private InventoryManager m_InventoryManager;

    private CelebrationAnim m_UserCelebration;
    [SerializeField]
    private GameObject m_CelebrationStage;
    [SerializeField]
    private GameObject m_ShopStage;

    private Puppet m_ShopPuppet;
    private Puppet m_PlayerPuppet;
    private Puppet[] m_OpponentPuppets;
    private bool m_Animate; 


    #region Awake()

    /// <summary>
    /// Children are paired by index in hierarchy order, so both lists need at least six entries in
    /// matching order: 0 is the player, 1 to 4 are opponents and 5 is the shop puppet. Fewer
    /// entries throws IndexOutOfRangeException.
    /// </summary>
    void Awake() {
        PlayerSkinController[] _SkinControllers = GetComponentsInChildren<PlayerSkinController>(true);
        Celebration[] _Celebrations = GetComponentsInChildren<Celebration>(true);

        m_PlayerPuppet = new Puppet(_SkinControllers[0], _Celebrations[0]);
        m_OpponentPuppets = new Puppet[] {
            new Puppet(_SkinControllers[1], _Celebrations[1]),
            new Puppet(_SkinControllers[2], _Celebrations[2]),
            new Puppet(_SkinControllers[3], _Celebrations[3]),
            new Puppet(_SkinControllers[4], _Celebrations[4])
        };
        m_ShopPuppet = new Puppet(_SkinControllers[5], _Celebrations[5]);

		// Subscribes to other singletons here, so they must already exist when this Awake runs.
		m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_PlayerManager = SingletonMB<PlayerManager>.Instance;
		m_InventoryManager = SingletonMB<InventoryManager>.Instance;
		m_FsmManager.onGamePhaseChanged += GamePhaseChanged;
		m_InventoryManager.OnCelebrationChanged += OnCelebrationChanged;
		SingletonMB<ShopView>.Instance.OnShopCategoryChange += OnShopCategoryChanged;
	}
    #endregion

    #region Start()
    /// <summary>
    /// Refreshes each puppet's skins once. The shop puppet uses RefreshSkins' default argument and
    /// the others pass false.
    /// </summary>
    void Start() {

        for (int _Index = 0; _Index < m_OpponentPuppets.Length; _Index++) {
            m_OpponentPuppets[_Index].SkinController.RefreshSkins(false);
        }
        m_PlayerPuppet.SkinController.RefreshSkins(false);
        m_ShopPuppet.SkinController.RefreshSkins();
    }
    #endregion

    #region OnShopCategoryChanged

    private void OnShopCategoryChanged(ShopView.EShopCategory _Newcategory, ShopView.EShopCategory _Oldcategory)
	{
		// Any category change shows the shop stage. Only the celebration category animates the
		// equipped clip, and every other category resets the shop puppet to Idle.
		ActiveShopPuppet(true);
		m_Animate = _Newcategory == ShopView.EShopCategory.CELEBRATION;
		
		if (!m_Animate)
		{
			m_ShopPuppet.Celebration.PlayAnimation(m_Celebrations[CelebrationAnim.Idle]);
            return;
		}
		CelebrationAnim celebration = m_InventoryManager.GetCelebration().m_CelebrationAnim;
		m_ShopPuppet.Celebration.PlayAnimation(m_Celebrations[celebration]);
    }

	private void OnCelebrationChanged(CelebrationData _Newcelebration)
	{
		// Skips equip changes unless the celebration category is open, because only
		// OnShopCategoryChanged sets m_Animate.
		if (!m_Animate)
		{
			return;
		}
		CelebrationAnim celebration = _Newcelebration.m_CelebrationAnim;
		m_ShopPuppet.Celebration.PlayAnimation(m_Celebrations[celebration]);
	}

	private void GamePhaseChanged(GamePhase _Gamephase)
	{
		// The shop stage is visible only in SHOP, and the celebration stage only in SUCCESS or
		// FAILURE. SUCCESS means Team A, the user's side, won.
		ActiveShopPuppet(_Gamephase == GamePhase.SHOP);

        ActivateCelebration(_Gamephase == GamePhase.FAILURE || _Gamephase == GamePhase.SUCCESS);
        switch (_Gamephase) {
			case GamePhase.SUCCESS :
				DisplayVictory(Team.A);
				break;
			case GamePhase.FAILURE :
				DisplayVictory(Team.B);
				break;
		}
	}

    #endregion
    #region DisplayVictory()
    /// <summary>
    /// Public entry that forces the celebration stage on and poses both sides. Any team other than
    /// A counts as an opponent victory.
    /// </summary>
    public void DisplayVictory(Team _Team) {
        ActivateCelebration(true);
        if (_Team == Team.A) {
            SetUser(true);
            SetOpponents(false);
        } else {
            SetUser(false);
            SetOpponents(true);
        }
    }
    #endregion
    #region SetUser()
    private void SetUser(bool _IsVictory) {
        // Dresses the user puppet in Team A's skin and material before animating. An equipped
        // celebration missing from m_Celebrations throws KeyNotFoundException.
        m_PlayerPuppet.SkinController.ActiveSkin(m_PlayerManager.m_TeamASkinIndex);
        m_PlayerPuppet.SkinController.Material = m_PlayerManager.m_TeamAMaterial.m_TeamMat;

        if (_IsVictory) {
			CelebrationAnim celebration = m_InventoryManager.GetCelebration().m_CelebrationAnim;
			m_PlayerPuppet.Celebration.PlayAnimation(m_Celebrations[celebration]);
        } else {
            m_PlayerPuppet.Celebration.PlayAnimation(m_Celebrations[CelebrationAnim.Sad]);
        }
    }
    #endregion

    #region SetOpponents()
    private void SetOpponents(bool _IsVictory) {
        for (int _Index = 0; _Index < m_OpponentPuppets.Length; _Index++) {
            m_OpponentPuppets[_Index].SkinController.ActiveSkin(m_PlayerManager.m_TeamBSkinIndex);
            m_OpponentPuppets[_Index].SkinController.Material = m_PlayerManager.m_TeamBMaterial.m_TeamMat;

            if (_IsVictory) {
                // The integer Random.Range excludes its upper bound. With nine entries, winners
                // draw positions 2 to 8 (victory or a dance) and losers draw 0 or 1 (sad or Idle).
                // Each opponent draws independently.
                int _RandomCelebIndex = Random.Range(2, m_Celebrations.Count);
                string _Celebration = m_Celebrations.ElementAt(_RandomCelebIndex).Value;
                m_OpponentPuppets[_Index].Celebration.PlayAnimation(_Celebration);
            } else {
                int _RandomCelebIndex = Random.Range(0, 2);
                string _Celebration = m_Celebrations.ElementAt(_RandomCelebIndex).Value;
                m_OpponentPuppets[_Index].Celebration.PlayAnimation(_Celebration);
            }
        }
    }
    #endregion

    #region ActiveShopPuppet()

    public void ActiveShopPuppet(bool _IsActive) {
		m_ShopStage.SetActive(_IsActive);
    }
    #endregion
	
	#region ActivateCelebration()
	public void ActivateCelebration(bool _IsActive)
	{
		for (int i = 0; i < m_OpponentPuppets.Length; i++)
		{
			m_CelebrationStage.SetActive(_IsActive);
		}
	}
	#endregion
}
