/*
 * Result popup for purchases: it shows a received currency amount, a no-ads confirmation or a
 * purchase failure. Each setter fills the title and description, then shows the view, and the
 * continue button hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using Dalmevan.LevelViews;

public class RewardView : View<RewardView>
{
    #region Fields
    public Text m_TitleText;
    public Text m_DescText;

    public GameObject m_CurrencyGo;
    public Image m_CurrencyImage;
    #endregion

    #region Accessor
    public void SetReward(int _Reward)
    {
        m_TitleText.text = "YOU RECEIVED";
        m_DescText.text = _Reward.ToString();

        // The currency icon group appears only for currency rewards; the other two messages turn
        // it off.
        m_CurrencyGo.SetActive(true);

        Show();
    }

    public void SetNoAds()
    {
        m_TitleText.text = "NO-ADS PURCHASED!";
        m_DescText.text = "OK";

        m_CurrencyGo.SetActive(false);

        Show();
    }

    public void SetFailed()
    {
        m_TitleText.text = "PURCHASE FAILED";
        m_DescText.text = "OK";

        m_CurrencyGo.SetActive(false);

        Show();
    }
    #endregion

    #region Accessor
    public void OnContinueButton()
    {
        Hide();
    }
    #endregion
}
