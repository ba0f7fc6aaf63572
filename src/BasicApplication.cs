/*
 * Acts as the hub for the event demo and also exposes a small reflection test panel. In Awake it
 * registers OnEvent for all four EventType values. It then turns each EntityEvent received into a
 * History line and a log line. The toolbar picks one of four public fields by name. Get reads that
 * field through Reflection<object>, and Set writes a random value of the matching type. Entities
 * are added to the Entities list through Register.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;

using jaldatec.system;
using jaldatec.events;

public class BasicApplication : Entity
{
    /// <summary>
    /// BasicEntity dispatches these values as its event types.
    /// </summary>
    public enum EventType
    {
        Init,
        Click,
        Generic,
        Visibility
    }

    public GUISkin EditorSkin;
    
    public bool BoolValue;
    public int IntValue;
    public float FloatValue;
    public Vector3 Vector3Value;
    public int ReflectionToolbarSelection;

    public List<BasicEntity> Entities;
    public List<string> History;
    
    public void Register(BasicEntity p_entity)
    {
        this.Entities.Add(p_entity);
    }
    
    void Awake()
    {
        this.EditorSkin = Instantiate(this.EditorSkin) as GUISkin;
        this.EditorSkin.label.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
        this.EditorSkin.label.fontSize = 10;
        this.EditorSkin.button.fontSize = 10;

        // All four event types go to the same handler, which switches on the type.
        this.AddListener(BasicApplication.EventType.Init, this.OnEvent);
        this.AddListener(BasicApplication.EventType.Click, this.OnEvent);
        this.AddListener(BasicApplication.EventType.Generic, this.OnEvent);
        this.AddListener(BasicApplication.EventType.Visibility, this.OnEvent);
        
        this.ReflectionToolbarSelection = 0;
    }
    
    void OnEvent(EntityEvent p_event)
    {
        // The event's type is cast back to this enum, so only events created from these values
        // reach a known case.
        var type = (BasicApplication.EventType)p_event.type;
        switch(type)
        {
        case BasicApplication.EventType.Init:
            this.History.Add("Entity Initialized: " + p_event.target);
            HKDebug.Log("Entity[" + p_event.target.name + "] Initialized");
            break;
            
        case BasicApplication.EventType.Click:
            this.History.Add("Entity Clicked: " + p_event.target);
            HKDebug.Log("Entity[" + p_event.target.name + "] Clicked");
            break;
            
        case BasicApplication.EventType.Generic:
            this.History.Add("Entity Sent Generic Event: " + p_event.target);
            HKDebug.Log("Entity[" + p_event.target.name + "] GENERIC");
            break;
            
        case BasicApplication.EventType.Visibility:
            // For Visibility, args[0] is printed as the visibility state.
            this.History.Add("Entity [" + p_event.target + "] Visibility is " + p_event.args[0]);
            HKDebug.Log("Entity[" + p_event.target.name + "] Visibility is [" + p_event.args[0] + "]");
            break;
        }
    }

    void OnGUI()
    {
        var defaultGUISkin = GUI.skin;
        GUI.skin = this.EditorSkin;

        GUILayout.Label("Click in the 'red', 'green' and 'blue' entities to check to MethodInvoker component.");
        GUILayout.Space(5f);
        GUILayout.Label("Test Reflection Features. Look the 'application' Inspector Tab.");

        GUILayout.BeginHorizontal(GUILayout.Width(300f));
        GUILayout.Label("Select Attribute", GUILayout.Width(100f));

        // These strings are used as field names by the reflection calls, so they must match the
        // public fields exactly.
        string[] list = new string[] { "BoolValue", "IntValue", "FloatValue", "Vector3Value" };
        this.ReflectionToolbarSelection = GUILayout.Toolbar(this.ReflectionToolbarSelection, list);
        
        if (GUILayout.Button("Get", GUILayout.Width(50f)))
        {
            string key = list[this.ReflectionToolbarSelection];
            object value = Reflection<object>.Get(this, key);

            HKDebug.Log("Reflection Check> [" + key + "] " + value);
        }

        if (GUILayout.Button("Set", GUILayout.Width(50f)))
        {
            string key = list[this.ReflectionToolbarSelection];
            // Each case produces a value of the field's own type. For example, IntValue gets 10 or
            // -10 and Vector3Value gets Vector3.one or Vector3.zero.
            object value = null;
            switch (key)
            {
                case "BoolValue": value = UnityEngine.Random.value < 0.5f; break;
                case "IntValue": value = (UnityEngine.Random.value < 0.5f)? 10 : -10; break;
                case "FloatValue": value = (UnityEngine.Random.value); break;
                case "Vector3Value": value = (UnityEngine.Random.value < 0.5f)? Vector3.one : Vector3.zero; break;
            }
            Reflection<object>.Set(this, key, value);
        }
        
        GUILayout.EndHorizontal();

        for (int i = 0; i < this.History.Count; i++)
        {
            GUILayout.Label(this.History[i]);
        }

        GUI.skin = defaultGUISkin;
    }
}
