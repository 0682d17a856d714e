/*
 * Compares doubles against a fixed absolute tolerance of 0.000001, so 1.0000005 equals 1.0, and
 * 0.0000005 is zero but neither positive nor negative; NaN fails every test.
 */
using System;

namespace InventorToRFA
{
  public static class ExtensionUtils
  {
    private const double Tolerance = 0.000001;

    public static bool IsAlmostEqualTo(this double lhs, double rhs)
    {
      return Math.Abs(lhs - rhs) < Tolerance;
    }

    public static bool IsZero(this double lhs)
    {
      return lhs.IsAlmostEqualTo(0);
    }

    public static bool IsPositive(this double lhs)
    {
      return lhs > Tolerance;
    }

    public static bool IsNegative(this double lhs)
    {
      return lhs < -Tolerance;
    }
  }
}
