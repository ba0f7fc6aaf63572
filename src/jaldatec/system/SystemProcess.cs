using System;
using System.Collections.Generic;
using System.Threading;

namespace jaldatec.system
{
    /// <summary>
    /// Runs the Update of the activities added to it. m_unity runs on Unity's main thread, driven
    /// each frame by ActivityController; forked activities go round-robin to one background
    /// process per core, each with its own thread.
    /// </summary>
    public class SystemProcess
    {
        internal static SystemProcess m_unity;

        private static SystemProcess[] m_threads;
        private static int m_threadIndex;

        private readonly List<Activity> m_list = new List<Activity>();
        private Thread m_thread;
        private volatile bool m_running;

        /// <summary>
        /// Number of background processes, one per core.
        /// </summary>
        public static int MaxThread
        {
            get { return Math.Max(1, Environment.ProcessorCount); }
        }

        /// <summary>
        /// The next background process in turn; its thread starts on first use.
        /// </summary>
        internal static SystemProcess m_nextProcess
        {
            get
            {
                Build();
                lock (m_threads)
                {
                    int index = m_threadIndex;
                    m_threadIndex = (index + 1) % m_threads.Length;
                    if (m_threads[index] == null)
                    {
                        m_threads[index] = new SystemProcess();
                        m_threads[index].StartThread();
                    }
                    return m_threads[index];
                }
            }
        }

        internal static void Build()
        {
            if (m_unity != null) return;
            m_unity = new SystemProcess();
            m_threads = new SystemProcess[MaxThread];
            m_threadIndex = 0;
        }

        /// <summary>
        /// Stops the background threads and drops every process.
        /// </summary>
        internal static void Destroy()
        {
            if (m_threads != null)
            {
                for (int i = 0; i < m_threads.Length; i++)
                {
                    if (m_threads[i] != null) m_threads[i].m_running = false;
                }
            }
            m_threads = null;
            m_unity = null;
        }

        /// <summary>
        /// Called by ActivityController.Update on the main thread.
        /// </summary>
        internal static void MonoUpdate()
        {
            if (m_unity != null) m_unity.Execute();
        }

        public void Add(Activity p_activity)
        {
            lock (m_list)
            {
                if (!m_list.Contains(p_activity)) m_list.Add(p_activity);
            }
        }

        public void Remove(Activity p_activity)
        {
            lock (m_list)
            {
                m_list.Remove(p_activity);
            }
        }

        /// <summary>
        /// Updates a copy of the list, since an activity removes itself when it completes.
        /// </summary>
        private void Execute()
        {
            Activity[] activities;
            lock (m_list)
            {
                activities = m_list.ToArray();
            }
            for (int i = 0; i < activities.Length; i++)
            {
                activities[i].Update();
            }
        }

        private void StartThread()
        {
            m_running = true;
            m_thread = new Thread(() =>
            {
                while (m_running)
                {
                    Execute();
                    Thread.Sleep(1);
                }
            });
            m_thread.IsBackground = true;
            m_thread.Name = "jaldatec.SystemProcess";
            m_thread.Start();
        }
    }
}
