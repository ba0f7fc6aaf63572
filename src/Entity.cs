/*
 * Adds hierarchical events and scene-graph helpers to Unity components. Listeners are stored per
 * enum type in an EventDispatcher that is created on first use. Dispatch runs local listeners
 * first, then hands the same event object to the Entity on the immediate transform parent, so
 * events bubble upward. Path and Search convert between a descendant transform and a dot-separated
 * path of child names. The Assert helpers locate a missing component reference by checking the
 * reference, then this object, then its children, and optionally the whole scene or a new template
 * instance.
 */
using UnityEngine;
using jaldatec.events;
using jaldatec.system;
using System;
using System.Collections.Generic;

public class Entity : MonoBehaviour
{
    #region HANDLER
    private EventDispatcher m_dispatcher;

    /// <summary>
    /// Returns the existing dispatcher or creates one, so listener calls made before Awake still
    /// have a table to use.
    /// </summary>
    protected EventDispatcher _dispatcher
    {
        get
        {
            return ( m_dispatcher == null ) ? m_dispatcher = new EventDispatcher() : m_dispatcher;
        }
    }

    public delegate void Listener( EntityEvent p_event );

    public void AddListener( Enum p_type, Listener p_listener )
    {
        _dispatcher.AddDelegate( p_type, p_listener );
    }

    /// <summary>
    /// The first Entity to dispatch becomes target and keeps that role while bubbling;
    /// currentTarget is rewritten at each level.
    /// </summary>
    public void Dispatch( EntityEvent p_event )
    {

        if ( p_event.target == null )
        {
            p_event.target = this;
        }

        p_event.currentTarget = this;

        _dispatcher.Dispatch( p_event );

        if ( p_event.stopPropagation )
        {
            return;
        }

        // Only the immediate transform parent is checked, so a parent without an Entity component
        // ends the bubbling even if a higher ancestor has one.
        Entity _parent = this.parent;

        if ( _parent == null )
        {
            return;
        }

        _parent.Dispatch( p_event );
    }

    public bool HasListener( Enum p_type )
    {
        return _dispatcher.HasListener( p_type );
    }

    public void RemoveAllListeners( Enum p_type )
    {
        _dispatcher.RemoveAllListeners( p_type );
    }

    public void RemoveListener( Enum p_type, Listener p_listener )
    {
        _dispatcher.RemoveDelegate( p_type, p_listener );
    }

    #endregion

    // ______________________________________________________________________ GET / SET

    public Entity parent
    {
        get
        {
            return ( this.transform.parent == null ) ? null : this.transform.parent.GetComponent< Entity >();
        }
    }

    public T Cast< T >() where T : Entity
    {
        return this as T;
    }

    // ______________________________________________________________________ UNSAFE

    public virtual string Path( Transform p_target )
    {
        // Example: with this at Root and p_target at Root/A/B, the walk collects [B, A] and
        // reversal gives "A.B". If p_target is this transform or is not below it, the loop reaches
        // null and the result is empty.
        Transform t = p_target;
        List< string > items = new List< string >();
        items.Add( t.name );

        bool find = false;
        while (true)
        {
            t = t.transform.parent;

            if ( t == null )
            {
                break;
            }

            if ( t == this.transform )
            {
                find = true;
                break;
            }

            items.Add( t.name );
        }

        items.Reverse();

        return find ? string.Join( ".", items.ToArray() ) : string.Empty;
    }

    public T Search< T >( string p_path ) where T : Component
    {
        // Each dot-separated segment descends one level of direct children, so a string built by
        // Path can be resolved back here.
        string[] items = p_path.Split( '.' );

        Transform p = this.transform;
        if ( p == null )
        {
            return null;
        }

        for ( int i = 0; i < items.Length; ++i )
        {
            string name = items[i];
            p = p.FindChild( name );

            if ( p == null )
            {
                return null;
            }
        }

        return p.gameObject.GetComponent< T >();
    }

    public Transform Search( string p_path )
    {
        return this.Search< Transform >( p_path );
    }

    public T Assert< T >( T p_target, bool p_search_global ) where T : Component
    {
		if ( p_target != null )
        {
			return p_target;
        }
		
        // The global search ignores this hierarchy and returns the first object of type T in the
        // scene.
        if ( p_search_global )
        {
			return FindObjectOfType( typeof(T) ) as T;
        }

		T t = GetComponent< T >();
		
		if ( t==null )
        {
			// Own components are preferred over those in children.
			t = GetComponentInChildren< T >();
        }

        return t;
    }

    public T Assert< T >( T p_target ) where T : Component
    {
        return Assert( p_target, false );
    }


    public T AssertAndInstantiate< T >( T p_target, GameObject p_template ) where T : Component
    {

        if ( p_target != null )
        {
            return p_target;
        }

        p_target = Assert( p_target, false );

        if ( p_target != null )
        {
            return p_target;
        }

        if ( p_template == null )
        {
            return null;
        }

        // Instantiation only happens if the template actually has a T, so the final GetComponent
        // on the clone finds one.
        T t = p_template.GetComponent< T >();

        if ( t == null )
        {
            return null;
        }

        GameObject instance = GameObject.Instantiate( p_template ) as GameObject;
        // The "(Clone)" suffix is removed so the name matches the template name, which keeps
        // name-based Search paths valid.
        instance.name = instance.name.Replace( "(Clone)", string.Empty );

        instance.transform.parent = this.transform;

        return instance.GetComponent< T >();
    }

    public T Instantiate< T >( string p_name ) where T : Component
    {
        GameObject t = new GameObject( p_name );

        t.transform.parent = this.transform;
        // The child is placed at its parent's origin.
        t.transform.localPosition = Vector3.zero;

        return t.AddComponent< T >();
    }
}
