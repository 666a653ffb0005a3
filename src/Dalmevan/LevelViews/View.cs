using UnityEngine;

namespace Dalmevan.LevelViews
{
	/// <summary>
	/// Base of the screens: a CanvasGroup shown or hidden, and the game phase changes forwarded to
	/// OnGamePhaseChanged. Visibility is left to the subclasses: Awake neither shows nor hides.
	/// </summary>
	[RequireComponent(typeof(CanvasGroup))]
	public abstract class View<T> : SingletonMB<T> where T : View<T>
	{
		#region Fields
		protected FSMManager m_FsmManager;
		protected bool m_Visible;

		CanvasGroup m_CanvasGroup;
		#endregion

		#region Monobehaviour methods
		protected virtual void Awake()
		{
			m_FsmManager = SingletonMB<FSMManager>.Instance;
			m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
		}
		#endregion

		#region Show / Hide
		public virtual void Show()
		{
			// Found here, since a view whose Awake skips the base still shows.
			if (m_CanvasGroup == null)
				m_CanvasGroup = GetComponent<CanvasGroup>();

			m_CanvasGroup.alpha = 1f;
			m_CanvasGroup.interactable = true;
			m_CanvasGroup.blocksRaycasts = true;
			m_Visible = true;
		}

		public virtual void Hide()
		{
			if (m_CanvasGroup == null)
				m_CanvasGroup = GetComponent<CanvasGroup>();

			m_CanvasGroup.alpha = 0f;
			m_CanvasGroup.interactable = false;
			m_CanvasGroup.blocksRaycasts = false;
			m_Visible = false;
		}
		#endregion

		#region Phases
		/// <summary>
		/// Changes nothing: each view decides in its override which phases show or hide it.
		/// </summary>
		protected virtual void OnGamePhaseChanged(GamePhase _Gamephase)
		{
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Seconds as m:ss, e.g. 90 gives "1:30".
		/// </summary>
		protected string ToMinutes(int _Seconds)
		{
			return (_Seconds / 60) + ":" + (_Seconds % 60).ToString("00");
		}
		#endregion
	}
}
