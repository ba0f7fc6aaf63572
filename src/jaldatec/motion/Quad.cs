/*
 * Quadratic easings; OutBack and BackIn reach 1 at 1 but leave 0..1 midway, giving 1.25 and -0.25
 * at 0.5.
 */
namespace jaldatec.motion {

	public class Quad {

		public static float In (float p_r) {
			return p_r * p_r;
		}

		public static float Out (float p_r) {
			return p_r * (-p_r + 2f);
		}
		public static float OutBack(float p_r) {
			return p_r*(-3f*p_r + 4f);
		}
		public static float BackIn(float p_r) {
			return p_r*(3f*p_r - 2f); 
		}
		
	}
}
