/*
 * Quintic easings; Out expands 1-(1-p)^5 in Horner form, the mirror of In.
 */
namespace jaldatec.motion {

	public class Quintic {

		// o(n^5)
		public static float In (float p_r) {
			return p_r * p_r * p_r * p_r * p_r;
		}

		// o(n^5)
		public static float Out (float p_r) {
			return p_r * (p_r * (p_r * (p_r * (p_r - 5f) + 10f) - 10f) + 5f);
		}
	}
}
