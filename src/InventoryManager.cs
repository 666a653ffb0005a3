/*
 * Loads every customization asset of four kinds from Resources, merges them into Items, and keeps
 * one persisted equipped index per shop category. Equip stores a new index, reports it to
 * tracking, and re-broadcasts the equipped item through the matching change delegate. Preview
 * broadcasts any index without storing it, so ResetPreview returns listeners to the stored item.
 * Getters resolve indices against the per-category arrays. ContainsNovelty is recomputed whenever
 * UnlockableData raises its static novelty event.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class InventoryManager : SingletonMB<InventoryManager>
{
    /// <summary>
    /// Appended to each EShopCategory name to form the persistence key, e.g. BALL is saved under
    /// "BALL_equipped".
    /// </summary>
    private const string c_KeySuffix = "_equipped";

    #region EVENTS
    public delegate void OnTeamColorChangedEvent(TeamColorData _NewColor);
    public delegate void OnBallSkinChangedEvent(BallSkinData _NewBallSkin);
    public delegate void OnPlayerSkinChangedEvent(PlayerSkinData _NewSkin);
    public delegate void OnCelebrationChangedEvent(CelebrationData _NewCelebration);

    /// <summary>
    /// These are public delegate fields rather than events, so outside code can overwrite them as
    /// well as add to them; Preview null-checks each one before invoking it.
    /// </summary>
    public OnTeamColorChangedEvent OnTeamColorChanged;
    public OnBallSkinChangedEvent OnBallSkinChanged;
    public OnPlayerSkinChangedEvent OnPlayerSkinChanged;
    public OnCelebrationChangedEvent OnCelebrationChanged;
    #endregion

    /// <summary>
    /// The list is indexed by (int)_Category, while entries are added in Enum.GetNames order, so
    /// the two agree only while the category values run 0, 1, 2, … with no gaps.
    /// </summary>
    public List<PersistentVariable<int>> m_EquippedItems;

    private InventoryTracker m_Tracker;

    #region PROPERTIES

    private TeamColorData[] TeamColors { get; set; }
    private BallSkinData[] BallSkins { get; set; }
    private PlayerSkinData[] PlayerSkins { get; set; }
    private CelebrationData[] Celebrations { get; set; }

    /// <summary>
    /// Concatenated in the order balls, colors, player skins, celebrations; Equip indexes this list
    /// only when a category has no array of its own.
    /// </summary>
    public List<UnlockableData> Items { get; private set; }

    public bool ContainsNovelty { get; private set; }
    #endregion

    #region INIT

    private void Awake()
    {
        
        // Loading Data
        BallSkins = Resources.LoadAll<BallSkinData>("Customization/Balls");
        TeamColors = Resources.LoadAll<TeamColorData>("Customization/Colors");
        PlayerSkins = Resources.LoadAll<PlayerSkinData>("Customization/Players");
        Celebrations = Resources.LoadAll<CelebrationData>("Customization/Celebrations");

        Items = new List<UnlockableData>(BallSkins.Length + TeamColors.Length + Celebrations.Length + PlayerSkins.Length);

        Items.AddRange(BallSkins);
        Items.AddRange(TeamColors);
        Items.AddRange(PlayerSkins);
        Items.AddRange(Celebrations);

        // Each item loads its saved state here, before CheckForNovelty reads Novelty just below.
        for (int i = 0; i < Items.Count; i++) { Items[i].Load(); }

        // Variable Creations
        m_EquippedItems = new List<PersistentVariable<int>>();
        string[] nameEnums = System.Enum.GetNames(typeof(ShopView.EShopCategory));
        for (int i = 0; i < nameEnums.Length; i++)
        {
            // A default of 0 means that, with nothing saved, index 0 of each category's array is
            // the equipped item.
            m_EquippedItems.Add(new PersistentVariable<int>(nameEnums[i] + c_KeySuffix, 0));
        }

        // Trackers
        m_Tracker = new InventoryTracker();
        m_Tracker.StartTracking();

        ContainsNovelty = CheckForNovelty();
        // This subscribes to a static event, which OnDestroy removes so it no longer calls into a
        // destroyed instance.
        UnlockableData.OnItemNoveltyChanged += OnItemNoveltyChanged;
    }

    private void Start()
    {
        m_Tracker.CheckDays();
    }

    private void OnDestroy()
    {
        UnlockableData.OnItemNoveltyChanged -= OnItemNoveltyChanged;
    }

    private void OnItemNoveltyChanged()
    {
        ContainsNovelty = CheckForNovelty();
    }

    /// <summary>
    /// A linear scan that stops at the first novel item; an empty Items list gives false.
    /// </summary>
    private bool CheckForNovelty()
    {
        for (int i = 0; i < Items.Count; i++)
        {
            if (Items[i].Novelty) return true;
        }
        return false;
    }
    #endregion

    #region EQUIP & PREVIEW
    public void Equip(ShopView.EShopCategory _Category, int _ID)
    {
        // Equipping the ID that is already equipped does nothing: there is no tracking call and no
        // change event.
        if (m_EquippedItems[(int)_Category].Value != _ID)
        {
            UnlockableData[] categoryData = GetCategoryData(_Category);
            // For a category without its own array, _ID is read as an index into the combined
            // Items list.
            SingletonMB<TrackingManager>.Instance.TrackEquipItem(categoryData != null ? categoryData[_ID] : Items[_ID]);
            m_EquippedItems[(int)_Category].Value = _ID;
            // ResetPreview fires the change event with the index just stored, so listeners show
            // the newly equipped item.
            ResetPreview(_Category);
        }
    }

    public void ResetPreview(ShopView.EShopCategory _Category)
    {
        Preview(_Category, GetEquippedID(_Category));
    }

    public void Preview(ShopView.EShopCategory _Category, int _ID)
    {
        // Categories outside these four cases fire no event.
        switch (_Category)
        {
            case ShopView.EShopCategory.COLOR:
                if (OnTeamColorChanged != null) OnTeamColorChanged(GetTeamColor(_ID));
                break;
            case ShopView.EShopCategory.BALL:
                if (OnBallSkinChanged != null) OnBallSkinChanged(GetBallSkin(_ID));
                break;
            case ShopView.EShopCategory.CELEBRATION:
                if (OnCelebrationChanged != null) OnCelebrationChanged(GetCelebration(_ID));
                break;
            case ShopView.EShopCategory.SKIN:
                if (OnPlayerSkinChanged != null) OnPlayerSkinChanged(GetPlayerSkin(_ID));
                break;
        }
    }
    #endregion

    #region UTILITY
    public int GetEquippedID(ShopView.EShopCategory _Category)
    {
        return m_EquippedItems[(int)_Category].Value;
    }

    public UnlockableData[] GetCategoryData(ShopView.EShopCategory _Category)
    {
        switch (_Category)
        {
            case ShopView.EShopCategory.COLOR:
                return TeamColors;
            case ShopView.EShopCategory.BALL:
                return BallSkins;
            case ShopView.EShopCategory.CELEBRATION:
                return Celebrations;
            case ShopView.EShopCategory.SKIN:
                return PlayerSkins;
            default:
                return null;
        }
    }

    public TeamColorData GetPlayerTeamColor()
    {
        return GetTeamColor(GetEquippedID(ShopView.EShopCategory.COLOR));
    }

    /// <summary>
    /// None of the ID getters check bounds, so an out-of-range ID throws IndexOutOfRangeException.
    /// </summary>
    public TeamColorData GetTeamColor(int _ID)
    {
        return TeamColors[_ID];
    }

    public TeamColorData GetOpponentTeamColor()
    {
        // A copy, so the removals below leave TeamColors untouched.
        List<TeamColorData> wTmpColorsData = new List<TeamColorData>(TeamColors);
        int wPlayerEquippedId = GetEquippedID(ShopView.EShopCategory.COLOR);
        // Removes the player's own color by index first, then drops every remaining color in the
        // same family. Example: with 5 colors, the player on index 2 in family "red" and one other
        // red, 3 candidates remain.
        wTmpColorsData.RemoveAt(wPlayerEquippedId);


        // Remove color with same family
        TeamColorData lPlayerTeamColorData = GetPlayerTeamColor();
        if (!string.IsNullOrEmpty(lPlayerTeamColorData.m_ColorFamily))
        {
            wTmpColorsData.RemoveAll(x => string.Equals(lPlayerTeamColorData.m_ColorFamily, x.m_ColorFamily));
        }

        // The int overload of Random.Range excludes its maximum, so any remaining index can be
        // picked; at least one color outside the player's family is needed, or indexing an empty
        // list throws.
        int lRandom = Random.Range(0, wTmpColorsData.Count);
        return wTmpColorsData[lRandom];
    }

    public BallSkinData GetBallSkin()
    {
        return GetBallSkin(GetEquippedID(ShopView.EShopCategory.BALL));
    }

    public BallSkinData GetBallSkin(int _ID)
    {
        return BallSkins[_ID];
    }

    public CelebrationData GetCelebration()
    {
        return GetCelebration(GetEquippedID(ShopView.EShopCategory.CELEBRATION));
    }

    public CelebrationData GetCelebration(int _ID)
    {
        return Celebrations[_ID];
    }

    public PlayerSkinData GetPlayerSkin()
    {
        return GetPlayerSkin(GetEquippedID(ShopView.EShopCategory.SKIN));
    }

    public PlayerSkinData GetPlayerSkin(int _ID)
    {
        return PlayerSkins[_ID];
    }

    public PlayerSkinData GetRandomTeamSkin()
    {
        int lRandom = Random.Range(0, PlayerSkins.Length);
        return PlayerSkins[lRandom];
    }
    #endregion
}
