/*
 * Keyboard cycler that steps through the level views with the right arrow key. A private State
 * wraps through its five values, and each step hides the previous state's view and shows the next
 * one. Returning to the main menu raises a level counter and a best score held only here.
 */
using UnityEngine;
using Dalmevan.LevelViews;

public class Player_Views : MonoBehaviour
{
    #region Fields
    private State m_State;

    private int m_Level;
    private int m_BestScore;

    private float m_StartTime;
    #endregion

    #region Monobehaviour methods
    private void Start()
    {
        m_State = State.MAIN_MENU;

        m_Level = 1;
        // Starts on MAIN_MENU, so the first key press moves to GAME.
        m_BestScore = 100;
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.RightArrow))
        {
            // Wraps through the five enum values, e.g. SUCCESSSTARS (4) + 1 = 5, and 5 % 5 = 0
            // gives MAIN_MENU.
            m_State = (State)(((int)m_State + 1) % 5);

            switch(m_State)
            {
                case State.MAIN_MENU:
                    m_Level++;
                    // Each return to the main menu adds one level and 100 to the best score.
                    m_BestScore += 100;

                    SuccessStarsView.Instance.Hide();
                    MainMenuView.Instance.Show();
                    break;

                case State.GAME:
                    m_StartTime = Time.time;

                    MainMenuView.Instance.Hide();
                    ProgressionView.Instance.Show();
                    break;

                case State.SUCCESS:
                    ProgressionView.Instance.Hide();
                    SuccessView.Instance.Show();
                    break;

                case State.FAILURE:
                    SuccessView.Instance.Hide();
                    FailureView.Instance.Show();
                    break;

                case State.SUCCESSSTARS:
                    FailureView.Instance.Hide();
                    // The star view is shown with a fixed count of 3.
                    SuccessStarsView.Instance.Show(3);
                    break;
            }
        }
    }
    #endregion

    #region Enum
    private enum State
    {
        MAIN_MENU,
        GAME,
        SUCCESS,
        FAILURE,
        SUCCESSSTARS
    }
    #endregion
}
