/*
 * Demonstrates Timer uses, each started from a button. They are a three-step timer with logged
 * events, a delayed scale change, a camera shake, light sampling, and countdowns that invoke
 * methods by name. Update pulses the light, spins Target, and applies m_cameraAngle as the
 * camera's roll every frame. This lets the shake timers, which write that field by name, take
 * effect.
 */
using UnityEngine;

using jaldatec.system;
using jaldatec.events;

public class TimerExample01Controller : MonoBehaviour 
{
    public GUISkin EditorSkin;
    public Camera TargetCamera;
    public Light TargetLight;
    public GameObject Target;
    
    private float m_intensity;
    private float m_cameraAngle;
    
    // These properties are used by example for ShakeCamera.
    public float ShakeAmplitude;
    public float ShakeAmplitudeDamp;
    public float ShakeInterval;

    void Start ()
    {
        this.EditorSkin = Instantiate(this.EditorSkin) as GUISkin;
        this.EditorSkin.label.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
        this.EditorSkin.label.fontSize = 10;
        this.EditorSkin.button.fontSize = 10;

        m_intensity = 0;
        m_cameraAngle = 0;
    }
    
    private void RunSimpleTimer()
    {
        // One handler receives Start, Step and Complete, and switches on the event type.
        var timer = new Timer(1f, 3);
        timer.AddListener(TimerEvent.Type.Start, this.OnTimerEvent);
        timer.AddListener(TimerEvent.Type.Step, this.OnTimerEvent);
        timer.AddListener(TimerEvent.Type.Complete, this.OnTimerEvent);
        
        HKDebug.Log("Created Timer Id[" + timer.GetHashCode().ToString("x") + "]");
        
        timer.Start();
    }
    
    private void OnTimerEvent(TimerEvent p_event)
    {
        var id = p_event.target.GetHashCode().ToString("x");
        var t = p_event.target;
        switch (p_event.type)
        {
            case TimerEvent.Type.Start:
                HKDebug.Log("Timer[" + id + "] Started!");
            break;
            
            case TimerEvent.Type.Step:
                HKDebug.Log("Timer[" + id + "] Step " + t.Step + "/" + t.Count);
            break;
            
            case TimerEvent.Type.Complete:
                HKDebug.Log("Timer[" + id + "] Complete!");
                // On Complete the handler removes all listeners from the timer.
                p_event.target.ClearAllListeners();
            break;
        }
    }
    
    void Update()
    {
        // m_intensity advances 90 degrees per second, so the pulse cycle is 4 s. At 180 degrees,
        // cos is -1, t becomes 0 and the intensity is 0.2; at 0 degrees it is 0.9.
        var t = Mathf.Cos((m_intensity += 90f * Time.deltaTime) * Mathf.Deg2Rad);
        t = (t + 1f) * 0.5f;
        TargetLight.intensity = Mathf.Lerp(0.2f, 0.9f, t);

        Target.transform.localRotation *= Quaternion.AngleAxis(90f * Time.deltaTime, Vector3.up);

        // The roll is overwritten every frame, so whatever value a timer last wrote to
        // m_cameraAngle stays in effect.
        var angle = TargetCamera.transform.localEulerAngles;
        angle.z = m_cameraAngle;
        TargetCamera.transform.localEulerAngles = angle;
    }

    public void Log(string p_text)
    {
        HKDebug.Log(p_text);
    }
    
    void OnGUI()
    {
        var defaultGUISkin = GUI.skin;
        GUI.skin = this.EditorSkin;

        GUILayout.BeginVertical(GUILayout.Width(300));
        
        GUILayout.Label("Select Example:");
        if (GUILayout.Button("Create a simple Timer"))
        {
            this.RunSimpleTimer();
        }

        if (GUILayout.Button("Change Scale after 2s"))
        {
            // A random uniform scale between 0.5 and 2.
            var v = Vector3.Lerp(Vector3.one * 0.5f, Vector3.one * 2f, Random.value);
            Timer.Set(2f, Target.transform, "localScale", v);
        }

        if (GUILayout.Button("Camera Shake"))
        {
            var s = ShakeAmplitude;
            var i = 0f;
            // Schedules alternating, shrinking angles at even intervals. With amplitude 10, damp
            // 0.5 and interval 0.1, it writes 10 at 0 s, -5 at 0.1 s, 2.5 at 0.2 s, and so on
            // until the magnitude drops to 0.01 or below. The loop ends only if ShakeAmplitudeDamp
            // has magnitude below 1, and an amplitude of 0.01 or less schedules nothing.
            while (Mathf.Abs(s) > 0.01f)
            {
                Timer.Set(i, this, "m_cameraAngle", s);
                s = - s * this.ShakeAmplitudeDamp;
                i += this.ShakeInterval;
            }
        }
        
        if (GUILayout.Button("Sample Light intensity over 5 seconds"))
        {
            // Samples TargetLight.intensity through reflection and passes each reading to the
            // callback.
            Timer.Get(1f, 5, this.TargetLight, "intensity", (float v)=>
            { 
                HKDebug.Log("Light Intensity is now [" + v + "]");
            });
        }

        if (GUILayout.Button("3s Countdown"))
        {
            // "Log" is resolved by name at invoke time, so renaming the method breaks these calls.
            Timer.Invoke(0, this, "Log", "Counting 3");
            Timer.Invoke(1, this, "Log", "Counting 2");
            Timer.Invoke(2, this, "Log", "Counting 1");
            Timer.Invoke(3, this, "Log", "GO!");
        }

        if (GUILayout.Button("3s Countdown static version"))
        {
            // The static form calls Debug's own Log, LogWarning and LogError by name, with no
            // instance.
            Timer.Invoke<Debug>(0, "Log", "Counting 3");
            Timer.Invoke<Debug>(1, "Log", "Counting 2");
            Timer.Invoke<Debug>(2, "LogWarning", "Counting 1");
            Timer.Invoke<Debug>(3, "LogError", "GO!");
        }

        GUILayout.EndVertical();

        GUI.skin = defaultGUISkin;
    }
}
