/*
 * Runs reflection calls once in Start. It reads transforms by member name, reads a static Time
 * property, sets the Target's localScale to NextScale, and invokes GetComponent and Debug.Log by
 * method name.
 */
using UnityEngine;
using jaldatec.system;

public class SystemExample02Controller : MonoBehaviour
{
    public GUISkin EditorSkin;
    public Transform Target;
    public Vector3 NextScale;

    void Start ()
    {
        this.EditorSkin = Instantiate(this.EditorSkin) as GUISkin;
        this.EditorSkin.label.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
        this.EditorSkin.label.fontSize = 20;
        this.EditorSkin.button.fontSize = 10;

        // Three lookups of "transform", on the component, the GameObject and Target; only the last
        // result is kept.
        var t = Reflection<object>.Get<Transform>(this, "transform");
        t = Reflection<object>.Get<Transform>(this.gameObject, "transform");
        t = Reflection<object>.Get<Transform>(this.Target, "transform");

        // Reflection<Time> reaches a static member, so no instance is passed.
        float a = Reflection<Time>.Get<float>("realtimeSinceStartup");
        HKDebug.Log("RealTime = " + a);

        Reflection<object>.Set(t, "localScale", NextScale);

        var r = Reflection<object>.Invoke(this.Target, "GetComponent", typeof(Renderer)) as Renderer;

        Reflection<Debug>.Invoke("Log", "Renderer ["+r+"] get by name.");
    }
    
    void OnGUI()
    {
        var defaultGUISkin = GUI.skin;
        GUI.skin = this.EditorSkin;

        GUILayout.Label("This example is Code-Only!");

        GUI.skin = defaultGUISkin;
    }
}
