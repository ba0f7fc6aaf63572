/*
 * Quintic polynomial easings in Horner form; each returns 0 at 0 and 1 at 1 (OutBig:
 * 56-175+200-100+20 = 1). They can leave 0..1, e.g. OutBig(0.2) is about 1.34.
 */
namespace jaldatec.motion {

	public class Elastic {

		public static float OutBig (float p_r) {
			return p_r * (p_r * (p_r * (p_r * (56f*p_r - 175f) + 200f) - 100f) + 20f);
		}
		public static float OutSmall (float p_r) {
			return p_r * (p_r * (p_r * (p_r * (33f*p_r - 106f) + 126f) - 67f) + 15f);
		}


		public static float InBig (float p_r) {
			return p_r * (p_r * (p_r * (p_r * (33f*p_r - 59f) + 32f) -  5f));
		}
		public static float InSmall (float p_r) {
			return p_r * (p_r * (p_r * (p_r * (56f*p_r - 105f) + 60f) - 10f));
		}
	}
}
