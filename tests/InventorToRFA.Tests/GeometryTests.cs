/*
 * Checks the geometry helpers the conversion uses: 4x4 matrix inverse, products with matrices and
 * points, transpose and coordinate-system round trips, rotation of vectors and points, parallel
 * tests, unit vectors and tolerance comparisons on doubles. Make fills a matrix row by row from 16
 * values through PutMatrixData. The traced cases below show that the axes sit in the columns, the
 * origin in the last column, and the bottom row acts as the perspective row.
 */
using System;

using Xunit;

namespace InventorToRFA.Tests
{
  public class GeometryTests
  {
    private static Matrix Make(params double[] cells)
    {
      var matrix = new Matrix();
      matrix.PutMatrixData(cells);
      return matrix;
    }

    [Fact]
    public void The_inverse_of_an_affine_matrix_times_the_matrix_is_the_identity()
    {
      // Axes of different lengths, with a z axis that isn't perpendicular to the y axis, make a
      // non-orthogonal affine matrix whose inverse is not its transpose.
      var matrix = new Matrix().SetCoordinateSystem(new Point { X = 1, Y = 2, Z = 3 }, new Vector { Y = 2 }, new Vector { X = -1 }, new Vector { X = 0.5, Z = 1 });

      Assert.True((matrix.Inverse() * matrix).IsIdentityMatrix());
      Assert.True((matrix * matrix.Inverse()).IsIdentityMatrix());
    }

    [Fact]
    public void The_inverse_of_a_matrix_with_a_perspective_row_times_the_matrix_is_the_identity()
    {
      // The bottom row (0.5, 0, 0.25, 2) is not (0, 0, 0, 1), so the general inverse is exercised
      // rather than an affine one.
      var matrix = Make(0, 2, 0, 1, 1, 0, 0, 2, 0, 0, 3, 3, 0.5, 0, 0.25, 2);

      Assert.True((matrix.Inverse() * matrix).IsIdentityMatrix());
      Assert.True((matrix * matrix.Inverse()).IsIdentityMatrix());
    }

    [Fact]
    public void A_point_through_a_perspective_matrix_is_divided_by_w()
    {
      var matrix = Make(1, 0, 0, 1, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 1, 1);

      Point point = matrix * new Point { X = 1, Y = 2, Z = 3 };

      // Traced: x' = 1 + 1 = 2, y' = 2, z' = 3 and w = 3 + 1 = 4, so dividing by w gives (0.5,
      // 0.5, 0.75).
      Assert.True(point.IsEqualTo(new Point { X = 0.5, Y = 0.5, Z = 0.75 }));
    }

    [Fact]
    public void Transpose_and_coordinate_system_give_back_the_axes()
    {
      var matrix = new Matrix().SetCoordinateSystem(new Point { X = 4 }, new Vector { Y = 1 }, new Vector { X = -1 }, new Vector { Z = 1 });

      // After the transpose, row 0 of the original, (0, -1, 0, 4), becomes column 0, which gives
      // the new x axis (0, -1, 0) and puts the 4 at [3, 0], while the origin column becomes zero.
      matrix.Transpose().GetCoordinateSystem(out Point origin, out Vector xAxis, out Vector yAxis, out Vector zAxis);

      Assert.True(origin.IsEqualTo(new Point()));
      Assert.True(xAxis.IsEqualTo(new Vector { Y = -1 }));
      Assert.True(yAxis.IsEqualTo(new Vector { X = 1 }));
      Assert.Equal(4, matrix.Transpose()[3, 0]);
    }

    [Fact]
    public void Vectors_and_points_rotate_counter_clockwise_about_the_axis()
    {
      // A quarter turn about +Z takes x to y and keeps z; the axis has length 3, so only its
      // direction counts.
      Vector rotated = new Vector { X = 1, Z = 2 }.RotateBy(new Vector { Z = 3 }, Math.PI / 2);
      // Half a turn of (2, 1) about the centre (1, 1) lands at (0, 1).
      Point point = new Point { X = 2, Y = 1 }.RotateBy(new Vector { Z = 1 }, new Point { X = 1, Y = 1 }, Math.PI);

      Assert.True(rotated.IsEqualTo(new Vector { Y = 1, Z = 2 }));
      Assert.True(point.IsEqualTo(new Point { X = 0, Y = 1 }));
    }

    [Fact]
    public void Opposite_vectors_are_parallel_and_a_zero_vector_is_parallel_to_nothing()
    {
      Assert.True(new Vector { X = 1, Y = 1 }.IsParallelTo(new Vector { X = -2, Y = -2 }));
      Assert.False(new Vector { X = 1 }.IsParallelTo(new Vector { X = 1, Y = 0.1 }));
      // A zero vector has no direction, so it is parallel to nothing, not even itself.
      Assert.False(new Vector().IsParallelTo(new Vector()));
      Assert.False(new Vector { X = 1 }.IsParallelTo(new Vector()));
    }

    [Fact]
    public void A_unit_vector_ignores_a_value_that_is_not_unit_length()
    {
      var vector = new Vector { X = 1 };
      UnitVector unit = vector.AsUnitVector();

      // (2, 0, 0) is not unit length, so SetValue leaves the vector alone; the next step shows
      // that a unit value does write through to the original Vector.
      unit.SetValue(new Vector { X = 2 });
      Assert.True(vector.IsEqualTo(new Vector { X = 1 }));

      unit.SetValue(new Vector { X = 0.6, Y = 0.8 });
      Assert.True(vector.IsEqualTo(new Vector { X = 0.6, Y = 0.8 }));
      Assert.Null(new Vector { X = 2 }.AsUnitVector());
    }

    [Fact]
    public void Tolerance_tests_use_one_millionth()
    {
      // 1e-7 is inside the tolerance and 1e-5 is outside it; IsPositive needs more than the
      // tolerance above zero.
      Assert.True(1.0000001.IsAlmostEqualTo(1));
      Assert.False(1.00001.IsAlmostEqualTo(1));
      Assert.True(1e-7.IsZero());
      Assert.False(1e-7.IsPositive());
      Assert.True((-1e-5).IsNegative());
    }
  }
}
