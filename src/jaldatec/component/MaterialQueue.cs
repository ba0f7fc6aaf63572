/*
 * Sets the render queue of chosen materials to a stored base queue plus an offset. Because the
 * component runs in edit mode, the values are applied whenever it is enabled, including in the
 * editor.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using jaldatec.component;

namespace jaldatec.component
{
	/// <summary>
	/// Changes the render queue of the listed materials
	/// </summary>
	[ExecuteInEditMode]
	public class MaterialQueue : MonoBehaviour
	{
		#region INNERCLASS

		[System.Serializable]
		public class Entry
		{
			public Material Material;
			public int Queue;
			public int Offset;

			//________________________________________________
			public void Apply()
			{
				if( Material )
				{
					// Example: Queue 3000 with Offset 1 gives renderQueue 3001.
					Material.renderQueue = Queue + Offset;
				}
			}
		}

		#endregion

		[SerializeField]
		internal List< Entry > m_list;

		//________________________________________________
		// MonoBehaviour impl.
		void OnEnable()
		{
			Apply();
		}

		//________________________________________________
		public void Apply()
		{
			if ( m_list == null )
			{
				return;
			}

			foreach ( Entry e in m_list )
			{
				e.Apply();
			}
		}

		//________________________________________________
		public void Add( Material p_material )
		{
			// Each material has at most one entry; adding it again is ignored.
			Entry e = Get( p_material );
			if ( e != null )
			{
				return;
			}

			e = new Entry();
			e.Material = p_material;
			// The material's current renderQueue is recorded as the base. Adding an entry does not
			// apply it, so call Apply afterwards to push Queue + Offset.
			e.Queue = p_material.renderQueue;
			e.Offset = 0;

			m_list.Add( e );
		}

		//________________________________________________
		public Entry Get( Material p_material )
		{
			return m_list.Find( it=>
			{
				return  it.Material == p_material;
			} );
		}
	}
}
