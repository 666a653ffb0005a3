/*
 * Builds both teams when the scene starts and then keeps them in step with game phases. Initialize
 * first reads skins and colours from the inventory, then builds players one of two ways. Either
 * names are drawn at random and the team randomizer picks movement and AI data, or every player
 * comes from TeamData. For both teams all players are created before any controllers are added,
 * and controllers are paired with players by creation index. Phase changes show stats, swap Team
 * B's AI data at kickoff and toggle collisions.
 */
using System.Collections.Generic;
using UnityEngine;
using RandomizeSuite;
using Dalmevan.LevelViews;

public class PlayerManager : SingletonMB<PlayerManager> 
{
    [SerializeField] private BallHUD m_BallHUD;
    [Header("GLOBAL")]
    [SerializeField] private BehaviourCaracsData m_GlobalBehaviourCaracs;

    /// <summary>
    /// The Team A index-0 player. SetHumanPlayer sets it, and its stats are read when the phase
    /// turns to success or failure.
    /// </summary>
    private Player m_User;
    [Header("PLAYERS")]
    [SerializeField] private GameObject m_PlayerPrefab;
    [SerializeField] private bool m_BossTeamActive;

    [Header("LABELS")]
    [SerializeField] private StringPool m_Names;
    [SerializeField] private Sprite[] m_Flags;

    private FSMManager m_FsmManager;
    private InventoryManager m_InventoryManager;

    private MainCamera m_MainCamera;
    private TeamRandomizer m_TeamRandomizer;
    private TeamSpawnManager m_TeamSpawnManager;
    private Managers.GameManager m_GameManager;

    [SerializeField] private TeamData m_TeamA;
    [SerializeField] private TeamData m_TeamB;
    private TeamGenerator m_TeamGenerator;

    /// <summary>
    /// These sizes are used only on the random path. Each team needs at least this many spawners,
    /// because SetPlayer indexes spawners by player index.
    /// </summary>
    public int m_NbPlayerA = 6;
    public int m_NbPlayerB = 6;
    [SerializeField] private List<Player> m_Players = new List<Player>();

    [Header("TEAM")]
    [SerializeField] private bool m_IsStartTeamRandom = true;
    /// <summary>
    /// When set, Team B's controllers, move data and labels are applied again at each kickoff.
    /// </summary>
    [SerializeField] private bool m_IsAdaptedTeamAtRunTime = true;

    /// <summary>
    /// RefreshTeamSkin writes these four values, and SetPlayer and the skin setters read them.
    /// </summary>
    [HideInInspector] public TeamColorData m_TeamAMaterial;
    [HideInInspector] public TeamColorData m_TeamBMaterial;
    [HideInInspector] public int m_TeamASkinIndex;
    [HideInInspector] public int m_TeamBSkinIndex;

    /// <summary>
    /// This name is drawn again on every banner build, so Team B shows a new name at each game
    /// start.
    /// </summary>
    [HideInInspector] public string m_TeamBName;

    // Events
    // -------------------------------------------
    void Awake() 
    {
        m_GameManager = SingletonMB<Managers.GameManager>.Instance;
        m_MainCamera = SingletonMB<MainCamera>.Instance;
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_InventoryManager = SingletonMB<InventoryManager>.Instance;
        // Both handlers run for the life of this object. No unsubscription appears here.
        m_GameManager.OnGameStart += OnGameStart;
        m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
        m_TeamGenerator = GetComponent<TeamGenerator>();
        m_TeamRandomizer = GetComponent<TeamRandomizer>();
        m_TeamSpawnManager = SingletonMB<TeamSpawnManager>.Instance;
    }
    private void OnGameStart()
    {
        
        // Re-reads inventory choices at game start so the skin and colour equipped since
        // Initialize, and the opponents' new ones, are applied before the banners are rebuilt.
        SetOpponentsSkin();
        // Team A's values were refreshed inside SetOpponentsSkin, so only applying them is left
        // here.
        SetCharactersSkin(Team.A, m_TeamASkinIndex);
        SetCharactersColor(Team.A, m_TeamAMaterial.m_TeamMat);
        CreateTeamBanners();
    }
    
