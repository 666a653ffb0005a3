/*
 * Options object for the SRDebugger panel: one shared instance exposes properties and methods
 * grouped by Category, and most setters push the new value straight into a game singleton. The
 * nested attributes annotate those members with ranges, steps, ordering and display names. Getters
 * return the locally stored value, never one read back from the game. The event lets listeners
 * hear of a change by property name.
 */
using System;
using System.ComponentModel;
using Managers;
using SRDebugger;
using UnityEngine.SceneManagement;

public class SROptions
{
    #region Constructor

    /// <summary>
    /// Built once when the type loads and handed out by Current, so all option state lives on this
    /// one instance.
    /// </summary>
    private static readonly SROptions _current = new SROptions();
    #endregion

    #region Custom Attributes

    /// <summary>
    /// Holds the allowed Min and Max, fixed by the constructor and readonly afterwards.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NumberRangeAttribute : Attribute
    {
        public readonly double Max;
        public readonly double Min;

        public NumberRangeAttribute(double min, double max)
        {
            Min = min;
            Max = max;
        }
    }

    /// <summary>
    /// Holds the step size for a numeric property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncrementAttribute : Attribute
    {
        public readonly double Increment;

        public IncrementAttribute(double increment)
        {
            Increment = increment;
        }
    }

    /// <summary>
    /// Holds an ordering priority for a property or method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class SortAttribute : Attribute
    {
        public readonly int SortPriority;

        public SortAttribute(int priority)
        {
            SortPriority = priority;
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class DisplayNameAttribute : Attribute
    {
        public readonly string Name;

        public DisplayNameAttribute(string name)
        {
            Name = name;
        }
    }

    #endregion

    #region Fields

    /// <summary>
    /// Starting values are not read from the managers, so they can differ from the game's state
    /// until a setter runs.
    /// </summary>
    private bool m_DisplayName;
    private int m_CameraIndex;
    private int m_PitchIndex = 1;
    private int m_NbPlayerA = 6;
    private int m_NbPlayerB = 6;
    private bool m_GoldenGoalActive = true;
    private float m_CharacterSize = 1;

    #endregion

    public static SROptions Current
    {
        get { return _current; }
    }

    /// <summary>
    /// AllyPass and ShockWave are auto properties; setting them only stores the value.
    /// </summary>
    [Category("Collision Options")]
    public bool AllyPass { get; set; }

    public bool ShockWave { get; set; }

    #region Properties

    [Category("Display Options")]
    public bool DisplayNames
    {
        get { return m_DisplayName; }
        set
        {
            m_DisplayName = value;
            // Set game behaviour here
            PlayerManager.Instance.DisplayNames(value);
        }
    }

    [Category("Display Options")]
    [NumberRange(0, 1)]
    public int Pitch
    {
        get { return m_PitchIndex; }
        set
        {
            m_PitchIndex = value;
            PitchManager.Instance.SwitchPitch(value);
        }
    }

    [Category("Display Options")]
    [NumberRange(0, 3)]
    public int Camera
    {
        get { return m_CameraIndex; }
        set
        {
            m_CameraIndex = value;
            MainCamera.Instance.CameraIndex = value;
        }
    }

    #endregion

    #region Game Options

    [Category("Game Options")]
    public bool GoaldenGoal
    {
        get { return m_GoldenGoalActive; }
        set
        {
            // Updates GameManager's OverTimeActive before storing the local flag.
            GameManager.Instance.OverTimeActive = value;
            m_GoldenGoalActive = value;
        }
    }

    [Category("Game Options")]
    public void Restart()
    {
        // Loads the scene at build index 1, not necessarily the scene currently open.
        SceneManager.LoadScene(1);
    }

    [Category("Game Options")]
    [NumberRange(1, 6)]
    public float CharacterSize
    {
        get { return m_CharacterSize; }
        set
        {
            m_CharacterSize = value;
            // Scale factor is 1 + value / 10, so the range 1 to 6 maps to 1.1 to 1.6; for example
            // 3 gives 1.3.
            PlayerManager.Instance.ScaleCharacters(1 + value / 10);
        }
    }

    #endregion

    #region Event

    public event SROptionsPropertyChanged PropertyChanged;

    /// <summary>
    /// Raises PropertyChanged only when there are subscribers; none of the setters here call it, so
    /// callers must.
    /// </summary>
    public void OnPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
        {
            PropertyChanged.Invoke(this, propertyName);
        }
    }

    #endregion

    #region Move Options

    /// <summary>
    /// Auto property; setting it only stores the value.
    /// </summary>
    [Category("Move Options")]
    public bool AutoRun { get; set; }

    #endregion
}
