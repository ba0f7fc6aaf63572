/*
 * Defines a generic key/value pair with public fields and, nested in a non-generic class, closed
 * subclasses for string and int keys paired with common Unity value types. Each subclass is marked
 * [Serializable], which gives a concrete, non-generic type that a serializer can store.
 */
using UnityEngine;

namespace jaldatec.system
{
	// ***************************************************************
	// STRING
	// ***************************************************************
	public class DictionaryPair<U, V> {
		public U Key;
		/// <summary>
		/// Until assigned, this holds the type's default: null for string, Object and
		/// AnimationCurve, and zero for numbers, vectors, Color and Rect.
		/// </summary>
		public V Value;
	}

	/// <summary>
	/// Serves only as a container for the named pair types and has no members of its own.
	/// </summary>
	public class DictionaryPair {
		[System.Serializable]
		public class StringString : DictionaryPair<string, string> { }

		/// <summary>
		/// Object here resolves to UnityEngine.Object, since UnityEngine is the only namespace
		/// imported, so the value is a reference to an asset or scene object.
		/// </summary>
		[System.Serializable]
		public class StringObject : DictionaryPair<string, Object> { }

		[System.Serializable]
		public class StringFloat : DictionaryPair<string, float> { }

		[System.Serializable]
		public class StringInt : DictionaryPair<string, int> { }

		[System.Serializable]
		public class StringColor : DictionaryPair<string, Color> { }

		[System.Serializable]
		public class StringVector2 : DictionaryPair<string, Vector2> { }

		[System.Serializable]
		public class StringVector3 : DictionaryPair<string, Vector3> { }

		[System.Serializable]
		public class StringVector4 : DictionaryPair<string, Vector4> { }

		[System.Serializable]
		public class StringRect : DictionaryPair<string, Rect> { }

		[System.Serializable]
		public class StringAnimationCurve : DictionaryPair<string, AnimationCurve> { }


		// ***************************************************************
		// INT
		// ***************************************************************

		[System.Serializable]
		public class IntString : DictionaryPair<int, string> { }

		[System.Serializable]
		public class IntObject : DictionaryPair<int, Object> { }
			
		[System.Serializable]
		public class IntFloat : DictionaryPair<int, float> { }

		[System.Serializable]
		public class IntInt : DictionaryPair<int, int> { }

		[System.Serializable]
		public class IntColor : DictionaryPair<int, Color> { }

		[System.Serializable]
		public class IntVector2 : DictionaryPair<int, Vector2> { }

		[System.Serializable]
		public class IntVector3 : DictionaryPair<int, Vector3> { }

		[System.Serializable]
		public class IntVector4 : DictionaryPair<int, Vector4> { }

		[System.Serializable]
		public class IntRect : DictionaryPair<int, Rect> { }

		[System.Serializable]
		public class IntAnimationCurve : DictionaryPair<int, AnimationCurve> { }
	}
}
