/*
 * Quartic easings in Horner form, each returning 0 at 0 and 1 at 1; OutBack peaks above 1, e.g.
 * 1.375 at 0.5.
 */
namespace jaldatec.motion {

	public class Quartic {

		public static float In (float p_r) {
			return p_r * p_r * p_r * p_r;// o^4
		}

		public static float Out (float p_r) {
			return p_r * (p_r * (p_r * (-p_r + 4f) - 6f) + 4f);// o^4
		}

		public static float OutIn (float p_r) {
			return p_r * (p_r * (p_r * (p_r + 2f) - 4f) + 2f);
		}

		public static float BackIn (float p_r) {
			// At 0.5 this gives 0.0625+0.25+0.25-1.5 = -0.9375, far below 0.
			return p_r * (p_r * (p_r * (p_r + 2f) + 1f) - 3f);// o^4
		}

		public static float OutBack (float p_r) {
			return p_r * (p_r * (p_r * (-2f*p_r + 10f) - 15f) + 8f);// o^4
		}
	}
}
