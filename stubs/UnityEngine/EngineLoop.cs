// Stand-in for Unity's player loop (not a Unity type): runs frames of 1/60 s (Start, physics, Update, Invoke, coroutines,
// LateUpdate, end of frame, destroys, scene load) and sends the messages (Awake, OnEnable, ...) found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>The real time of one frame.</summary>
        public const float FrameTime = 1f / 60f;

        internal sealed class PendingInvoke
        {
            internal readonly MonoBehaviour Owner;
            internal readonly string Method;
            internal double Due;
            internal readonly float Rate;
            internal bool Removed;

            internal PendingInvoke(MonoBehaviour _Owner, string _Method, double _Due, float _Rate)
            {
                Owner = _Owner;
                Method = _Method;
                Due = _Due;
                Rate = _Rate;
            }
        }

        #region State

        internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> s_Colliders = new List<Collider>();
        internal static readonly List<Rigidbody> s_Rigidbodies = new List<Rigidbody>();
        internal static readonly List<ScriptableObject> s_Assets = new List<ScriptableObject>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        private static readonly HashSet<Object> s_Destroying = new HashSet<Object>(ReferenceEqualityComparer.Instance);
        private static HashSet<(long, long)> s_Touching = new HashSet<(long, long)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Messages = new Dictionary<(Type, string, int), MethodInfo>();

        internal static bool s_InFrame;
        /// <summary>Above 0 while a scene is built or a clone made: Awake and OnEnable wait.</summary>
        internal static int s_AwakeHold;
        internal static int s_PendingScene = -1;
        private static bool s_InEndOfFrame;
        private static long s_Seq;
        private static double s_Time, s_UnscaledTime, s_AdvanceLeft;

        /// <summary>The scaled time (Time.time) at full precision.</summary>
        internal static double ScaledNow
        {
            get { return s_Time; }
        }

        #endregion

        #region Frames

        /// <summary>Runs frames until that much real time has passed (the remainder is kept for the next call).</summary>
        public static void Advance(float realSeconds)
        {
            s_AdvanceLeft += realSeconds;
            while (s_AdvanceLeft >= FrameTime - 1e-6)
            {
                s_AdvanceLeft -= FrameTime;
                Step();
            }
        }

        /// <summary>Runs one frame of FrameTime real seconds.</summary>
        public static void Step()
        {
            s_InFrame = true;
            try
            {
                Time.frameCount++;
                // Unity's deltaTime follows the measured length of each frame; here every frame
                // lasts exactly FrameTime, so with timeScale 0.5 delta is 1/120 s on every frame.
                float delta = FrameTime * Time.timeScale;
                s_Time += delta;
                s_UnscaledTime += FrameTime;
                Time.deltaTime = delta;
                Time.unscaledDeltaTime = FrameTime;
                Time.time = (float)s_Time;

                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (IsLive(mb) && !mb.e_Started)
                    {
                        mb.e_Started = true;
                        Send(mb, "Start");
                    }
                }
                // Unity runs physics in fixed steps of fixedDeltaTime, several or none per frame,
                // and sends FixedUpdate before each; here physics runs once per frame with the
                // scaled frame delta, and this loop sends no FixedUpdate.
                StepPhysics(delta);
                SendToStarted("Update");
                RunInvokes();
                RunCoroutines(false);
                SendToStarted("LateUpdate");
                RunCoroutines(true);
                // Objects queued in s_PendingDestroy are removed only here, after the end-of-frame
                // coroutines; Unity removes destroyed objects after the current Update loop and
                // before rendering, so ahead of WaitForEndOfFrame.
                for (int i = 0; i < s_PendingDestroy.Count; i++)
                    DestroyNow(s_PendingDestroy[i]);
                s_PendingDestroy.Clear();
            }
            finally
            {
                s_InFrame = false;
            }
            if (s_PendingScene >= 0)
            {
                int scene = s_PendingScene;
                s_PendingScene = -1;
                SceneManagement.SceneManager.LoadNow(scene);
            }
            Input.EndFrame();
        }

        /// <summary>Destroys every object (scene, DontDestroyOnLoad, assets) and clears time, input, caches and scenes.</summary>
        public static void Reset()
        {
            s_InFrame = false;
            s_AwakeHold = 0;
            s_PendingDestroy.Clear();
            foreach (GameObject go in s_GameObjects.ToArray())
            {
                if (ReferenceEquals(go.transform.parent, null))
                    DestroyNow(go);
            }
            foreach (ScriptableObject asset in s_Assets)
                asset.e_Destroyed = true;
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_Colliders.Clear();
            s_Rigidbodies.Clear();
            s_Assets.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingDestroy.Clear();
            s_Destroying.Clear();
            s_Touching.Clear();
            s_PendingScene = -1;
            s_Time = s_UnscaledTime = s_AdvanceLeft = 0.0;
            Time.EngineReset();
            Input.Reset();
            Resources.EngineClear();
            SceneManagement.SceneManager.EngineClear();
            PlayerPrefs.EngineForget();
        }

        private static bool IsLive(MonoBehaviour _Mb)
        {
            return !_Mb.e_Destroyed && _Mb.e_OnEnableCalled;
        }

        private static void SendToStarted(string _Message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (IsLive(mb) && mb.e_Started)
                    Send(mb, _Message);
            }
        }

        #endregion

        #region Objects and messages

        internal static Component NewComponent(Type _Type)
        {
            Component component = (Component)Activator.CreateInstance(_Type, true);
            // As Unity's serializer does, a new component's serialized fields of the game's [Serializable] classes are never null.
            for (Type t = _Type; t != null && t.Assembly == typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && f.FieldType.IsClass && !f.FieldType.IsAbstract
                        && f.FieldType.Assembly == typeof(Object).Assembly && f.FieldType.IsDefined(typeof(SerializableAttribute), false)
                        && !typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(component) == null && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(component, Activator.CreateInstance(f.FieldType));
            return component;
        }

        internal static void Register(Component _Component)
        {
            if (_Component is MonoBehaviour)
            {
                var mb = (MonoBehaviour)_Component;
                mb.e_Seq = ++s_Seq;
                var order = (DefaultExecutionOrder)Attribute.GetCustomAttribute(mb.GetType(), typeof(DefaultExecutionOrder), true);
                mb.e_Order = order == null ? 0 : order.order;
                int i = s_Behaviours.Count;
                while (i > 0 && s_Behaviours[i - 1].e_Order > mb.e_Order)
                    i--;
                s_Behaviours.Insert(i, mb);
            }
            else if (_Component is Collider)
            {
                ((Collider)_Component).e_Id = ++s_Seq;
                s_Colliders.Add((Collider)_Component);
            }
            else if (_Component is Rigidbody)
            {
                s_Rigidbodies.Add((Rigidbody)_Component);
            }
        }

        /// <summary>Brings the behaviours of this object and its children in line with their state: Awake once when first
        /// active in the scene, then OnEnable/OnDisable.</summary>
        internal static void Refresh(GameObject _Root)
        {
            if (s_AwakeHold > 0 || _Root.e_Destroyed)
                return;
            foreach (Component c in _Root.e_Components.ToArray())
            {
                if (c is MonoBehaviour)
                    RefreshBehaviour((MonoBehaviour)c);
            }
            foreach (Transform child in _Root.transform.EngineChildren.ToArray())
                Refresh(child.gameObject);
        }

        internal static void RefreshAll()
        {
            foreach (GameObject go in s_GameObjects.ToArray())
            {
                if (!go.e_IsAsset && ReferenceEquals(go.transform.parent, null))
                    Refresh(go);
            }
        }

        internal static void RefreshBehaviour(MonoBehaviour _Mb)
        {
            if (s_AwakeHold > 0 || _Mb.e_Destroyed)
                return;
            GameObject go = _Mb.gameObject;
            bool active = !go.e_IsAsset && go.activeInHierarchy;
            if (active && !_Mb.e_Awoken)
            {
                _Mb.e_Awoken = true;
                Send(_Mb, "Awake");
                active = !_Mb.e_Destroyed && !go.e_IsAsset && go.activeInHierarchy;
            }
            bool on = active && _Mb.e_Enabled;
            if (on && !_Mb.e_OnEnableCalled)
            {
                _Mb.e_OnEnableCalled = true;
                Send(_Mb, "OnEnable");
            }
            else if (!on && _Mb.e_OnEnableCalled)
            {
                _Mb.e_OnEnableCalled = false;
                Send(_Mb, "OnDisable");
            }
            if (!active)
                StopCoroutines(_Mb);
        }

        /// <summary>Sends a message: the most derived method of that name (any access) taking the arguments given.</summary>
        internal static void Send(MonoBehaviour _Mb, string _Message, object _Arg = null)
        {
            int count = _Arg == null ? 0 : 1;
            MethodInfo method = FindMethod(_Mb.GetType(), _Message, count);
            if (method == null)
                return;
            Call(_Mb, method, count == 0 ? null : new[] { _Arg });
        }

        private static MethodInfo FindMethod(Type _Type, string _Name, int _ParamCount)
        {
            MethodInfo found;
            if (s_Messages.TryGetValue((_Type, _Name, _ParamCount), out found))
                return found;
            for (Type t = _Type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == _Name && m.GetParameters().Length == _ParamCount && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_Messages[(_Type, _Name, _ParamCount)] = found;
            return found;
        }

        private static void Call(MonoBehaviour _Mb, MethodInfo _Method, object[] _Args)
        {
            try
            {
                // Unity runs a Start that returns IEnumerator as a coroutine; here the method is
                // only invoked and the returned enumerator is dropped, so such a routine's body
                // never runs.
                _Method.Invoke(_Mb, BindingFlags.DoNotWrapExceptions, null, _Args, null);
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        /// <summary>As Unity does for an exception in a message or coroutine: logged, and the loop goes on.</summary>
        internal static void LogException(Exception _Exception)
        {
            // Unity reports an uncaught exception with LogType.Exception; here it goes through
            // Debug.LogError, so logMessageReceived listeners see LogType.Error and an empty
            // stack-trace argument, with the trace folded into the message text.
            Debug.LogError(_Exception.GetType().Name + ": " + _Exception.Message + "\n" + _Exception.StackTrace);
        }

        internal static List<Object> FindSceneObjects(Type _Type, bool _IncludeInactive, bool _FirstOnly)
        {
            var found = new List<Object>();
            foreach (GameObject go in s_GameObjects)
            {
                if (go.e_IsAsset || go.e_Destroyed || (!_IncludeInactive && !go.activeInHierarchy))
                    continue;
                if (_Type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (Component c in go.e_Components)
                {
                    if (_Type.IsInstanceOfType(c))
                        found.Add(c);
                }
                if (_FirstOnly && found.Count > 0)
                    break;
            }
            return found;
        }

        #endregion

        #region Destroy

        internal static void DestroyNow(Object _Obj)
        {
            if (_Obj.e_Destroyed || !s_Destroying.Add(_Obj))
                return;
            try
            {
                if (_Obj is GameObject)
                    DestroyGameObject((GameObject)_Obj);
                else if (_Obj is Component)
                {
                    // Unity refuses to destroy a Transform and logs an error telling the caller to
                    // destroy the GameObject instead; here the request is silently ignored.
                    if (!(_Obj is Transform))
                        DestroyComponent((Component)_Obj);
                }
                else
                {
                    _Obj.e_Destroyed = true;
                    if (_Obj is ScriptableObject)
                        s_Assets.Remove((ScriptableObject)_Obj);
                }
            }
            finally
            {
                s_Destroying.Remove(_Obj);
            }
        }

        private static void DestroyGameObject(GameObject _Go)
        {
            foreach (Component c in _Go.e_Components.ToArray())
            {
                if (!(c is Transform) && !c.e_Destroyed)
                    DestroyComponent(c);
            }
            foreach (Transform child in _Go.transform.EngineChildren.ToArray())
            {
                if (!child.gameObject.e_Destroyed)
                    DestroyGameObject(child.gameObject);
            }
            _Go.transform.EngineDetach();
            _Go.transform.e_Destroyed = true;
            _Go.e_Destroyed = true;
            s_GameObjects.Remove(_Go);
        }

        private static void DestroyComponent(Component _Component)
        {
            if (_Component is MonoBehaviour)
            {
                var mb = (MonoBehaviour)_Component;
                if (mb.e_OnEnableCalled)
                {
                    mb.e_OnEnableCalled = false;
                    Send(mb, "OnDisable");
                }
                if (mb.e_Awoken)
                    Send(mb, "OnDestroy");
                s_Behaviours.Remove(mb);
                StopCoroutines(mb);
                CancelInvokes(mb, null);
            }
            else if (_Component is Collider)
                s_Colliders.Remove((Collider)_Component);
            else if (_Component is Rigidbody)
                s_Rigidbodies.Remove((Rigidbody)_Component);
            _Component.e_Destroyed = true;
            _Component.gameObject.e_Components.Remove(_Component);
        }

        #endregion

        #region Invoke and coroutines

        internal static void CancelInvokes(MonoBehaviour _Owner, string _Method)
        {
            foreach (PendingInvoke invoke in s_Invokes)
            {
                if (ReferenceEquals(invoke.Owner, _Owner) && (_Method == null || invoke.Method == _Method))
                    invoke.Removed = true;
            }
            s_Invokes.RemoveAll(i => i.Removed);
        }

        private static void RunInvokes()
        {
            PendingInvoke[] invokes = s_Invokes.ToArray();
            Array.Sort(invokes, (a, b) => a.Due.CompareTo(b.Due));
            foreach (PendingInvoke invoke in invokes)
            {
                if (invoke.Removed || invoke.Due > s_Time + 1e-6)
                    continue;
                if (invoke.Rate >= 0f)
                    invoke.Due += invoke.Rate;
                else
                {
                    invoke.Removed = true;
                    s_Invokes.Remove(invoke);
                }
                MethodInfo method = FindMethod(invoke.Owner.GetType(), invoke.Method, 0);
                if (method == null)
                    Debug.LogError("Trying to Invoke method: " + invoke.Owner.GetType().Name + "." + invoke.Method + " couldn't be called.");
                else
                    Call(invoke.Owner, method, null);
            }
        }

        internal static void StopCoroutines(MonoBehaviour _Owner)
        {
            foreach (Coroutine c in s_Coroutines)
            {
                if (ReferenceEquals(c.e_Owner, _Owner))
                    c.e_Done = true;
            }
        }

        private static void RunCoroutines(bool _EndOfFrame)
        {
            s_InEndOfFrame = _EndOfFrame;
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (!c.e_Done && c.e_EndOfFrame == _EndOfFrame && IsReady(c))
                    Resume(c);
            }
            s_Coroutines.RemoveAll(c => c.e_Done);
            s_InEndOfFrame = false;
        }

        private static bool IsReady(Coroutine _Coroutine)
        {
            if (_Coroutine.e_WaitFor != null)
                return _Coroutine.e_WaitFor.e_Done;
            if (_Coroutine.e_ResumeTime >= 0.0)
                return (_Coroutine.e_Realtime ? s_UnscaledTime : s_Time) >= _Coroutine.e_ResumeTime - 1e-6;
            return Time.frameCount >= _Coroutine.e_ResumeFrame;
        }

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        internal static void Resume(Coroutine _Coroutine)
        {
            _Coroutine.e_WaitFor = null;
            _Coroutine.e_ResumeTime = -1.0;
            _Coroutine.e_Realtime = false;
            _Coroutine.e_EndOfFrame = false;
            bool more;
            try
            {
                more = _Coroutine.e_Routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more || _Coroutine.e_Done)
            {
                _Coroutine.e_Done = true;
                // A routine waiting for this one goes on at once, as in Unity.
                foreach (Coroutine waiting in s_Coroutines.ToArray())
                {
                    if (waiting.e_WaitFor == _Coroutine && !waiting.e_Done)
                        Resume(waiting);
                }
                return;
            }
            object current = _Coroutine.e_Routine.Current;
            _Coroutine.e_ResumeFrame = Time.frameCount + 1;
            if (current is WaitForSeconds)
                _Coroutine.e_ResumeTime = s_Time + ((WaitForSeconds)current).e_Seconds;
            else if (current is WaitForSecondsRealtime)
            {
                _Coroutine.e_ResumeTime = s_UnscaledTime + ((WaitForSecondsRealtime)current).waitTime;
                _Coroutine.e_Realtime = true;
            }
            else if (current is WaitForEndOfFrame)
            {
                _Coroutine.e_EndOfFrame = true;
                _Coroutine.e_ResumeFrame = s_InEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
            }
            else if (current is Coroutine)
                _Coroutine.e_WaitFor = (Coroutine)current;
            else if (current is IEnumerator)
                _Coroutine.e_WaitFor = _Coroutine.e_Owner.StartCoroutine((IEnumerator)current);
        }

        #endregion

        #region Physics

        private const float c_Gravity = -9.81f;

        private static void StepPhysics(float _Delta)
        {
            foreach (Rigidbody body in s_Rigidbodies.ToArray())
            {
                GameObject go = body.gameObject;
                if (body.e_Destroyed || !body.e_Moving || body.isKinematic || go.e_IsAsset || !go.activeInHierarchy)
                    continue;
                Vector3 velocity = body.e_Velocity;
                if (body.useGravity)
                    velocity.y += c_Gravity * _Delta;
                body.e_Velocity = velocity;
                // Bodies move by velocity alone and pass through every collider; Unity's physics
                // would stop them at non-trigger colliders.
                body.transform.position += velocity * _Delta;
            }

            var live = new List<Collider>();
            foreach (Collider c in s_Colliders)
            {
                GameObject go = c.gameObject;
                if (!c.e_Destroyed && c.enabled && !go.e_IsAsset && go.activeInHierarchy)
                    live.Add(c);
            }
            var touching = new HashSet<(long, long)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Unity raises trigger messages only when at least one of the two colliders
                    // has a Rigidbody; this check has no such condition, so two static colliders,
                    // one a trigger, raise OnTriggerEnter here. Only entry is reported, never
                    // OnTriggerStay or OnTriggerExit.
                    if ((!a.isTrigger && !b.isTrigger) || ReferenceEquals(a.gameObject, b.gameObject))
                        continue;
                    Rigidbody bodyA = a.attachedRigidbody;
                    if (!ReferenceEquals(bodyA, null) && ReferenceEquals(bodyA, b.attachedRigidbody))
                        continue;
                    if (!Collider.Overlap(a, b))
                        continue;
                    var key = (a.e_Id, b.e_Id);
                    touching.Add(key);
                    if (!s_Touching.Contains(key))
                        entered.Add((a, b));
                }
            }
            s_Touching = touching;
            foreach ((Collider a, Collider b) in entered)
            {
                SendTrigger(a, b);
                SendTrigger(b, a);
            }
        }

        /// <summary>OnTriggerEnter goes to the collider's object, or to its rigidbody's object (compound collider).</summary>
        private static void SendTrigger(Collider _Self, Collider _Other)
        {
            Rigidbody body = _Self.attachedRigidbody;
            GameObject target = ReferenceEquals(body, null) ? _Self.gameObject : body.gameObject;
            foreach (Component c in target.e_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb != null && !mb.e_Destroyed && mb.e_Awoken)
                    Send(mb, "OnTriggerEnter", _Other);
            }
        }

        #endregion
    }
}
