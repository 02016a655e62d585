/*
 * Plain point and rectangle value types with public integer fields.
 */
namespace PixTwixLib {
	public class PixTwix {
		public struct TPoint {
			public int x;
			public int y;
		}
		public struct TRect {
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}
	}
}
