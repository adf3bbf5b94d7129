/*
 * Holds four coefficients and maps a point by X = A·x + B·y + C and Y = −B·x + A·y + D, which is a
 * rotation with scaling plus a shift.
 */
namespace FormatChecker
{
	internal class HelmertParam
	{
		public double A;
		public double B;
		public double C;
		public double D;

		public HelmertParam(double a, double b, double c, double d)
		{
			A = a;
			B = b;
			C = c;
			D = d;
		}

		public XY Transform(XY p)
		{
			double X = A * p.X + B * p.Y + C;
			double Y = -1 * B * p.X + A * p.Y + D;

			return new XY(X, Y);
		}
	}
}
