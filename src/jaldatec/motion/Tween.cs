/*
 * Animates a named field or property of any object toward an end value through reflection. Add
 * picks a Frame subclass from m_frameTable by the value's type name, builds it with six arguments,
 * starts it and files it in m_cache under its target. Each typed frame reads its start value in
 * OnStart, writes an eased blend in Lerp on each update and writes the end value in OnComplete
 * before leaving the cache. Kill, KillDuplicate and Uncache keep m_cache in step, and a destroyed
 * Unity component target stops every tween on that target.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using jaldatec.system;

namespace jaldatec.motion {

	public class tween {

		/// <summary>
		/// Maps a value type's full name to the Frame class that animates it. Add looks it up by
		/// typeof(T).FullName, so T is the compile-time type of the end value: passing 1f picks
		/// floatFrame and passing 1 picks intFrame.
		/// </summary>
		private static Dictionary<string, Type> m_frameTable = new Dictionary<string, Type>();
		/// <summary>
		/// Frames grouped by target object; a target's key is dropped once Kill or Uncache empties
		/// its list, and Kill(target) stops everything in one list.
		/// </summary>
		private static Dictionary<object, List<Frame>> m_cache = new Dictionary<object, List<Frame>>();

		/// <summary>
		/// Used by overloads without an easing and by Frame when handed null.
		/// </summary>
		public static Easing defaultEasing = new Easing(jaldatec.motion.Quad.Out);
		/// <summary>
		/// Maps progress from 0 to 1 onto the blend factor used by Lerp; values outside 0..1 push
		/// most frames past their start or end value.
		/// </summary>
		public delegate float Easing(float p_args);
		public static float Linear(float p_r) => p_r;
		/// <summary>
		/// Registers the built-in value types before any Add can run, so these mappings win over
		/// any later Register for the same types.
		/// </summary>
		static tween () {

			Register<float, floatFrame>();
			Register<int, intFrame>();
			Register<Vector2, Vector2Frame>();
			Register<Vector3, Vector3Frame>();
			Register<Vector4, Vector4Frame>();
			Register<Quaternion, QuaternionFrame>();
			Register<Color, ColorFrame>();
			Register<Transform, TransformFrame>();
			Register<Rect, RectFrame>();

		}

		/// <summary>
		/// The first registration for a type name is kept and later ones are ignored. U needs a
		/// public constructor taking (object, string, T, float, float, Easing), since Add builds
		/// frames through reflection with exactly those six arguments.
		/// </summary>
		public static void Register <T, U>() where U : Frame {
			var key = typeof(T).FullName;
			if(m_frameTable.ContainsKey(key)) return;
			m_frameTable[key] = typeof(U);
		}

		/// <summary>
		/// AnimationCurve overloads wrap the curve in an Easing that evaluates it at the progress
		/// ratio; the shortest form uses no delay and a 0.2 duration.
		/// </summary>
		public static Frame Add<T>(object p_target, string p_property, T p_to, float p_delay, float p_duration, AnimationCurve p_easing) {
			return Add(p_target, p_property, p_to, p_delay, p_duration, new Easing(r=>p_easing.Evaluate(r)));
		}
		public static Frame Add<T>(object p_target, string p_property, T p_to, float p_duration, AnimationCurve p_easing) {
			return Add(p_target, p_property, p_to, 0, p_duration, new Easing(r=>p_easing.Evaluate(r)));
		}
		public static Frame Add<T>(object p_target, string p_property, T p_to, AnimationCurve p_easing) {
			return Add(p_target, p_property, p_to, 0, 0.2f, new Easing(r=>p_easing.Evaluate(r)));
		} 
		
		/// <summary>
		/// Logs an error and returns null when no frame class is registered for T.
		/// </summary>
		public static Frame Add <T>(object p_target, string p_property, T p_to, float p_delay, float p_duration, Easing p_easing) {
			var key = typeof(T).FullName;
			if(!m_frameTable.ContainsKey(key)) {
				Debug.LogError("tween> There is no Frame class that matches the ["+key+"] type!");
				return null;
			}
			// The argument order must match the frame's six-parameter constructor or reflection
			// finds no match.
			var frame = Reflection<Frame>.New(m_frameTable[key], new object[]{p_target, p_property, p_to, p_delay, p_duration, p_easing});
			// Started first, then appended to the target's list so Kill and KillDuplicate can find
			// it.
			frame.Start();
			if(!m_cache.ContainsKey(p_target)) m_cache[p_target] = new List<Frame>();
			m_cache[p_target].Add(frame);
			return frame;
		}

		public static Frame Add <T>(object p_target, string p_property, T p_to, float p_duration, Easing p_easing) {
			return Add(p_target, p_property, p_to, 0, p_duration, p_easing);
		}

		public static Frame Add <T>(object p_target, string p_property, T p_to, float p_duration) {
			return Add(p_target, p_property, p_to, 0, p_duration, defaultEasing);
		}

		/// <summary>
		/// Shortest form: no delay, a duration of 0.2 and defaultEasing.
		/// </summary>
		public static Frame Add <T>(object p_target, string p_property, T p_to) {
			return Add(p_target, p_property, p_to, 0, 0.2f, defaultEasing);
		}

		/// <summary>
		/// Stops and removes the target's frames on p_property, or all of them when p_property is
		/// null or empty. RemoveAt(i--) steps back so the element shifted into slot i is still
		/// checked; the target's key goes once no frames remain.
		/// </summary>
		public static void Kill(object p_target, string p_property) {
			if(!m_cache.ContainsKey(p_target)) return;
			var events = m_cache[p_target];
			for(int i=0; i<events.Count; i++) {
				if(string.IsNullOrEmpty(p_property)) {
					events[i].Stop();
					events.RemoveAt(i--);
					continue;
				}
				if(events[i].property == p_property) {
					events[i].Stop();
					events.RemoveAt(i--);
				}
			}
			if(events.Count == 0) m_cache.Remove(p_target);
		}

		/// <summary>
		/// An empty property matches every frame of the target.
		/// </summary>
		public static void Kill(object p_target) {
			Kill(p_target, string.Empty);
		}

		/// <summary>
		/// Called from OnComplete so finished frames leave the cache; the target key goes with its
		/// last frame.
		/// </summary>
		private static void Uncache(Frame p_frame) {
			if(!m_cache.ContainsKey(p_frame.target)) return;
			var frames = m_cache[p_frame.target];
			frames.Remove(p_frame);
			if(frames.Count == 0) m_cache.Remove(p_frame.target);
		}

		/// <summary>
		/// Stops every cached frame; the lists in m_cache are not emptied here.
		/// </summary>
		public static void Clear() {
			foreach(var frames in m_cache.Values) {
				foreach(var frame in frames) {
					frame.Stop();
				}
			}
		}

		/// <summary>
		/// Called from a frame's OnStart so the newest frame on a property takes over: other frames
		/// on the same target and property that are past their delay (Elapsed &gt;= 0) are stopped
		/// and removed, while ones still waiting stay and take over in turn when they start.
		/// </summary>
		private static void KillDuplicate(Frame p_frame) {
			if(!m_cache.ContainsKey(p_frame.target)) return;
			var events = m_cache[p_frame.target];
			for(int i=0; i<events.Count; i++) {
				if(events[i] == p_frame) continue;
				if(events[i].property == p_frame.property) {
					if(events[i].Elapsed < 0) continue;
					events[i].Stop();
					events.RemoveAt(i--);
				}
			}
		}

		/// <summary>
		/// Carries target, property name and easing for every frame; Elapsed starts at minus the
		/// delay, which KillDuplicate reads as a frame still waiting.
		/// </summary>
		public class Frame : Timer {

			public string property;
			public object target;
			public Easing easing;

			public Frame(object p_target, string p_property, float p_delay, float p_duration, Easing p_easing):base(p_duration) {
				Elapsed = -p_delay;
				target = p_target;
				property =  p_property;
				easing= p_easing == null ? defaultEasing : p_easing;
			}

			public Frame (object p_target, string p_property, float p_delay, float p_duration, AnimationCurve p_easing):this(p_target, p_property, p_delay, p_duration, new Easing(r=>p_easing.Evaluate(r))) {}
		}
		
		/// <summary>
		/// Holds the start and end values; subclasses override Lerp to write the blend for their
		/// type, and some also override OnStart and OnComplete.
		/// </summary>
		public class Frame<T>:Frame {
			
			protected T _from;
			protected T _to;

			/// <summary>
			/// Set only when the target is a Unity Component; other targets never count as
			/// destroyed.
			/// </summary>
			protected bool _isComponent;
			protected Component _componentRef;

			public Frame(object p_target, string p_property, T p_to, float p_delay, float p_duration, Easing p_easing):base(p_target, p_property, p_delay, p_duration, p_easing) {
				_to = p_to;
				_isComponent = p_target is Component;
				if(_isComponent) _componentRef = p_target as Component;
			}

			public Frame(object p_target, string p_property, T p_to, float p_duration, Easing p_easing):this(p_target, p_property, p_to, 0, p_duration, p_easing) {}

			public Frame(object p_target, string p_property, T p_to, float p_duration):this(p_target, p_property, p_to, 0, p_duration, defaultEasing) {}

			public Frame(object p_target, string p_property, T p_to):this(p_target, p_property, p_to, 0, 0.2f, defaultEasing) {}

			/// <summary>
			/// No target, an empty property and default(T) as the end value.
			/// </summary>
			public Frame() : this (null, string.Empty, default(T)) {}

			/// <summary>
			/// Unity's overloaded == reports a destroyed component as null even though the
			/// reference is still held.
			/// </summary>
			protected bool _isDestroyed {
				get {
					return _isComponent ? _componentRef == null : false;
				}
			}

			/// <summary>
			/// Reads the start value in OnStart rather than in the constructor; a destroyed target
			/// instead stops all of its tweens.
			/// </summary>
			protected override void OnStart (){
				if(_isDestroyed) {
					tween.Kill(target);
					return;
				}
				_from = Reflection<object>.Get<T>(target, property);
				tween.KillDuplicate(this);
			}
			protected virtual void Lerp () {}

			/// <summary>
			/// Writes a blend each update while the target lives, and stops all of the target's
			/// frames once it is destroyed.
			/// </summary>
			protected override void OnUpdate () {
				base.OnUpdate ();
				if(!_isDestroyed) Lerp();
				else tween.Kill(target);
			}

			/// <summary>
			/// Writes _to exactly, so the property ends on the end value whatever the easing
			/// returned, then drops the frame from the cache.
			/// </summary>
			protected override void OnComplete () {
				if(_isDestroyed) return;
				Reflection<object>.Set(target, property, _to);
				tween.Uncache(this);
			}
		}
		/// <summary>
		/// Float tween that also drives int properties: the constructor checks the runtime type of
		/// the property's current value, and when it is int the start is read as int and every
		/// write is cast back to int.
		/// </summary>
		private class floatFrame:Frame<float> {
			
			private bool m_isInt;

			public floatFrame(object p_target, string p_property, float p_to, float p_delay, float p_duration, Easing p_easing):base(p_target, p_property, p_to, p_delay, p_duration, p_easing) {
				m_isInt = Reflection<object>.Get(p_target, p_property).GetType() == typeof(int);
			}
			public floatFrame(object p_target, string p_property, float p_to, float p_duration, Easing p_easing):this(p_target, p_property, p_to, 0, p_duration, p_easing) {}
			public floatFrame(object p_target, string p_property, float p_to, float p_duration):this(p_target, p_property, p_to, 0, p_duration, defaultEasing) {}
			public floatFrame(object p_target, string p_property, float p_to):this(p_target, p_property, p_to, 0, 0.2f, defaultEasing) {}

			protected override void OnStart (){
				if(_isDestroyed) {
					tween.Kill(target);
					return;
				}
				_from = m_isInt ? Reflection<object>.Get<int>(target, property) : Reflection<object>.Get<float>(target, property);
				tween.KillDuplicate(this);
			}

			protected override void Lerp () {
				// With _from 0, _to 10 and an easing of 0.55, v is 5.5; an int property gets
				// (int)5.5 = 5, since the cast truncates toward zero.
				var v = _from + (_to - _from) * easing(Ratio);
				if(m_isInt) {
					int i = (int) v;
					Reflection<object>.Set(target, property, i);
				} else {
					Reflection<object>.Set(target, property, v);
				}
			}

			protected override void OnComplete () {
				if(_isDestroyed) return;
				// The end value is cast the same way, so a _to of 2.7 leaves an int property at 2.
				if(m_isInt) { int i = (int) _to;
					Reflection<object>.Set(target, property,  i);
				} else {
					Reflection<object>.Set(target, property, _to);
				}
				tween.Uncache(this);
			}
		}

		/// <summary>
		/// The blend is computed in float and truncated, e.g. 0 to 3 at easing 0.9 gives 2.7 and
		/// writes 2; the exact 3 comes from the inherited OnComplete.
		/// </summary>
		private class intFrame:Frame<int> {
			
			public intFrame(object p_target, string p_property, int p_to, float p_delay, float p_duration, Easing p_easing):base(p_target, p_property, p_to, p_delay, p_duration, p_easing) {}
			public intFrame(object p_target, string p_property, int p_to, float p_duration, Easing p_easing):this(p_target, p_property, p_to, 0, p_duration, p_easing) {}
			public intFrame(object p_target, string p_property, int p_to, float p_duration):this(p_target, p_property, p_to, 0, p_duration, defaultEasing) {}
			public intFrame(object p_target, string p_property, int p_to):this(p_target, p_property, p_to, 0, 0.2f, defaultEasing) {}

			protected override void Lerp () {
				Reflection<object>.Set(target, property, (int) (_from + (_to - _from) * easing(Ratio)));
			}
		}

		private class RectFrame:Frame<Rect> {

			public RectFrame(object p_target, string p_property, Rect p_to, float p_delay, float p_duration, Easing p_easing):base(p_target, p_property, p_to, p_delay, p_duration, p_easing) {}
			public RectFrame(object p_target, string p_property, Rect p_to, float p_duration, Easing p_easing):this(p_target, p_property, p_to, 0, p_duration, p_easing) {}
			public RectFrame(object p_target, string p_property, Rect p_to, float p_duration):this(p_target, p_property, p_to, 0, p_duration, defaultEasing) {}
			public RectFrame(object p_target, string p_property, Rect p_to):this(p_target, p_property, p_to, 0, 0.2f, defaultEasing) {}

			/// <summary>
			/// Works on a copy of the Rect struct, so _from stays unchanged. Each edge eases on its
			/// own: setting xMin keeps xMax fixed, so xMax still holds its start when it is eased
			/// next, and the same holds for y.
			/// </summary>
			protected override void Lerp () {
				var r = _from;
				var e = easing(Ratio);
				r.xMin += (_to.xMin - r.xMin) * e;
				r.xMax += (_to.xMax - r.xMax) * e;
				r.yMin += (_to.yMin - r.yMin) * e;
				r.yMax += (_to.yMax - r.yMax) * e;
				Reflection<object>.Set(target, property, r);
			}
		}

		/// <summary>
		/// _from is the live Transform being moved, so its start position, scale and rotation are
		/// copied into fields; _to's values are read again each update, so the end follows a moving
		/// target.
		/// </summary>
		private class TransformFrame:Frame<Transform> {

			private Vector3 m_position;
			private Vector3 m_scale;
			private Quaternion m_rotation;

			public TransformFrame(object p_target, string p_property, Transform p_to, float p_delay, float p_duration, Easing p_easing):base(p_target, p_property, p_to, p_delay, p_duration, p_easing) {}
			public TransformFrame(object p_target, string p_property, Transform p_to, float p_duration, Easing p_easing):this(p_target, p_property, p_to, 0, p_duration, p_easing) {}
			public TransformFrame(object p_target, string p_property, Transform p_to, float p_duration):this(p_target, p_property, p_to, 0, p_duration, defaultEasing) {}
			public TransformFrame(object p_target, string p_property, Transform p_to):this(p_target, string.Empty, p_to, 0, 0.2f, defaultEasing) {}

			protected override void OnStart () {
				if(_isDestroyed) tween.Kill(target);
				else {
					// The property must hold a Transform; its current values become the fixed
					// start of the blend.
					_from = Reflection<object>.Get(target, property) as Transform;
					m_position = _from.position;
					m_scale = _from.localScale;
					m_rotation = _from.rotation;
					tween.KillDuplicate(this);
				}
			}


			protected override void Lerp () {
				if(_isDestroyed) tween.Kill(this);
				else {
					// Position and scale ease linearly from the saved start; the rotation blends
					// the four quaternion components one by one instead of using Slerp as
					// QuaternionFrame does.
					var e = easing(Ratio);
					var _transform = _from;
					_transform.position = m_position + (_to.position - m_position) * e;
					_transform.localScale = m_scale + (_to.localScale - m_scale) * e;
					var _rotation = m_rotation;
					_rotation.x += (_to.rotation.x - _rotation.x) * e;
					_rotation.y += (_to.rotation.y - _rotation.y) * e;
					_rotation.z += (_to.rotation.z - _rotation.z) * e;
					_rotation.w += (_to.rotation.w - _rotation.w) * e;
					_transform.rotation = _rotation;
				}
			}

			/// <summary>
			/// Snaps position, scale and rotation to _to's current values after leaving the cache.
			/// </summary>
			protected override void OnComplete () {
				if(_isDestroyed) return;
				tween.Uncache(this);
				var _transform = _from;
				_transform.position = _to.position;
				_transform.localScale = _to.localScale;
				_transform.rotation = _to.rotation;
			}
		}

		private class Vector2Frame:Frame<Vector2> {
			public Vector2Frame(object p_target, string p_property, Vector2 p_to, float p_delay, float p_duration, Easing p_easing):base(p_target, p_property, p_to, p_delay, p_duration, p_easing) {}
			public Vector2Frame(object p_target, string p_property, Vector2 p_to, float p_duration, Easing p_easing):this(p_target, p_property, p_to, 0, p_duration, p_easing) {}
			public Vector2Frame(object p_target, string p_property, Vector2 p_to, float p_duration):this(p_target, p_property, p_to, 0, p_duration, defaultEasing) {}
			public Vector2Frame(object p_target, string p_property, Vector2 p_to):this(p_target, p_property, p_to, 0, 0.2f, defaultEasing) {}

			/// <summary>
			/// Unclamped blend, so an easing above 1, such as Quad.OutBack's 1.25 at ratio 0.5,
			/// carries the value past _to; Vector3, Vector4 and Color frames blend the same way.
			/// </summary>
			protected override void Lerp () {
				Reflection<object>.Set(target, property, _from + (_to - _from) * easing(Ratio));
			}
		}

		private class Vector3Frame:Frame<Vector3> {
			public Vector3Frame(object p_target, string p_property, Vector3 p_to, float p_delay, float p_duration, Easing p_easing):base(p_target, p_property, p_to, p_delay, p_duration, p_easing) {}
			public Vector3Frame(object p_target, string p_property, Vector3 p_to, float p_duration, Easing p_easing):this(p_target, p_property, p_to, 0, p_duration, p_easing) {}
			public Vector3Frame(object p_target, string p_property, Vector3 p_to, float p_duration):this(p_target, p_property, p_to, 0, p_duration, defaultEasing) {}
			public Vector3Frame(object p_target, string p_property, Vector3 p_to):this(p_target, p_property, p_to, 0, 0.2f, defaultEasing) {}

			protected override void Lerp () {
				Reflection<object>.Set(target, property, _from + (_to - _from) * easing(Ratio));
			}
		}

		private class Vector4Frame:Frame<Vector4> {
			public Vector4Frame(object p_target, string p_property, Vector4 p_to, float p_delay, float p_duration, Easing p_easing):base(p_target, p_property, p_to, p_delay, p_duration, p_easing) {}
			public Vector4Frame(object p_target, string p_property, Vector4 p_to, float p_duration, Easing p_easing):this(p_target, p_property, p_to, 0, p_duration, p_easing) {}
			public Vector4Frame(object p_target, string p_property, Vector4 p_to, float p_duration):this(p_target, p_property, p_to, 0, p_duration, defaultEasing) {}
			public Vector4Frame(object p_target, string p_property, Vector4 p_to):this(p_target, p_property, p_to, 0, 0.2f, defaultEasing) {}

			protected override void Lerp () {
				Reflection<object>.Set(target, property, _from + (_to - _from) * easing(Ratio));
			}
		}

		private class QuaternionFrame:Frame<Quaternion> {
			public QuaternionFrame(object p_target, string p_property, Quaternion p_to, float p_delay, float p_duration, Easing p_easing):base(p_target, p_property, p_to, p_delay, p_duration, p_easing) {}
			public QuaternionFrame(object p_target, string p_property, Quaternion p_to, float p_duration, Easing p_easing):this(p_target, p_property, p_to, 0, p_duration, p_easing) {}
			public QuaternionFrame(object p_target, string p_property, Quaternion p_to, float p_duration):this(p_target, p_property, p_to, 0, p_duration, defaultEasing) {}
			public QuaternionFrame(object p_target, string p_property, Quaternion p_to):this(p_target, p_property, p_to, 0, 0.2f, defaultEasing) {}

			/// <summary>
			/// Quaternion.Slerp clamps its factor to 0..1, so overshooting easings stop at the end
			/// rotation.
			/// </summary>
			protected override void Lerp () {
				Reflection<object>.Set(target, property, Quaternion.Slerp(_from, _to, easing(Ratio)));
			}
		}


		private class ColorFrame:Frame<Color> {
			public ColorFrame(object p_target, string p_property, Color p_to, float p_delay, float p_duration, Easing p_easing):base(p_target, p_property, p_to, p_delay, p_duration, p_easing) {}
			public ColorFrame(object p_target, string p_property, Color p_to, float p_duration, Easing p_easing):this(p_target, p_property, p_to, 0, p_duration, p_easing) {}
			public ColorFrame(object p_target, string p_property, Color p_to, float p_duration):this(p_target, p_property, p_to, 0, p_duration, defaultEasing) {}
			public ColorFrame(object p_target, string p_property, Color p_to):this(p_target, p_property, p_to, 0, 0.2f, defaultEasing) {}

			/// <summary>
			/// Blends every channel, alpha included.
			/// </summary>
			protected override void Lerp () {
				Reflection<object>.Set(target, property, _from + (_to - _from) * easing(Ratio));
			}
		}
	}
}
