/*
 * Helpers for double: an inclusive range test, and a rounding that goes up to the next multiple of
 * an increment, for example 7 with increment 5 gives 10. When a precision is given, both inputs
 * are first rounded to that many decimals.
 */
namespace WelvaVia {
	internal static class Numeric {
		public static bool Between(this double value, double min, double max) => value >= min && value <= max;
		//https://stackoverflow.com/a/2185428
		public static double RoundToNearestIncrement(this double value, double increment, int precision = -1) =>
			(precision == -1 ? increment : System.Math.Round(increment, precision))
			* System.Math.Ceiling((precision == -1 ? value : System.Math.Round(value, precision)) / (precision == -1 ? increment : System.Math.Round(increment, precision)));
	}
}