    Player CreatePlayer(Team _Team, PlayerType _PlayerType, int _PlayerIndex, string _Name)
    {
        Player player = SetPlayer(_Team, _PlayerType, _PlayerIndex);
        SetHumanPlayer(player);
        SetLabel(player, _Name);
        return player;
    }
    void CreateTeam(Team _Team, int _NbPlayers)
    {
        // Each name is read by index, so the returned list must hold at least _NbPlayers entries.
        List<string> names = RandomizeStringList.instance.GetRandomStrings(m_Names, _NbPlayers, false);
        for (int i = 0; i < _NbPlayers; i++)
        {
            PlayerType playerType = DefinePlayerType(i, _Team);
            Player player = CreatePlayer(_Team, playerType, i, names[i]); 
            m_Players.Add(player);
        }
    }
    void AddControllers(Team _Team)
    {
        // GetPlayersFrom keeps creation order, so player i here is the one CreateTeam built at
        // index i.
        List<Player> _Players = GetPlayersFrom(_Team);
        for (int i = 0; i < _Players.Count; i++)
        {
            AddController(_Players[i]);
            SetMoveSystem(_Players[i]);
        }
    }
    void SetMoveSystem(Player _Player)
    {
        MoveSystem moveSystem = _Player.transform.GetComponent<MoveSystem>();
        CharacterData moveCaracs = m_TeamRandomizer.DefineCharacterData(_Player.Team, _Player.PlayerType);
        moveSystem.Initialize(_Player.PlayerType, moveCaracs);
    }
    void AddController(Player _Player)
    {
        if (_Player.PlayerType == PlayerType.Human)
            _Player.gameObject.AddComponent(typeof(PlayerController));
        else
        {
            // Every type other than Human, Boss included, gets an IAController.
            IAController iaController = (IAController)_Player.gameObject.AddComponent(typeof(IAController));
            iaController.Initialize(m_GlobalBehaviourCaracs, m_TeamRandomizer.DefineIABehaviour(_Player.Team));
        }
    }

    public void SetupTeams(TeamData _TeamA, TeamData _TeamB)
    {
        // Both teams are fully created before any controller is added. This order is the same as
        // on the random path.
        CreateTeam(Team.A, _TeamA);
        CreateTeam(Team.B, _TeamB);
        AddControllers(Team.A, _TeamA);
        AddControllers(Team.B, _TeamB);
    }

