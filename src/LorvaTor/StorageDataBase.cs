/*
 * Holds the saved values. A write through setValue invokes m_OnValueChanged afterwards. The public
 * fields and GameLaunch change without invoking it.
 */
using System;

/// <summary>
/// The stored values; the ES3 type lists what is written to the save file.
/// </summary>
public class StorageDataBase
{
    private int m_GameLaunch;
    private bool m_IsTutorialFinished;
    private float m_HighScore;
    private int m_Diamonds;
    private DateTime m_GiftTime;

    /// <summary>
    /// The storage manager sets this only after loading, so loading the values does not set off a
    /// save.
    /// </summary>
    internal Action m_OnValueChanged;

    public bool IsMusicMuted;
    public bool IsSFXMuted;
    public bool IsNotificationAllowed = true;
    public bool IsVibrationOn = true;
    public int Coins;

    public int GameLaunch { get => m_GameLaunch; set => m_GameLaunch = value; }
    public bool IsTutorialFinished { get => m_IsTutorialFinished; set => setValue(ref m_IsTutorialFinished, value); }
    public float HighScore { get => m_HighScore; set => setValue(ref m_HighScore, value); }
    public int Diamonds { get => m_Diamonds; set => setValue(ref m_Diamonds, value); }
    public DateTime GiftTime { get => m_GiftTime; set => setValue(ref m_GiftTime, value); }

    /// <summary>
    /// The callback fires on every set, also when the new value equals the old one.
    /// </summary>
    private void setValue<T>(ref T i_Field, T i_Value)
    {
        i_Field = i_Value;
        m_OnValueChanged?.Invoke();
    }
}
