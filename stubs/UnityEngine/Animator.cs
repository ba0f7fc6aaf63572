// Stand-in for Unity's engine: Animator (written from its callers in src/). There are no clips or state graph: it keeps the
// state last played, idle (the controllers' default state) before any (of its parameters only the run flag drives it, back
// to idle); a state's time advances with Time at speed, one second a loop, and a cross-fade hands over to its state once its
// duration has run. An attack, defense, hit, birth or turning (Trans) plays once, then idles.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private const float StateLength = 1f;
        private const string Idle = "STATE_IDLE.idle";
        private static readonly string[] s_once = { "STATE_ATTACK.", "STATE_DEFENSE.", "STATE_INJURED.", "STATE_BIRTH.", "STATE_OTHER.Trans" };
        private string _state = Idle, _next;
        private float _stateTime, _since, _speed = 1f, _fadeEnd, _nextSince;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public bool applyRootMotion { get; set; }

        public float speed
        {
            get { return _speed; }
            set { _stateTime = Elapsed(); _since = Time.time; _speed = value; }
        }

        // A stable hash of the name (FNV-1a), the same for every caller.
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name ?? "")
            {
                h = (h ^ c) * 16777619;
            }
            return (int)h;
        }

        private float Elapsed()
        {
            return _stateTime + (Time.time - _since) * _speed;
        }

        // Finishes a cross-fade whose time has come, and a played-once state at its end.
        private void Advance()
        {
            if (_next != null && Time.time >= _fadeEnd)
            {
                Enter(_next, NextElapsed());
            }
            if (_next == null && _state != null && Elapsed() >= StateLength
                && System.Array.Exists(s_once, g => _state.Replace("Base Layer.", "").StartsWith(g)))
            {
                Enter(Idle, 0f);
            }
        }

        private float NextElapsed()
        {
            return (Time.time - _nextSince) * _speed;
        }

        private void Enter(string state, float time)
        {
            _state = state;
            _next = null;
            _stateTime = time;
            _since = Time.time;
        }

        // Without a time, a state already playing goes on from where it is.
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Advance();
            if (float.IsNegativeInfinity(normalizedTime))
            {
                Enter(stateName, stateName == _state && _next == null ? Elapsed() : 0f);
                return;
            }
            Enter(stateName, normalizedTime * StateLength);
        }

        // Back to the default state (idle), as after its object is activated again.
        public void Rebind()
        {
            Enter(Idle, 0f);
        }

        public void CrossFade(string stateName, float transitionDuration, int layer = -1)
        {
            Advance();
            if (_state == null || transitionDuration <= 0f)
            {
                Enter(stateName, 0f);
                return;
            }
            _next = stateName;
            _nextSince = Time.time;
            _fadeEnd = Time.time + transitionDuration * StateLength;
        }

        public bool IsInTransition(int layerIndex)
        {
            Advance();
            return _next != null;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Advance();
            return new AnimatorStateInfo(_state, _state == null ? 0f : Elapsed() / StateLength);
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            Advance();
            return _next == null ? new AnimatorStateInfo(null, 0f) : new AnimatorStateInfo(_next, NextElapsed() / StateLength);
        }

        // The one transition the scripts rely on: a run state goes back to idle when the run flag falls.
        public void SetBool(string name, bool value)
        {
            if (name == "P_RUN_BOOL" && !value && _next == null && _state != null && _state.Replace("Base Layer.", "").StartsWith("STATE_RUN."))
            {
                Enter(Idle, 0f);
            }
        }

        public void SetInteger(string name, int value)
        {
        }

        public void SetTrigger(string name)
        {
        }
    }
}
