/*
 * Plays a star reveal for a level result. Show makes the view and the continue button visible,
 * then starts a coroutine that plays "Show" on the star animators one at a time, up to the
 * requested count. Hide cancels any reveal still running and sets every star back to "Hidden", so
 * the next Show starts from empty stars.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Dalmevan.Sauce;
namespace Dalmevan.LevelViews {
	public class SuccessStarsView : View<SuccessStarsView> {
		public GameObject m_ContinueButton;
		public List<Animator> m_Stars;

		const float c_StarIntervalDisplay = 0.25f;
		const float c_StarDelayDisplay = 0.1f;

		/*******************************************
		 *                  CALLBACKS              *
		 *******************************************/
		
		public void OnContinueButton() {
			SingletonMB<AdsManager>.Instance.ShowFS();
		}

		/*******************************************
		 *              PUBLIC METHODS             *
		 *******************************************/

		public void Show(int _NbStars)
		{
			base.Show();

			StartCoroutine(ShowXStars(_NbStars));
			m_ContinueButton.SetActive(true);
		}

		public override void Hide()
		{
			base.Hide();
			StopAllCoroutines();

			HideStars();
			m_ContinueButton.SetActive(false);
		}

		/*******************************************
		 *              PRIVATE METHODS            *
		 *******************************************/

		IEnumerator ShowXStars(int _X) {
			// The reveal needs exactly three animators; with any other count it logs a warning and
			// shows no stars.
			if (m_Stars.Count != 3)
			{
				Debug.LogWarning("Please reference 3 star animators in the inspector");
				yield break;
			}
			yield return new WaitForSecondsRealtime(c_StarDelayDisplay);
			for (int i = 0; i < m_Stars.Count && i < _X; i++)
			{
				// Each star waits for its own gap after the first delay, so with _X = 2 the stars
				// play at 0.35s and 0.6s. Realtime waits ignore Time.timeScale.
				yield return new WaitForSecondsRealtime(c_StarIntervalDisplay);
				if (m_Stars[i] == null)
				{
					Debug.LogWarning("Star animator " + i + " hasn't been referenced in the inspector");
					continue;
				}
				m_Stars[i].Play("Show");
			}

			yield return true;
		}

		void HideStars()
		{
			if (m_Stars.Count != 3)
			{
				Debug.LogWarning("Please reference 3 star animators in the inspector");
				return;
			}
			for (int i = 0; i < m_Stars.Count; i++)
			{
				if (m_Stars[i] == null)
				{
					Debug.LogWarning("Star animator " + i + " hasn't been referenced in the inspector");
					continue;
				}
				m_Stars[i].Play("Hidden");
			}
		}
	}
}
