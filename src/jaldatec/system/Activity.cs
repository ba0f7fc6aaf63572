using System;
using jaldatec.events;
using UnityEngine;
namespace jaldatec.system {

    /// <summary>
    /// Per-frame task: Elapsed starts at minus the delay and counts up in seconds, and the task
    /// ends when OnExecute returns false or IsComplete is set.
    /// </summary>
    public class Activity:EventDispatcher {
        /// <summary>
        /// numero de identificação da activity
        /// </summary>
        public int Id;

        /// <summary>
        /// ordem entre as outras activities
        /// </summary>
        public int Offset;

        /// <summary>
        /// intervalo de tempo entre os ultimos frames
        /// </summary>
        public float DeltaTime;

        /// <summary>
        /// tempo decorrido desde o inicio da activity
        /// </summary>
        public float Elapsed;

        /// <summary>
        /// determina se uma activity esta ativa
        /// </summary>
        public bool IsActive;

        /// <summary>
        /// determina se esta completo
        /// </summary>
        public bool IsComplete;

        /// <summary>
        /// método de execução da activity
        /// </summary>
        public Predicate<Activity> OnExecute;

        internal bool m_initialized;
        internal float m_tick;

        private static int _id;
        private static int _offset;

        private SystemProcess m_process;
        private DateTime _activityStartTime;

        internal static SystemProcess m_globalProcess;

        public Activity (float p_delay) {

            if (Application.isPlaying) {
                // verifica se o controller já existe
                ActivityController.Build ();
            }
            Elapsed = -p_delay;
            m_initialized = false;
            IsActive = false;
            Id = _id++;
            Offset = _offset++;
            DeltaTime = 0;
            _activityStartTime = DateTime.UtcNow;
        }

        public Activity () : this (0) {

        }

        static Activity () {
            _id = 0;
            _offset = 0;
        }

        /// <summary>
        /// adiciona um objeto nativo ao controller de atividades
        /// o objeto que está querendo ser adicionado precisa ter uma função chamada UPDATE
        /// </summary>
        /// <param name="p_node">objeto que será adicionado</param>
        public static void Add (object p_node) {
            ActivityController.Add (p_node);
        }
        /// <summary>
        /// remove um objeto do controller de atividades
        /// </summary>
        /// <param name="p_node">objeto que será removido da atividade</param>
        public static void Remove (object p_node) {
            ActivityController.Remove (p_node);
        }

        /// <summary>
        /// adiciona um método a ser executado em frames e retira assim q for completo
        /// </summary>
        /// <param name="p_delay">tempo de espera antes do processamento iniciar</param>
        /// <param name="p_method">método que será processado</param>
        /// <returns>retorna uma activity</returns>
        public static Activity Run (float p_delay, Predicate<Activity> p_method) {
            var activity = new Activity (p_delay);
            activity.OnExecute = p_method;
            activity.Start ();
            return activity;
        }
        public static Activity Run (Predicate<Activity> p_method) {
            return Run (0, p_method);
        }

        public static Activity Fork (float p_delay, Predicate<Activity> p_method) {
            var activity = new Activity (p_delay);
            activity.OnExecute = p_method;
            activity.Start (true);
            return activity;
        }

        public static Activity Fork (Predicate<Activity> p_method) {
            return Fork (0, p_method);
        }

        private TimeSpan _activityTimeSpan {
            get {
                return DateTime.UtcNow - _activityStartTime;
            }
        }

        /// <summary>
        /// Iniciar a activity
        /// </summary>
        public virtual void Start () {
            Start (false);
        }
        public virtual void Start (bool p_threaded) { // default start
            IsActive = true;
            // Time is measured from the activity's own start with wall-clock UtcNow, not Unity's
            // time, so it keeps running while timeScale is 0.
            m_tick = (float) _activityTimeSpan.TotalMilliseconds;
            DeltaTime = 0;
            // process
            m_process = m_globalProcess == null ? p_threaded ? SystemProcess.m_nextProcess : SystemProcess.m_unity : m_globalProcess;
            m_process.Add (this);
        }

        /// <summary>
        /// Para a activity no momento em que o método é chamado
        /// </summary>
        public virtual void Stop () {
            m_process.Remove (this);
            IsActive = false;
        }

        public void Update () {
            var tick = (float) _activityTimeSpan.TotalMilliseconds;
            // Milliseconds are converted to seconds: a 16 ms gap gives a DeltaTime of 0.016.
            float delta = (tick - m_tick) * 0.001f;
            DeltaTime = delta;
            // The tick updates even while inactive, so resuming does not produce one large delta.
            m_tick = tick;
            if (!IsActive) {
                return;
            }
            if (Elapsed < 0) {
                OnDelay ();
            } else {
                // OnStart runs once, on the first update after the delay ends, never during the
                // delay.
                if (!m_initialized) {
                    m_initialized = true;
                    OnStart ();
                }
                OnUpdate ();
                var complete = IsComplete;
                // OnExecute is always called when set, and the activity completes if OnExecute
                // returns false or IsComplete is already true.
                if (OnExecute != null) complete = !OnExecute (this) || complete;
                if (complete) {
                    IsActive = false;
                    OnComplete ();
                    m_process.Remove (this);
                    OnRemove ();
                    return;
                }
            }
            // Elapsed advances only after the update, so the first update after a delay sees the
            // slightly negative-to-zero value.
            Elapsed += DeltaTime;
        }

        protected virtual void OnStart () { }
        protected virtual void OnDelay () { }
        protected virtual void OnUpdate () { }

        protected virtual void OnComplete () { }

        public virtual void OnRemove () { }
    }
}
