/*
 * Demo GUI that starts tweens on a sphere's scale, a camera's FOV, a light's color and a button's
 * own rect. Each press passes a random target value to tween.Add. The rect button's position is
 * read once from the layout pass and then changes only through the tween on the m_rect field.
 */
using UnityEngine;
using System;

using jaldatec.motion;

public class TweenExample01Controller : MonoBehaviour
{
	public GUISkin EditorSkin;
	public Camera TargetCamera;
	public GameObject Target;
	public Light TargetLight;

	Rect m_rect;
	bool m_rect_init;

	public AnimationCurve RectTweenCurve;

	//________________________________________________
	void Start()
	{
		// The skin is copied before it is edited, so the font and color changes do not affect the
		// shared GUISkin asset.
		EditorSkin = GameObject.Instantiate( EditorSkin ) as GUISkin;
		EditorSkin.label.normal.textColor = new Color( 0.9f, 0.9f, 0.9f );
		EditorSkin.label.fontSize = 10;
		EditorSkin.button.fontSize = 10;

		m_rect_init = false;
	}

	//________________________________________________
	void OnGUI()
	{
		GUISkin skin_backup = GUI.skin;
		GUI.skin = EditorSkin;

		GUILayout.BeginVertical( GUILayout.Width( 300 ) );
		GUILayout.Label( "Select Animation:" );

		if ( GUILayout.Button( "Sphere Scale" ) )
		{
			tween.Add( Target.transform, "localScale", Vector3.Lerp( Vector3.one*0.5f, Vector3.one*2f, UnityEngine.Random.value ), 0, 0.5f, Elastic.OutBig );
		}

		if ( GUILayout.Button( "Camera FOV" ) )
		{
			tween.Add( TargetCamera, "fov",  Mathf.Lerp( 45, 90, UnityEngine.Random.value) , 0f, 1f, Cubic.Out );
		}

		if ( GUILayout.Button( "Light Color" ) )
		{
			tween.Add( TargetLight, "color", new Color( UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value ), 0f, 0.8f, Cubic.In );
		}


		// The last layout rect is only valid during Repaint, so it is captured once on the first
		// repaint. Until then, m_rect is an empty rect.
		if ( Event.current.type == EventType.Repaint && !m_rect_init )
		{
			m_rect_init = true;
			m_rect = GUILayoutUtility.GetLastRect();
			// Places the rect button 3 pixels below the "Light Color" button.
			m_rect.y += m_rect.height+3;
		}

		if ( GUI.Button( m_rect, "DAT Rect" ) )
		{
			Rect target = new Rect( Mathf.Lerp( 0, 200, UnityEngine.Random.value), Mathf.Lerp( 0, 200, UnityEngine.Random.value), Mathf.Lerp( 50, 150, UnityEngine.Random.value ), Mathf.Lerp( 50, 150, UnityEngine.Random.value ));
			// The private field is named as a string, so renaming m_rect breaks this tween.
			tween.Add( this, "m_rect", target, 1.0f, RectTweenCurve );
		}

		GUILayout.EndVertical();

		GUI.skin = skin_backup;
	}
}
