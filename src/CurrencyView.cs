/*
 * Shows the player's currency count on screen and keeps it updated through UserInfo's
 * OnCurrencyChange event. It is visible in the main menu, shop, success and failure phases, can
 * play an Earn animation, and opens the IAP view from its button.
 */
using UnityEngine;
using UnityEngine.UI;
using Dalmevan.LevelViews;

public class CurrencyView : View<CurrencyView>
{
    #region Fields
    public Text m_CurrencyText;
    private Animator m_CurrencyAnimator;

    private IAPView m_IAPView;
    #endregion

    #region Monobehaviour methods
    protected override void Awake()
    {
        base.Awake();

        m_IAPView = IAPView.Instance;

        m_CurrencyAnimator = GetComponent<Animator>();

        // Subscribed here and removed in OnDestroy, so the text follows every currency change
        // while this view exists.
        UserInfo.Instance.OnCurrencyChange += OnCurrencyChange;
    }

    private void OnDestroy()
    {
        // UserInfo.Instance may already be null during teardown, hence the check before
        // unsubscribing.
        if (UserInfo.Instance != null)
            UserInfo.Instance.OnCurrencyChange -= OnCurrencyChange;
    }

    private void OnCurrencyChange(int _Value)
    {
        SetCurrency(_Value);
    }

    public void DisplayEarnCurrency()
    {
        m_CurrencyAnimator.Play("Earn");
    }
    #endregion

    #region Accessors
    protected override void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        switch (_Gamephase)
        {
            case GamePhase.MAIN_MENU:
                Show();
                break;
            case GamePhase.SHOP:
                Show();
                break;
            case GamePhase.SUCCESS:
                Show();
                break;
            case GamePhase.FAILURE:
                Show();
                break;
            default:

                // Any other phase hides the view, but only if it is currently visible.
                if (m_Visible)
                {
                    Hide();
                }
                break;
        }
    }

    public void SetCurrency(int _Count)
    {
        m_CurrencyText.text = _Count.ToString();
    }

    public void OnIAPButton()
    {
        m_IAPView.Show();
    }
    #endregion
}
