/*
 * Fills a float array of MaxCount random numbers, either in one loop on the main thread or split
 * across MaxThread forks, and logs how long each approach took. A cube keeps rotating in Update,
 * so any frame stalls during a batch are visible. The threaded run resets m_processed, starts the
 * stopwatch and forks the workers. OnGUI then polls on later frames until every fork has
 * incremented m_processed. m_hasFinished blocks a second threaded run until that check passes.
 */
using UnityEngine;
using System.Diagnostics;
using System.Collections.Generic;

using jaldatec.system;
using Activity = jaldatec.system.Activity;

public class ActivityExample03Controller : MonoBehaviour
{
    public GUISkin EditorSkin;
    public Transform Target;
    public int MaxCount;
    public int MaxThread;
    private float[] m_list;
    private bool m_hasFinished;
    [SerializeField]private int   m_processed;
    private Stopwatch m_watch;
    private List<string> History;
    
    void Start ()
    {
        this.History = new List<string>();

        this.EditorSkin = Instantiate(this.EditorSkin) as GUISkin;
        this.EditorSkin.label.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
        this.EditorSkin.label.fontSize = 10;
        this.EditorSkin.button.fontSize = 10;

        m_hasFinished = true;
        // MaxCount is read once here, so the array size is fixed after Start.
        m_list = new float[MaxCount];
        m_watch = new System.Diagnostics.Stopwatch();

        m_processed = 0;
    }

    void Update()
    {
        this.Target.transform.localRotation *= Quaternion.AngleAxis(90f * Time.deltaTime, Vector3.up);
    }

    /// <summary>
    /// Fork number p_offset writes every m_count-th index starting at p_offset, so forks never
    /// touch the same element. With MaxThread 4 and MaxCount 10, fork 1 writes indices 1, 5 and 9.
    /// Each call makes its own System.Random, so no Random instance is shared between forks.
    /// </summary>
    void StartThread(int p_offset, int m_count)
    {
        System.Random r = new System.Random();

        Activity.Fork(a => 
        {
            int i = 0;
            for (i = p_offset; i < this.m_list.Length; i += m_count)
            {
                this.m_list[i] = (float)r.NextDouble();
            }

            // m_processed is incremented atomically from several forks at once, and OnGUI
            // compares its count with MaxThread.
            System.Threading.Interlocked.Increment(ref m_processed);

            return false;
        });
    }
    
    void OnGUI()
    {
        var defaultGUISkin = GUI.skin;
        GUI.skin = this.EditorSkin;

        GUILayout.Label("Run the batches and watch the Cube animation.");
        GUILayout.Label("A 'batch' is a simple iteration in a float array setting it with random numbers.");
        GUILayout.Label("This system has [" + SystemProcess.MaxThread + "] Cores.");

        GUILayout.BeginVertical(GUILayout.Width(200));

        if (GUILayout.Button("Run Batch in a for-loop"))
        {
            this.m_hasFinished = false;

            
            this.m_processed = 0;
            this.m_watch.Reset();
            this.m_watch.Start();

            // Runs synchronously inside OnGUI, so the frame stalls until the loop ends.
            for (int i = 0; i < this.MaxCount; i++)
            {
                this.m_list[i] = Random.value;
            }

            // The elapsed time is read before the stopwatch is stopped. Stopping only halts it
            // until the next Reset.
            var message = "ForLoop> Batch of [" + MaxCount + "] elements executed in: " + this.m_watch.ElapsedMilliseconds + " ms";
            HKDebug.Log(message);
            History.Add(message);
            
            this.m_watch.Stop();

            this.m_hasFinished = true;
        }

        // The button is evaluated first, so a click while a threaded batch is still running is
        // ignored.
        if (GUILayout.Button("Run Batch in threads") && m_hasFinished)
        {
            this.m_watch.Reset();
            this.m_watch.Start();
            
            this.m_hasFinished = false;
            var offsets = this.MaxThread;
            
            this.m_processed = 0;
            
            var message = "Starting [" + offsets + "] Threads to execute batch";
            HKDebug.Log(message);
            History.Add(message);
            
            for (int i = 0; i < offsets; i++)
            {
                StartThread(i, offsets);
            }
        }

        // Completion is found by polling on each GUI pass. The logged time therefore includes the
        // wait until the first pass after the last fork finished.
        if (this.m_hasFinished == false && m_processed >= this.MaxThread)
        {
            var message = "Thread> Batch of [" + MaxCount + "] elements Executed in: " + this.m_watch.ElapsedMilliseconds + " ms in [" + this.MaxThread + "] Threads";
            HKDebug.Log(message);
            History.Add(message);

            this.m_watch.Stop();
            this.m_hasFinished = true;
        }

        GUILayout.Space(10);
        // History only grows, so the label list lengthens with every run.
        for (int i = 0; i < this.History.Count; i++)
        {
            GUILayout.Label(this.History[i]);
        }

        GUILayout.EndVertical();                    
        GUI.skin = defaultGUISkin;
    }
}
