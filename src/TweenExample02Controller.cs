/*
 * Demo GUI that moves Target along a list of waypoint transforms using chained tweens. Target can
 * be stopped or sent back to the first waypoint. The path is drawn as yellow gizmo lines.
 */
using UnityEngine;
using System.Collections.Generic;

using jaldatec.motion;

public class TweenExample02Controller : MonoBehaviour
{
	public GUISkin EditorSkin;

	public Transform Target;
	public List< Transform > Path;
	public float Duration;

	void Start()
	{
		EditorSkin = GameObject.Instantiate( EditorSkin ) as GUISkin;
		EditorSkin.label.normal.textColor = new Color( 0.9f, 0.9f, 0.9f );
		EditorSkin.label.fontSize = 10;
		EditorSkin.button.fontSize = 10;
	}

	void OnGUI()
	{
		GUISkin skin_backup = GUI.skin;
		GUI.skin = EditorSkin;

		GUILayout.BeginVertical( GUILayout.Width( 200 ) );
		GUILayout.Label( "Menu" );

		if ( Path.Count > 0 )
		{
			if ( GUILayout.Button( "Start" ) )
			{
				// Each tween is given a start time that grows by Duration, so the legs run one
				// after another. For example, Duration 2 with three points gives 0, 2 and 4.
				float time = 0;

				for ( int i = 0; i < Path.Count; ++i )
				{
					tween.Add( Target, "transform", Path[i], time, Duration, tween.Linear );
					time += Duration;
				}
			}

			if ( GUILayout.Button( "Cancel" ) )
			{
				tween.Kill( Target );
			}

			if ( GUILayout.Button( "Reset" ) )
			{
				// Pending "transform" tweens are removed first so the queued legs do not fight
				// with the return to Path[0].
				tween.Kill( Target, "transform" );
				tween.Add( Target, "transform", Path[ 0 ], 0f, 0.5f, tween.Linear );
			}
		}

		GUILayout.EndVertical();

		GUI.skin = skin_backup;
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;

		// Lines join consecutive waypoints, so at least two points are needed.
		if ( Path.Count > 1 )
		{
			for ( int i = 1; i < Path.Count; ++i )
			{
				Vector3 a = Path[ i-1 ].transform.position;
				Vector3 b = Path[ i ].transform.position;
				Gizmos.DrawLine( a, b );
			}
		}

		Gizmos.color = Color.white;
	}
}
