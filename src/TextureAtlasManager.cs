using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Will try to find all usable Atlas elements. Support dynamic sizes
/// Important:
///		Set Keep Alive to "Disbled" on the IPEditor so textures can be packed together
/// </summary>
public class TextureAtlasManager : MonoBehaviour
{
	// own vars ---

	/// <summary>
	/// All Symbols that will be searched for textures to pack
	/// 
	/// IMPORTANT:
	///		Every Symbol must be at the same position in the UI System
	///		Every Symbol must:
	///			- have materials with only one texture
	///			- use the same shader
	///			- contain its Own Symbol (Aka not a copy)
	/// </summary>
	public List< MonoBehaviour > List;
	/// <summary>
	/// Pixels left between packed textures.
	/// </summary>
	public int Padding = 1;
	public Texture2D Atlas;
	public List< Rect > AtlasRect;
	public Material Material;

	internal List< Texture2D > m_uniqueTextureList;
	internal Dictionary< Texture, Rect > m_textureToUV;


	private bool m_hasChange;

	void OnEnable ()
	{
		if ( List == null )
		{
			List = new List< MonoBehaviour >();
		}

		// Forces a full rebuild on every enable.
		m_hasChange = true;

		Build();
	}

	public bool Contains ( IAtlasElement p_element )
	{
		MonoBehaviour mb = p_element as MonoBehaviour;

		if ( mb == null )
		{
			return false;
		}

		return List.Contains( mb );
	}

	public void Add ( IAtlasElement p_element )
	{

		if ( Contains( p_element ) )
		{
			return;
		}

		MonoBehaviour mb = p_element as MonoBehaviour;

		if ( mb == null )
		{
			return;
		}

		List.Add( mb );
		m_hasChange = true;
	}
	
	public void Remove ( IAtlasElement p_element )
	{

		if ( !Contains( p_element ) )
		{
			return;
		}
		
		MonoBehaviour mb = p_element as MonoBehaviour;

		if ( mb == null )
		{
			return;
		}

		List.Remove( mb );

		// The element is notified after it has left the list.
		p_element.OnTextureAtlasRemove();

		m_hasChange = true;
	}

	public Rect[] GenerateAtlas ()
	{
		if ( List == null )
		{
			List = new List< MonoBehaviour >();
		}

		// destroy;
		if ( Atlas )
		{
			// Destroy cannot be used outside play mode, so the editor path destroys the atlas
			// immediately.
			if ( Application.isPlaying )
			{
				Object.Destroy( Atlas );
			}
			else
			{
				Object.DestroyImmediate( Atlas );
			}

			Atlas = null;
		}

		if ( !Atlas )
		{
			// A 1x1 start texture that PackTextures resizes. HideAndDontSave keeps it out of the
			// hierarchy and out of saved scenes.
			Atlas = new Texture2D( 1,1, TextureFormat.ARGB32, false );
			Atlas.hideFlags = HideFlags.HideAndDontSave;
			Atlas.filterMode = FilterMode.Bilinear;
			Atlas.name = ("Atlas[" + this.GetHashCode().ToString( "X" ) + "]");
		}

		Atlas.SetPixel( 0,0, Color.magenta );
		Atlas.Apply();

		AtlasRect = new List< Rect >();
		m_uniqueTextureList = new List<Texture2D>();
		m_textureToUV = new Dictionary< Texture, Rect >();

		// pack texture .
		for ( int i=0; i < this.List.Count; ++i )
		{
			// Entries that are not IAtlasElement, were destroyed, or have no texture are removed,
			// and i-- keeps the loop on the next entry. Only the no-texture case calls
			// OnTextureAtlasRemove.
			IAtlasElement el = this.List[i] as IAtlasElement;

			if( el == null )
			{
				this.List.RemoveAt( i-- );
				continue;
			}

			if ( !this.List[i] )
			{
				this.List.RemoveAt( i-- );
				continue;
			}

			Texture2D tex = el.GetAtlasTexture();
			if ( tex == null )
			{
				this.List.RemoveAt( i-- );
				el.OnTextureAtlasRemove();
				continue;
			}

			// Elements sharing a texture share one slot in the atlas.
			if ( m_textureToUV.ContainsKey( tex ) )
			{
				continue;
			}

			m_textureToUV[ tex ] = new Rect();
			m_uniqueTextureList.Add( tex );
		}

		if ( Material )
		{
			Material.mainTexture = this.Atlas;
		}

		// The rects come back in the same order as m_uniqueTextureList.
		return this.Atlas.PackTextures( m_uniqueTextureList.ToArray(), this.Padding );
	}

	public void Build ()
	{
		if ( !m_hasChange )
		{
			return;
		}

		if ( List == null )
		{
			List = new List< MonoBehaviour >();
		}

		Rect[] rects = GenerateAtlas();

		// save texture uv on dictionary
		for ( int i=0; i < m_uniqueTextureList.Count; ++i )
		{
			// Index i of rects belongs to index i of the unique texture list.
			m_textureToUV[ m_uniqueTextureList[i] ] = rects[i];
		}

		// HACK
		float unit_x = 1f / Atlas.width * 0.25f;
		float unit_y = 1f / Atlas.width * 0.25f;

		// pack texture .
		for ( int i=0; i < this.List.Count; ++i )
		{
			IAtlasElement el = this.List[i] as IAtlasElement;
			if( el == null )
			{
				this.List.RemoveAt( i-- );
				continue;
			}

			if ( !this.List[i] )
			{
				this.List.RemoveAt( i-- );
				continue;
			}


			Texture2D tex = el.GetAtlasTexture();

			// An element whose texture is not in this build's table is dropped and notified.
			if ( !m_textureToUV.ContainsKey( tex ) )
			{
				this.List.RemoveAt( i-- );
				el.OnTextureAtlasRemove();
				continue;
			}

			Rect uv = m_textureToUV[ tex ];
			uv.xMin += unit_x;
			uv.xMax -= unit_x;
			uv.yMin += unit_y;
			uv.yMax -= unit_y;

			AtlasRect.Add( uv );

			el.OnTextureAtlasRect( Material, uv );

		}

		m_hasChange = false;
	}

	public void Refresh()
	{
		// Unlike UpdateAtlas, this always rebuilds.
		m_hasChange = true;
		Build();
	}

	public void UpdateAtlas()
	{
		if ( m_hasChange )
			Build();
	}
}