    void CreateTeam(Team _Team, TeamData _TeamData)
    {
        int nbPlayers = _TeamData.Players.Length;
        for (int i = 0; i < nbPlayers; i++)
        {
            PlayerType playerType = DefinePlayerType(i, _Team);
            Player player = CreatePlayer(_Team, playerType, i, _TeamData.Players[i]);
            m_Players.Add(player);
        }
    }
    void AddControllers(Team _Team, TeamData _TeamData)
    {
        // Player i is paired with _TeamData.Players[i], so the array must have an entry for every
        // player of the team.
        List<Player> _Players = GetPlayersFrom(_Team);
        for (int i = 0; i < _Players.Count; i++)
        {
            AddController(_Players[i], _TeamData.Players[i]);
            SetMoveSystem(_Players[i], _TeamData.Players[i]);
        }
    }
    Player CreatePlayer(Team _Team, PlayerType _PlayerType, int _PlayerIndex, PlayerData _PlayerData)
    {
        Player player = SetPlayer(_Team, _PlayerType, _PlayerIndex);
        SetHumanPlayer(player);
        SetLabel(player, _PlayerData.m_PlayerName);
        return player;
    }
    void SetTeamControllers(Team _Team, TeamData _TeamData)
    {
        // Reuses the IAController that AddController attached earlier, so it must run after team
        // creation. SetLabel also draws a new random flag for each player.
        List<Player> _Players = GetPlayersFrom(_Team);
        for (int i = 0; i < _Players.Count; i++)
        {
            SetController(_Players[i], _TeamData.Players[i]);
            SetMoveSystem(_Players[i], _TeamData.Players[i]);
            SetLabel(_Players[i], _TeamData.Players[i].m_PlayerName);
        }
    }
    void SetController(Player _Player, PlayerData _PlayerData)
    {
        // Human players keep their PlayerController unchanged. Only AI and boss controllers take
        // the new behaviour data.
        if (_Player.PlayerType == PlayerType.Human)
            return;
            
        else
        {
            IAController iaController = _Player.GetComponent<IAController>();
            iaController.Initialize(_PlayerData.m_BehaviourCaracs, _PlayerData.m_Behaviour);
        }
    }
    void SetMoveSystem(Player _Player, PlayerData _PlayerData)
    {
        MoveSystem moveSystem = _Player.transform.GetComponent<MoveSystem>();
        CharacterData moveCaracs = _PlayerData.m_MoveCaracs;
        moveSystem.Initialize(_Player.PlayerType, moveCaracs);
    }
    void AddController(Player _Player, PlayerData _PlayerData)
    {
        if (_Player.PlayerType == PlayerType.Human)
            _Player.gameObject.AddComponent(typeof(PlayerController));
        else
        {
            IAController iaController = (IAController)_Player.gameObject.AddComponent(typeof(IAController));
            iaController.Initialize(_PlayerData.m_BehaviourCaracs, _PlayerData.m_Behaviour);
        }
    }

    void Start() 
    { 
        Initialize();
    }

    private void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        if (_Gamephase == GamePhase.SUCCESS)
        {
            // Relies on m_User, which exists only if a Human player was created. DefinePlayerType
            // makes Team A's first player Human.
            SingletonMB<SuccessView>.Instance.m_StatsDisplayer.DisplayStats(m_User.m_StatsRecorder.m_Stats);
            HidePlayers();
        }
        if (_Gamephase == GamePhase.FAILURE)
        {
            SingletonMB<FailureView>.Instance.m_StatsDisplayer.DisplayStats(m_User.m_StatsRecorder.m_Stats);
            HidePlayers();
        }
        if (_Gamephase == GamePhase.KICKOFF)
        {
            // If the flag is set but neither cohort matches, the current m_TeamB is applied again
            // unchanged. A newly generated team must still cover every existing Team B player,
            // because SetTeamControllers indexes its Players array by position.
            if (m_IsAdaptedTeamAtRunTime || DalmevanSauce.GetPlayerCohort() == "With_AB4_AdaptedDifficulty_Easy" || DalmevanSauce.GetPlayerCohort() == "With_AB5_AdaptedDifficulty_Medium")
            {
                if (DalmevanSauce.GetPlayerCohort() == "With_AB4_AdaptedDifficulty_Easy")
                    m_TeamB = m_TeamGenerator.DefineTeam(true);
                else if (DalmevanSauce.GetPlayerCohort() == "With_AB5_AdaptedDifficulty_Medium")
                    m_TeamB = m_TeamGenerator.DefineTeam(false);
                SetTeamControllers(Team.B, m_TeamB);
                // Labels were just reset, so the current name-visibility option is applied to them
                // again.
                DisplayNames(SROptions.Current.DisplayNames);
            }
        }

