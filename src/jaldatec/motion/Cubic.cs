/*
 * Static cubic easing curves that map a progress ratio to an eased ratio, written in nested Horner
 * form; each returns 0 at 0 and 1 at 1.
 */
namespace jaldatec.motion {

	public class Cubic {
	
		public static float In (float p_r) { 
			return p_r * p_r * p_r;
		}

		// o(n^3)
		public static float Out (float p_r) { 
			return p_r * (p_r * (p_r - 3f) + 3f);
		}

		// o(n^3)
		public static float InOut (float p_r) { 
			return -2 * p_r * (p_r *(p_r - 1.5f));
		}
		// o(n^3)
		public static float OutIn (float p_r) { 
			return p_r * (p_r * (4f * p_r - 6f) + 3f);
		}
		// o(n^3)
		public static float BackIn (float p_r) { 
			// At 0.5 this gives 0.5 - 0.75 = -0.25, dipping below 0 before it rises.
			return p_r * (p_r * (4f * p_r - 3f));
		}
		// o(n^3)
		public static float OutBack (float p_r) { 
			// Overshoots past 1, e.g. 1.25 at 0.5.
			return p_r * (p_r * (4f * p_r - 9f) + 6f);
		}
	}
}
