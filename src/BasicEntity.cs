/*
 * Acts as a clickable, spinning entity that reports its lifecycle to a BasicApplication through
 * Dispatch. It sends Init and registers itself on Start, Click on mouse release over it, and
 * Visibility when it enters or leaves view.
 */
using UnityEngine;

using jaldatec.system;
using jaldatec.events;

public class BasicEntity : Entity
{
    [SerializeField] private BasicApplication m_application;
    public BasicApplication application
    {
        get
        { 
            // The result of Assert is stored back into m_application, so later reads reuse it.
            return m_application = this.Assert(m_application, true);
        }
    }

    void Start()
    {
        // Init is dispatched before the entity registers itself.
        this.Dispatch(new EntityEvent(BasicApplication.EventType.Init));
        this.application.Register(this);
    }

    void OnMouseUpAsButton()
    {
        this.Dispatch(new EntityEvent(BasicApplication.EventType.Click));
    }

    void OnBecameVisible()
    {
        this.Dispatch(new EntityEvent(BasicApplication.EventType.Visibility, true, true));
    }

    void OnBecameInvisible()
    {
        this.Dispatch(new EntityEvent(BasicApplication.EventType.Visibility, true, false));
    }
    
    void Update()
    {
        this.transform.localRotation *= Quaternion.AngleAxis(45f * Time.deltaTime, Vector3.up);
    }

    public void Method0(string a)
    {
        HKDebug.Log("Method0> " + a);
    }
    public void Method1(int a, float b, bool c)
    {
        HKDebug.Log("Method1> " + a + " " + b + " " + c);
    }

    public void Send(BasicApplication.EventType p_event)
    {
        HKDebug.Log("Send> " + p_event);
        this.Dispatch(new EntityEvent(p_event));
    }
}
