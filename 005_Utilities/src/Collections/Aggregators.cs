namespace Utilities.Collections
{
	/// <summary>
	/// class to support easier use for some aggregate functions methods
	/// </summary>
	public static class Aggregators
	{
		/// <summary>
		/// Named adders that can be passed as a delegate to Aggregate instead of a lambda.
		/// </summary>
		public static decimal DecimalAdder(decimal d1, decimal d2) => d1 + d2;
		public static double DoubleAdder(double d1, double d2) => d1 + d2;
	}
}
