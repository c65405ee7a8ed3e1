// Stand-in for the outside utility types (DevExpress.Utils) that the table layout record uses.
using System;

namespace DevExpress.Utils {
	public static class Guard {
		public static void ArgumentNotNull(object argument, string argumentName) {
			if(argument == null)
				throw new ArgumentNullException(argumentName);
		}
	}
	/// <summary>
	/// A point with float coordinates; empty at its default.
	/// </summary>
	public struct PointFloat {
		readonly float x;
		readonly float y;
		public PointFloat(float x, float y) {
			this.x = x;
			this.y = y;
		}
		public float X { get { return x; } }
		public float Y { get { return y; } }
		public bool IsEmpty { get { return x == 0 && y == 0; } }
	}
}