        // Toggle Collisions
        if (_Gamephase == GamePhase.TOUCHDOWN)
            AllowPlayersCollision(false);
        else
            AllowPlayersCollision(true);
    }

    public void Initialize()
    {
        // Must run before team creation, because SetPlayer reads these materials and skin indices
        // when it spawns each player.
        RefreshTeamSkin();

        if (m_IsStartTeamRandom)
        {
            CreateTeam(Team.A, m_NbPlayerA);
            CreateTeam(Team.B, m_NbPlayerB);
            AddControllers(Team.A);
            AddControllers(Team.B);
        }

        // Create TeamData
        else 
        {
            SetupTeams(m_TeamA, m_TeamB);
        }

        // Banners des équipes
        CreateTeamBanners();
        
        // Affiche les noms des personnages
        DisplayNames(SROptions.Current.DisplayNames);
    }
    public void SetOpponentsSkin()
    {
        // Reads every value again. GetRandomTeamSkin can give the opponents a new skin on each
        // call.
        RefreshTeamSkin();

        SetCharactersSkin(Team.B, m_TeamBSkinIndex);
        SetCharactersColor(Team.B, m_TeamBMaterial.m_TeamMat);
    }
    private void RefreshTeamSkin()
    {
        m_TeamAMaterial = m_InventoryManager.GetPlayerTeamColor();
        m_TeamASkinIndex = m_InventoryManager.GetPlayerSkin().m_SkinID;
        m_TeamBMaterial = m_InventoryManager.GetOpponentTeamColor();
        m_TeamBSkinIndex = m_InventoryManager.GetRandomTeamSkin().m_SkinID;
    }
    private void CreateTeamBanners()
    {
        // Display Player Rank
        RankingInfo playerRank = SingletonMB<RankingManager>.Instance.Rank();
        SingletonMB<ProgressionView>.Instance.DisplayBanner(Team.A, playerRank.SpriteRank, UserInfo.Instance.Name);

        // Display AI Rank
        int aiRank = SingletonMB<RankingManager>.Instance.DefineRankTeamB(playerRank.Rank);
        Sprite visualRank = SingletonMB<RankingManager>.Instance.DefineRankSprite(aiRank);
        m_TeamBName = RandomizeStringList.instance.GetRandomString(m_Names);
        SingletonMB<ProgressionView>.Instance.DisplayBanner(Team.B, visualRank, m_TeamBName);
    }
    void SetHumanPlayer(Player _User)
    {
        if (_User.PlayerType != PlayerType.Human)
            return;

        // Only one player reaches this point, because DefinePlayerType makes just Team A's first
        // player Human.
        m_User = _User;
        
        // BallHUD
        m_BallHUD.m_Player = _User; 

        // MainCamera
        m_MainCamera.m_Player = _User;

        // StatsRecorder
        AddStatsRecorder(_User, _User.PlayerType);
        // GetComponentInChildren also checks the object itself, so it finds the StatsRecorder that
        // was just added.
        _User.m_StatsRecorder = _User.GetComponentInChildren<StatsRecorder>();
    }
    PlayerType DefinePlayerType(int _Index, Team _Team)
    {
        // Examples: Team A index 0 gives Human; Team B index 0 gives Boss when m_BossTeamActive is
        // set, otherwise IA; any other index gives IA.
        if (_Index != 0)
            return PlayerType.IA;
        if (_Team == Team.A)
            return PlayerType.Human;
        else
            return m_BossTeamActive ? PlayerType.Boss : PlayerType.IA;
    }
    Player SetPlayer(Team _Team, PlayerType _PlayerType, int _PlayerIndex)
    {
        Spawner[] spawns = m_TeamSpawnManager.Spawns(_Team);
        // spawns[_PlayerIndex] throws if the team has fewer spawners than players.
        Player player = Instantiate(m_PlayerPrefab, spawns[_PlayerIndex].transform.position, Quaternion.identity).GetComponent<Player>();
        player.Team = _Team;
        player.PlayerType = _PlayerType;
        player.SkinController.Material = _Team == Team.A ? m_TeamAMaterial.m_TeamMat : m_TeamBMaterial.m_TeamMat;
        player.SkinController.ActiveSkin(_Team == Team.A ? m_TeamASkinIndex : m_TeamBSkinIndex);
        player.m_SpawnPosition = spawns[_PlayerIndex].transform;

        return player;
    }
    void SetLabel(Player _Player, string _Name)
    {
        // With ints, Random.Range excludes its upper bound, so any flag index can be picked. This
        // fails if m_Flags is empty.
        _Player.m_Label.SetLabel(m_Flags[Random.Range(0, m_Flags.Length)], _Name);
        // Gives object names such as "A | name", which tell the players apart in the hierarchy.
        _Player.gameObject.name = _Player.Team + " | " + _Name;
    }
    void AddStatsRecorder(Player _Player, PlayerType _PlayerType)
    {
        if (_PlayerType == PlayerType.Human)
            _Player.gameObject.AddComponent(typeof(StatsRecorder));
    }

    // Public Methods
    // -------------------------------------------
    public List<Player> GetPlayersFrom(Team _Team)
    {
        // Returns a new list in creation order. Adding to or removing from it leaves m_Players
        // unchanged.
        return m_Players.FindAll(x => x.Team == _Team);
    }
    public void Reset()
    {
        for (int i = 0; i < m_Players.Count; i++)
        {
            m_Players[i].State = MoveState.Bumped; // Reset the player state
            m_Players[i].Respawn();
            m_Players[i].m_MoveSystem.Reset();
        }
    }
    public void AllowPlayersCollision(bool _IsAllowed)
    {
        for (int i = 0; i < m_Players.Count; i++)
        {
            m_Players[i].m_MoveSystem.m_PhysicBody.CollisionActive = _IsAllowed;
        }
    }
    public void AllowPlayersMovement()
    {
        for (int i = 0; i < m_Players.Count; i++)
        {
            // Physic.Move returns at once while MovementActive is false, so this call is what lets
            // every player move.
            m_Players[i].State = MoveState.Run;
            m_Players[i].m_MoveSystem.m_PhysicBody.MovementActive = true;
        }
    }
    public void DisplayNames(bool _IsActive)
    {
        for (int i = 0; i < m_Players.Count; i++)
        {
            m_Players[i].m_Label.gameObject.SetActive(_IsActive);
        }
    }
    public void ScaleCharacters(float _Size)
    {
        for (int i = 0; i < m_Players.Count; i++)
        {
            m_Players[i].transform.localScale = Vector3.one * _Size;
        }
    }
    public void SetCharactersColor(Team _Team, Material _Material)
    {
        List<Player> players = GetPlayersFrom(_Team);
        for (int i = 0; i < players.Count; i++)
        {
            players[i].SkinController.Material = _Material;
        }
    }
    public void SetCharactersSkin(Team _Team, int _SkinIndex)
    {
        List<Player> players = GetPlayersFrom(_Team);
        for (int i = 0; i < players.Count; i++)
        {
            players[i].SkinController.ActiveSkin(_SkinIndex);
        }
    }
    public List<Player> GetPlayers()
    {
        // Returns the live list itself, so changes made by a caller change this manager's roster.
        return m_Players;
    }
    public void HidePlayers()
    {
        for (int i = 0; i < m_Players.Count; i++)
        {            
            m_Players[i].gameObject.SetActive(false);
        }
    }
    public void BumpPlayersAwayFromTarget(List<Player> _Players, Transform _Target, float _Strength)
    {
        for (int i = 0; i < _Players.Count; i++)
        {
            // The direction runs from the target to the player on the ground plane. A player
            // standing on the target gets a zero direction and is not pushed.
            Vector3 bumpDirection = (_Players[i].transform.position.Flat() - _Target.position.Flat()).normalized;
            _Players[i].m_MoveSystem.m_PhysicBody.BumpDirection = bumpDirection;
            _Players[i].m_MoveSystem.m_PhysicBody.BumpSpeed = _Strength;
            // While Bumped, Physic.Move shifts the body by BumpDirection times BumpSpeed times
            // deltaTime instead of its normal velocity.
            _Players[i].State = MoveState.Bumped;
        }
    }
}
