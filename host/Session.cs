// The start's user: turns one line of input into what a person does on the device (a button press, typing, a finger on
// the screen, a key, waiting) and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Dalmevan.LevelViews;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    public static class Session
    {
        /// <summary>
        /// Starts the game as the device would: the first scene's kept objects, then the game scene.
        /// </summary>
        public static void Start()
        {
            SceneManager.RegisterScene(1, SceneBuilder.BuildGame);
            SceneBuilder.BuildPersistent();
            SceneManager.LoadScene(1);
            EngineLoop.Step();
        }

        /// <summary>
        /// Runs one action; returns what it prints (the screen), or null for quit.
        /// </summary>
        public static string Run(string _Line)
        {
            string[] words = _Line.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return "";
            string arg = words.Length > 1 ? words[1] : null;
            string rest = words.Length > 2 ? words[2] : null;
            switch (words[0])
            {
                case "quit":
                    return null;
                case "wait":
                    EngineLoop.Advance(Number(arg));
                    return "";
                case "screen":
                    return Screen();
                case "tap":
                    return Tap(arg, rest);
                case "type":
                    Component field = Find(arg);
                    field.GetComponent<InputField>().text = rest ?? "";
                    Call(field, "OnValueChanged", rest ?? "");
                    EngineLoop.Step();
                    return "";
                case "down":
                case "move":
                case "up":
                    string[] xy = (arg + " " + rest).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    Vector3 point = new Vector3(Number(xy[0]), Number(xy[1]), 0);
                    if (words[0] == "down") Input.SimulateMouseDown(point);
                    else if (words[0] == "move") Input.SimulateMouseMove(point);
                    else Input.SimulateMouseUp(point);
                    EngineLoop.Step();
                    return "";
                case "close" when arg == "video":
                    // The user closes the next rewarded video before its end.
                    DalmevanSauce.RewardedVideoWatched = false;
                    return "";
                case "key":
                    Input.SimulateKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                    EngineLoop.Step();
                    return "";
                default:
                    return "unknown action: " + _Line + "\n";
            }
        }

        /// <summary>
        /// "Type.Method [argument]" presses a screen's button where it shows (SROptions for the debug panel, always open);
        /// "Type value" presses the shown button of that type whose id or category is value. As on the device, the
        /// finger is pressed and lifted where the pointer is.
        /// </summary>
        static string Tap(string _Target, string _Argument)
        {
            int dot = _Target.IndexOf('.');
            bool debug = _Target.StartsWith("SROptions.");
            Component button = null;
            if (dot < 0)
                button = All(_Target).FirstOrDefault(b => Shown(b.gameObject)
                    && (b.GetType().GetField("m_ID") ?? b.GetType().GetField("m_Category")).GetValue(b).ToString() == _Argument)
                    ?? throw new MissingMemberException("no " + _Target + " " + _Argument + " on screen");
            else if (!debug && (!SceneBuilder.s_Buttons.TryGetValue(_Target, out GameObject shown) || !Shown(shown)))
                throw new MissingMemberException("no " + _Target + " button on screen");

            Input.SimulateMouseDown(Input.mousePosition);
            Input.SimulateMouseUp(Input.mousePosition);
            if (dot < 0)
                Call(button, "Click");
            else if (debug)
            {
                PropertyInfo option = typeof(SROptions).GetProperty(_Target.Substring(dot + 1));
                SROptions.NumberRangeAttribute range = option?.GetCustomAttribute<SROptions.NumberRangeAttribute>();
                if (option == null)
                    Call(SROptions.Current, _Target.Substring(dot + 1));
                else
                    option.SetValue(SROptions.Current, Convert.ChangeType(range == null ? _Argument
                        : Math.Clamp(double.Parse(_Argument, CultureInfo.InvariantCulture), range.Min, range.Max), option.PropertyType, CultureInfo.InvariantCulture));
            }
            else
                Call(Find(_Target.Substring(0, dot)), _Target.Substring(dot + 1), _Argument);
            EngineLoop.Step();
            return "";
        }

        /// <summary>
        /// Whether the object is active and no screen it lies on is hidden.
        /// </summary>
        static bool Shown(GameObject _Object)
        {
            for (Transform t = _Object.transform; t != null; t = t.parent)
                if (t.GetComponent<CanvasGroup>() && t.GetComponent<CanvasGroup>().alpha <= 0f)
                    return false;
            return _Object.activeInHierarchy;
        }

        static void Call(object _Target, string _Method, params string[] _Arguments)
        {
            MethodInfo method = _Target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == _Method && m.GetParameters().Length == _Arguments.Count(a => a != null))
                ?? throw new MissingMethodException(_Target.GetType().Name, _Method);
            object[] values = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, _Arguments[i])
                : Convert.ChangeType(_Arguments[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            method.Invoke(_Target, values);
        }

        static IEnumerable<Component> All(string _Type)
        {
            Type type = typeof(GameModeView).Assembly.GetTypes().FirstOrDefault(t => t.Name == _Type) ?? throw new TypeLoadException("no " + _Type);
            return Object.FindObjectsOfType<Component>().Where(c => type.IsInstanceOfType(c));
        }

        static Component Find(string _Type)
        {
            return All(_Type).FirstOrDefault() ?? throw new MissingMemberException("no " + _Type + " on screen");
        }

        static float Number(string _Text)
        {
            return float.Parse(_Text, CultureInfo.InvariantCulture);
        }

        #region Screen
        /// <summary>
        /// The phase, score and clock, the pitch while a match runs, and each visible screen with its texts, images and
        /// sliders.
        /// </summary>
        static string Screen()
        {
            StringBuilder text = new StringBuilder();
            Managers.GameManager game = Managers.GameManager.Instance;
            int time = Math.Abs(game.TimeLeft);
            text.AppendLine($"phase {FSMManager.Instance.currentPhase} | score {game.ScoreTeamA}-{game.ScoreTeamB} | clock {time / 60}:{time % 60:00}");
            Ball ball = Ball.Instance;
            if (PlayerManager.Instance.GetPlayers().Any(p => p.gameObject.activeInHierarchy))
            {
                text.AppendLine($"ball at {Flat(ball.transform.position)}, held by {(ball.Holder ? ball.Holder.name : "nobody")}");
                foreach (Player player in PlayerManager.Instance.GetPlayers())
                {
                    // The shown skin and its team colour, while the player is on the pitch.
                    Renderer skin = player.SkinController.GetComponentInChildren<Renderer>();
                    text.AppendLine($"  {player.name} ({player.PlayerType}, {player.State}) at {Flat(player.transform.position)}"
                        + (skin ? $" in {skin.sharedMaterial.name} {skin.name}" : ""));
                }
            }
            foreach (CanvasGroup view in Object.FindObjectsOfType<CanvasGroup>())
            {
                if (view.alpha <= 0f || !view.gameObject.activeInHierarchy || view.transform.parent == null || view.transform.parent.parent != null)
                    continue;
                text.AppendLine("[" + view.name + "]");
                Describe(view.transform, "  ", text);
            }
            return text.ToString();
        }

        static void Describe(Transform _Transform, string _Indent, StringBuilder _Text)
        {
            for (int i = 0; i < _Transform.childCount; i++)
            {
                Transform child = _Transform.GetChild(i);
                if (!child.gameObject.activeSelf || (child.GetComponent<CanvasGroup>() && child.GetComponent<CanvasGroup>().alpha <= 0f))
                    continue;
                List<string> parts = new List<string>();
                if (child.GetComponent<Text>()) parts.Add("\"" + child.GetComponent<Text>().text + "\"");
                if (child.GetComponent<TMP_Text>()) parts.Add("\"" + child.GetComponent<TMP_Text>().text + "\"");
                if (child.GetComponent<Image>() && child.GetComponent<Image>().sprite) parts.Add("sprite " + child.GetComponent<Image>().sprite.name);
                if (child.GetComponent<InputField>()) parts.Add("input \"" + child.GetComponent<InputField>().text + "\"");
                Animator animator = child.GetComponent<Animator>();
                if (animator && (animator.CurrentState != null || animator.Triggers.Count > 0))
                    parts.Add("animation " + (animator.Triggers.Count > 0 ? animator.Triggers.Last() : animator.CurrentState));
                if (child.GetComponent<Slider>()) parts.Add("slider " + child.GetComponent<Slider>().value.ToString("0.00", CultureInfo.InvariantCulture));
                _Text.AppendLine(_Indent + child.name + (parts.Count > 0 ? ": " + string.Join(", ", parts) : ""));
                Describe(child, _Indent + "  ", _Text);
            }
        }

        static string Flat(Vector3 _Position)
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0}, {1:0})", _Position.x, _Position.z);
        }
        #endregion
    }
}
