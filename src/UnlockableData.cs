/*
 * Base asset for unlockable cosmetics whose unlock flag, progress and novelty flag are persisted
 * under keys built from m_Key plus a suffix. Load must run first: until then the getters return
 * false or 0 and the setters do nothing. Progress unlocks the item once it reaches the goal, Buy
 * unlocks currency items, and unlocking marks the item as new. Static events report unlocks and
 * novelty changes, and subclasses override Show to draw themselves.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockableData : ScriptableObject
{

	public enum EUnlockingTimeframe
	{
		LIFETIME = 0,
		ONE_GAME

	}

	public enum EUnlockingMethod
	{
		TACKLE = 0,
		JUKE,
		DISTANCE,
		INTERCEPTION,
		BALL_POSSESSION,
		SCORE_TOUCHDOWN,
		WIN,
		PLAYED_GAMES,
		REACH_RANK,
		PLAY_DAYS,
		SCORE_OVERTIME_TOUCHDOWN,
		CURRENCY
	}
	
	#region Actions

	public delegate void OnDataUnlockedEvent(UnlockableData _Data);
	public static OnDataUnlockedEvent OnDataUnlocked = null;

	public delegate void OnItemNoveltyChangedEvent();
	public static OnItemNoveltyChangedEvent OnItemNoveltyChanged = null;

	#endregion

	#region Constants

	/// <summary>
	/// With m_Key set to ball, the three keys become ball_u, ball_p and ball_n.
	/// </summary>
	public const string c_UnlockedKeySuffix	= "_u";
	public const string c_ProgressKeySuffix	= "_p";
	public const string c_NoveltyKeySuffix	= "_n";

	#endregion

	#region Fields

	public string					m_UnlockDescription;

	public float					m_UnlockingGoal				= 0.0f;
	public EUnlockingMethod			m_UnlockingMethod			= EUnlockingMethod.TACKLE;
	public EUnlockingTimeframe		m_UnlockingTimeframe		= EUnlockingTimeframe.LIFETIME;

	public string					m_Key						= "";
	
	public bool						m_UnlockedByDefault			= false;

	/// <summary>
	/// Null until Load creates them.
	/// </summary>
	public PersistentVariable<bool>	m_Unlocked;
	public PersistentVariable<float>m_UnlockingProgression;
	public PersistentVariable<bool> m_UnlockedNovelty;

	#endregion

	#region Public methods

	public bool Unlocked
	{
		get
		{
			return m_Unlocked == null ? false : m_Unlocked.Value;
		}
		set
		{
			// Acts only on a real change, so setting the same value raises nothing; unlocking sets
			// novelty before OnDataUnlocked fires, while relocking leaves novelty as it is.
			if (m_Unlocked != null && m_Unlocked.Value != value)
			{
				m_Unlocked.Value = value;

				if (value)
				{
					Novelty = true;
				}
				
				if (OnDataUnlocked != null)
				{
					OnDataUnlocked.Invoke(this);
				}
			}
		}
	}

	public float Progress
	{
		get
		{
			return m_UnlockingProgression == null ? 0.0f : m_UnlockingProgression.Value;
		}
		set
		{
			if (m_UnlockingProgression != null)
			{
				m_UnlockingProgression.Value = value;

				// Compares with a tiny tolerance below the goal: with goal 10, progress 10 unlocks
				// and 9.9 does not. Currency items never unlock through progress, only through
				// Buy.
				if(m_UnlockingProgression.Value >= m_UnlockingGoal - Mathf.Epsilon && m_UnlockingMethod != EUnlockingMethod.CURRENCY)
				{
					Unlocked = true;
				}
			}
		}
	}

	public void Buy()
	{
		// Has no effect on items whose method is not CURRENCY.
		if (m_UnlockingMethod == EUnlockingMethod.CURRENCY)
		{
			Unlocked = true;
		}
	}

	public bool Novelty
	{
		get
		{
			return m_UnlockedNovelty != null ? m_UnlockedNovelty.Value : false;
		}
		set
		{
			// Fires OnItemNoveltyChanged only when the stored value actually changes.
			if (m_UnlockedNovelty != null && m_UnlockedNovelty.Value != value)
			{
				m_UnlockedNovelty.Value = value;
				OnItemNoveltyChanged?.Invoke();
			}
		}
	}

	/// <summary>
	/// Creates any missing persistent variable, reading saved values or the given defaults.
	/// </summary>
	public virtual void Load()
	{
		if (m_Unlocked == null)
		{
			m_Unlocked = new PersistentVariable<bool>(m_Key + c_UnlockedKeySuffix, m_UnlockedByDefault);
		}
		else if(m_UnlockedByDefault)
		{
			m_Unlocked.Value = true;
		}
		
		if (m_UnlockingProgression == null)
		{
			m_UnlockingProgression = new PersistentVariable<float>(m_Key + c_ProgressKeySuffix, 0.0f);
		}

		if (m_UnlockedNovelty == null)
		{
			m_UnlockedNovelty = new PersistentVariable<bool>(m_Key + c_NoveltyKeySuffix, false);
		}
	}

	public virtual void Show(Image _Icon)
	{
		
	}

	/// <summary>
	/// Clear this cosmetic progress
	/// </summary>
	[ContextMenu("Clear Progress")]
	public void ClearProgress()
	{
		// Load first so the variables exist; unlock returns to its default and progress to 0,
		// while novelty is untouched. Writing progress directly bypasses the Progress setter, so
		// no unlock check runs.
		Load();
		Unlocked = m_UnlockedByDefault;
		m_UnlockingProgression.Value = 0.0f;
	}

	/// <summary>
	/// Clear all player prefs
	/// </summary>
	[ContextMenu("Clear ALL DATA !!!!!")]
	public void ClearPlayerPrefs()
	{
		// Deletes every PlayerPrefs entry in the game, not just this item's keys.
		PlayerPrefs.DeleteAll();
	}

	#endregion

}
