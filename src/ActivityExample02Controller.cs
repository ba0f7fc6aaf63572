/*
 * Builds one of five kinds of test node, picked from an on-screen menu, and reports how many exist
 * alongside a once-per-second frame-rate reading. Each button sets m_hasStart and hands
 * Activity.Run a lambda that calls Create<T> (a new child GameObject per node) or CreateClass<T>
 * (a plain object). The lambda returns their boolean result. m_createdNodes is shared by both
 * builders and the label, and it caps creation at MaxNodes. After the first click, the menu is
 * replaced by the stats label.
 */
using UnityEngine;

using jaldatec.system;

public class ActivityExample02Controller : MonoBehaviour
{
    public GUISkin EditorSkin;
    public Transform Target;
    public int MaxNodes;
    private int   m_createdNodes;
    private bool m_hasStart;
    private float m_elapsed;
    private float m_fps;
    
    void Start ()
    {
        Application.targetFrameRate = 60;
        
        // Instantiate copies the GUISkin asset so the font and colour changes below affect only
        // this copy.
        this.EditorSkin = Instantiate(this.EditorSkin) as GUISkin;
        this.EditorSkin.label.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
        this.EditorSkin.label.fontSize = 10;
        this.EditorSkin.button.fontSize = 10;

        m_hasStart = false;
        m_elapsed = 0;
        m_createdNodes = 0;  
    }
    

    /// <summary>
    /// Adds up to p_steps nodes per call and returns false once MaxNodes is reached, otherwise
    /// true. For example, with MaxNodes 50 and steps of 20, successive calls create 20, 20 and then
    /// 10 nodes, and the third call returns false.
    /// </summary>
    private bool Create<T>(int p_steps) where T:Component
    {
        if (this.m_createdNodes >= this.MaxNodes)
        {
            return false;
        }

        for (int i = 0; i < p_steps; i++)
        {
            var gameObject = new GameObject("node" + this.m_createdNodes);
            var activity = gameObject.AddComponent<T>();
            // Assigns this controller's Target to each node's member named "Target", looked up by
            // name, so every node type used here needs that member.
            Reflection<object>.Set(activity, "Target", this.Target);
            gameObject.transform.parent = transform;
            ++this.m_createdNodes;

            if (this.m_createdNodes >= this.MaxNodes)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Same counting rules as Create&lt;T&gt;, but each node is a plain object built by
    /// Reflection&lt;T&gt;.New and is not attached to any GameObject.
    /// </summary>
    private bool CreateClass<T>(int p_steps)
    {
        if (this.m_createdNodes >= this.MaxNodes)
        {
            return false;
        }

        for (int i = 0; i < p_steps; i++)
        {
            var activity = Reflection<T>.New();
            Reflection<object>.Set(activity, "Target", this.Target);
            ++this.m_createdNodes;

            if (this.m_createdNodes >= this.MaxNodes)
            {
                return false;
            }
        }
        return true;
    }

    void Update()
    {
        this.m_elapsed += Time.deltaTime;
        if (this.m_elapsed > 1f)
        {
            m_elapsed -= 1f;
            // This is the rate of the last frame only, not an average over the second; a 0.02 s
            // frame shows as 50 fps.
            m_fps = 1f / Time.deltaTime;
        }
    }
    
    void OnGUI()
    {
        if (m_hasStart)
        {
            GUILayout.Label("Total Nodes: " + m_createdNodes + " - " +  Mathf.Floor(m_fps) + " fps");
        }
        else
        {
            // The default skin is saved and restored so this skin styles only the menu.
            var defaultGUISkin = GUI.skin;
            GUI.skin = this.EditorSkin;
            GUILayout.BeginVertical(GUILayout.Width(300));

            GUILayout.Label("Select Method:");
            if (GUILayout.Button("IUpdateable interface"))
            {
                this.m_hasStart = true;
                Activity.Run(a => Create<Example02ActivityNode>(20));
            }
            if (GUILayout.Button("IUpdateable interface without GameObject"))
            {
                this.m_hasStart = true;
                Activity.Run(a => CreateClass<Example02ActivityNodeClass >(50));
            }
            if (GUILayout.Button("IFrameUpdateable interface without GameObject"))
            {
                this.m_hasStart = true;
                Activity.Run(a => CreateClass<Example02SafeActivityNodeClass >(50));
            }
            if (GUILayout.Button("IFrameUpdateable interface"))
            {
                this.m_hasStart = true;
                Activity.Run(a => Create<Example02SafeActivityNode>(20));
            }
            if (GUILayout.Button("Unity MonoBehaviour Update"))
            {
                this.m_hasStart = true;
                Activity.Run(a => Create<Example02UnityNode>(20));
            }

            GUILayout.EndVertical();                    
            GUI.skin = defaultGUISkin;
        }
    }
}
