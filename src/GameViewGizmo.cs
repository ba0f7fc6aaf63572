/*
 * Lets editor-time objects draw in the Game view without play mode. Each (target, method-name)
 * pair is stored at most once. On every OnGUI call in the editor, the pair is passed to
 * Reflection<object>.Invoke. When the game is playing, the component destroys itself in Start,
 * OnEnable or OnGUI.
 */
using UnityEngine;
using System.Collections.Generic;

using jaldatec.system;

/// <summary>
/// Scene playground
/// </summary>
[ExecuteInEditMode]
public class GameViewGizmo : MonoBehaviour
{
	#region INNER_CLASS

	[System.Serializable]
	internal class Handler
	{
		[SerializeField]
		internal UnityEngine.Object Target;
		[SerializeField]
		internal string Method;
	}

	#endregion

	[SerializeField]
	internal List< Handler > m_list;

	//________________________________________________
	public void Add( UnityEngine.Object p_target, string p_method )
	{
		if( m_list == null )
		{
			m_list = new List< Handler >();
		}

		// Duplicate check: the same target and method are stored only once, so repeated Add calls
		// do not make a method run more than once per OnGUI.
		Handler h = m_list.Find( it=>
		{
			if ( it.Target == p_target && it.Method == p_method )
				return true;

			return false;
		} );

		if ( h != null )
		{
			return;
		}

		h = new Handler();
		h.Target = p_target;
		h.Method = p_method;
		m_list.Add( h );
	}

	//________________________________________________
	public void Remove( UnityEngine.Object p_target )
	{
		Remove( p_target, string.Empty );
	}

	//________________________________________________
	public void Remove( UnityEngine.Object p_target, string p_method )
	{
		if ( m_list == null )
		{
			return;
		}

		// An empty or null method name acts as a wildcard and removes every entry for the target.
		if ( string.IsNullOrEmpty( p_method ) )
		{
			m_list.RemoveAll( it=>
			{
				return ( p_target == it.Target );
			} );
		}
		else
		{
			m_list.RemoveAll( it=>
			{
				return ( p_target == it.Target && p_method == it.Method );
			} );
		}
	}

	//________________________________________________
	// MonoBehaviour impl.
	void Start()
	{
		if ( Application.isPlaying )
		{
			Object.Destroy( this );
		}
	}
	
	//________________________________________________
	void OnEnable()
	{
		if ( Application.isPlaying )
		{
			Object.Destroy( this );
		}
	}
	
	//________________________________________________
	void OnGUI()
	{
		if ( Application.isPlaying )
		{
			Object.Destroy( this );
			return;
		}
		
		if ( m_list == null )
		{
			return;
		}

		for ( int i = 0; i < m_list.Count; ++i )
		{
			// The Unity object bool test also catches destroyed targets. The decrement keeps the
			// index on the element that moved into this slot.
			if ( !m_list[i].Target )
			{
				m_list.RemoveAt( i-- );
				continue;
			}

			Reflection<object>.Invoke( m_list[i].Target, m_list[i].Method );
		}
	}
}
