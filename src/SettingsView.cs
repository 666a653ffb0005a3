using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dalmevan.LevelViews;

public class SettingsView : View<SettingsView>
{
    #region Fields
    public float m_Size;
    public RectTransform m_ButtonContainer;
    public List<GameObject> m_Buttons;

    public GameObject m_NoAdsButton;

    public Image m_VibrationImage;
    public Sprite m_VibrationSprite;
    public Sprite m_NoVibrationSprite;

    private bool m_Opened;

    private UserInfo m_UserInfo;

    #endregion

    #region Monobehaviour methods
    protected override void Awake()
    {
        base.Awake();

        m_UserInfo = UserInfo.Instance;

        m_NoAdsButton.SetActive(!DalmevanSauce.IsPremium());
    }
    #endregion

    #region Accessors
    protected override void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        if (_Gamephase == GamePhase.MAIN_MENU)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    public override void Show()
    {
        base.Show();
        Close();
    }

    public override void Hide()
    {
        base.Hide();
        Close();
    }

    private void Open()
    {
        m_Opened = true;

        m_ButtonContainer.sizeDelta = new Vector2(m_Size, m_Size * (m_Buttons.Count + 1));

        for (int i = 0; i < m_Buttons.Count; i++)
        {
            m_Buttons[i].SetActive(true);
        }
    }

    private void Close()
    {
        m_Opened = false;

        m_ButtonContainer.sizeDelta = new Vector2(m_Size, m_Size * 1);

        for (int i = 0; i < m_Buttons.Count; i++)
        {
            m_Buttons[i].SetActive(false);
        }
    }

    public void OnSettingsButton()
    {
        if (m_Opened)
        {
            Close();
        }
        else
        {
            Open();
        }
    }

    public void OnRestoreButton()
    {
        DalmevanSauce.RestorePurchases();
    }

    public void OnVibrationButton()
    {
        if (m_UserInfo.IsVibration)
        {
            m_UserInfo.IsVibration = false;
            m_VibrationImage.sprite = m_NoVibrationSprite;
        }
        else
        {
#if UNITY_EDITOR
#elif UNITY_ANDROID || UNITY_IOS
            Handheld.Vibrate();
#endif
            m_UserInfo.IsVibration = true;
            m_VibrationImage.sprite = m_VibrationSprite;
        }
    }

    public void OnGdprButton()
    {
        DalmevanSauce.ShowGDPRSettings();
    }

    public void OnNoAdsButton()
    {
        SingletonMB<IAPManager>.Instance.Purchase("com.example.ballmayhem.noads");
    }
    #endregion
}
