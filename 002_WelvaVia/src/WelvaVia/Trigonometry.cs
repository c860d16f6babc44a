/*
 * Computes right-triangle measurements in radians. RightTriangle is an immutable value that can
 * only be built through its three factory methods, each deriving the missing sides or angle from
 * two known values. It works out the complementary angle and the degree conversions on each read.
 * Static helpers give the hypotenuse, versine and cosecant.
 */
using System;
using System.Diagnostics.CodeAnalysis;
namespace WelvaVia
{
    internal static class Trigonometry
    {
        public readonly struct RightTriangle
        {

            private RightTriangle(double @base, double height, double hypotenuse, double mainAngle)
            {
                Base = @base;
                Height = height;
                Hypotenuse = hypotenuse;
                MainAngle = mainAngle;
            }

            public double Base { get; }
            public double Height { get; }
            public double Hypotenuse { get; }
            public double MainAngle { get; }
            /// <summary>
            /// Complement of MainAngle, since the two acute angles of a right triangle sum to π/2.
            /// </summary>
            public double OtherAngle => (Math.PI / 2) - MainAngle;
            public double MainAngleInDegrees => MainAngle * 180 / Math.PI;
            public double OtherAngleInDegrees => OtherAngle * 180 / Math.PI;

            public static RightTriangle CreateFromHeightAndAngle(double height, double angle)
            {
                // Height is the side adjacent to the angle; e.g. height 1, angle π/4 gives
                // hypotenuse ≈1.414, base 1.
                var hypotenuse = height / Math.Cos(angle);
                var @base = hypotenuse * Math.Sin(angle);
                return new RightTriangle(@base, height, hypotenuse, angle);
            }

            public static RightTriangle CreateFromTwoSides(double triangleBase, double triangleHeight)
            {
                var hypotenuse = Hypotenuse(triangleBase, triangleHeight);
                // Atan2 yields the angle opposite the height; e.g. base 3, height 4 gives ≈0.927
                // rad and hypotenuse 5.
                var mainAngle = Math.Atan2(triangleHeight, triangleBase);
                return new RightTriangle(triangleBase, triangleHeight, hypotenuse, mainAngle);
            }

            public static RightTriangle CreateFromHypotenuseAndAngle(double hypotenuse, double angle)
            {
                var height = hypotenuse * Math.Cos(angle);
                var @base = hypotenuse * Math.Sin(angle);
                return new RightTriangle(@base, height, hypotenuse, angle);
            }
        }

        public static double Hypotenuse(double a, double b)
        {
            return Math.Sqrt((a * a) + (b * b));
        }

        public static double Versin(double angle)
        {
            return 1 - Math.Cos(angle);
        }

        public static double Csc(double angle)
        {
            // At angle 0 the sine is zero, so the result is infinity.
            return 1 / Math.Sin(angle);
        }
    }
}
