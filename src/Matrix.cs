/*
 * Represents a 4x4 double-precision transform. Columns 0 to 2 hold the x, y and z axes, column 3
 * holds the translation, and row 3 is the projective row, which is (0, 0, 0, 1) for affine
 * transforms. Points are applied as column vectors, so a product of transforms applies its right
 * operand first. A new instance is the identity, and entries are read and written through the
 * indexer, the axis properties, the flat 16-cell arrays or the coordinate-system methods. Inverse
 * uses cofactors for affine matrices and otherwise falls back to Gauss-Jordan elimination with row
 * pivoting, using the private pivot helpers.
 */
using System;
namespace InventorToRFA
{
  [Serializable]
  public class Matrix
  {
    /// <summary>
    /// Absolute tolerance applied to each entry by IsIdentityMatrix, by the affine test in Inverse
    /// and when skipping near-zero eliminations; it is not scaled to the size of the entries.
    /// </summary>
    public static readonly double KEpsilon = 1e-10;
    /// <summary>
    /// Stored as [row, col]; the initializer gives every instance its own array, so copies never
    /// share storage.
    /// </summary>
    private double[,] _entry = new double[4, 4];
    public Matrix()
    {
      this.SetToIdentity();
    }
    /// <summary>
    /// The field initializer has already allocated a fresh array and MakeEqualTo fills it value by
    /// value, so later edits to either matrix do not affect the other.
    /// </summary>
    public Matrix(Matrix m)
    {
      this.MakeEqualTo(m);
    }
    /// <summary>
    /// Checks all 16 entries, bottom row included, against 1 on the diagonal and 0 elsewhere; a
    /// diagonal of 1.00000000005 still counts as identity.
    /// </summary>
    public bool IsIdentityMatrix()
    {
      for (int row = 0; row < 4; ++row)
      {
        for (int col = 0; col < 4; ++col)
        {
          double expected = row != col ? 0.0 : 1.0;
          if (Math.Abs(this._entry[row, col] - expected) > Matrix.KEpsilon)
            return false;
        }
      }
      return true;
    }
    public void MakeEqualTo(Matrix src)
    {
      for (int row = 0; row < 4; ++row)
      {
        for (int col = 0; col < 4; ++col)
          this._entry[row, col] = src._entry[row, col];
      }
    }
    /// <summary>
    /// Does no range check of its own; indices outside 0 to 3 throw IndexOutOfRangeException from
    /// the array.
    /// </summary>
    public double this[int row, int col]
    {
      get => this._entry[row, col];
      set => this._entry[row, col] = value;
    }
    /// <summary>
    /// The x axis is column 0, rows 0 to 2; the getter returns a new Vector, so changing that
    /// Vector does not change the matrix, and the setter leaves row 3 untouched.
    /// </summary>
    public Vector Vx
    {
      get
      {
        return new Vector()
        {
          X = this._entry[0, 0],
          Y = this._entry[1, 0],
          Z = this._entry[2, 0]
        };
      }
      set
      {
        this._entry[0, 0] = value.X;
        this._entry[1, 0] = value.Y;
        this._entry[2, 0] = value.Z;
      }
    }
    public Vector Vy
    {
      get
      {
        return new Vector()
        {
          X = this._entry[0, 1],
          Y = this._entry[1, 1],
          Z = this._entry[2, 1]
        };
      }
      set
      {
        this._entry[0, 1] = value.X;
        this._entry[1, 1] = value.Y;
        this._entry[2, 1] = value.Z;
      }
    }
    public Vector Vz
    {
      get
      {
        return new Vector()
        {
          X = this._entry[0, 2],
          Y = this._entry[1, 2],
          Z = this._entry[2, 2]
        };
      }
      set
      {
        this._entry[0, 2] = value.X;
        this._entry[1, 2] = value.Y;
        this._entry[2, 2] = value.Z;
      }
    }
    /// <summary>
    /// Column 3, rows 0 to 2; with an identity upper block, a translation of (5, 0, 0) moves the
    /// point (1, 2, 3) to (6, 2, 3).
    /// </summary>
    public Vector Translation
    {
      get
      {
        return new Vector()
        {
          X = this._entry[0, 3],
          Y = this._entry[1, 3],
          Z = this._entry[2, 3]
        };
      }
      set
      {
        this._entry[0, 3] = value.X;
        this._entry[1, 3] = value.Y;
        this._entry[2, 3] = value.Z;
      }
    }
    /// <summary>
    /// Flattens row by row: entry [row, col] goes to cells[row * 4 + col], so the translation
    /// entries [0,3], [1,3] and [2,3] land at indices 3, 7 and 11.
    /// </summary>
    public void GetMatrixData(out double[] cells)
    {
      cells = new double[16];
      for (int row = 0; row < 4; ++row)
      {
        for (int col = 0; col < 4; ++col)
          cells[row * 4 + col] = this._entry[row, col];
      }
    }
    /// <summary>
    /// Reads the same row-major layout; the array needs at least 16 values or the loop throws
    /// IndexOutOfRangeException, and any values past 16 are ignored.
    /// </summary>
    public void PutMatrixData(double[] cells)
    {
      for (int row = 0; row < 4; ++row)
      {
        for (int col = 0; col < 4; ++col)
          this._entry[row, col] = cells[row * 4 + col];
      }
    }
    /// <summary>
    /// Computes result[i, j] as the sum over k of m1[i, k] * m2[k, j], written out for all 16
    /// entries into a new matrix. Neither operand is written, so m * m reads consistent values.
    /// </summary>
    public static Matrix operator *(Matrix m1, Matrix m2)
    {
      Matrix matrix = new Matrix();
      matrix._entry[0, 0] = m1._entry[0, 0] * m2._entry[0, 0] + m1._entry[0, 1] * m2._entry[1, 0] + m1._entry[0, 2] * m2._entry[2, 0] + m1._entry[0, 3] * m2._entry[3, 0];
      matrix._entry[0, 1] = m1._entry[0, 0] * m2._entry[0, 1] + m1._entry[0, 1] * m2._entry[1, 1] + m1._entry[0, 2] * m2._entry[2, 1] + m1._entry[0, 3] * m2._entry[3, 1];
      matrix._entry[0, 2] = m1._entry[0, 0] * m2._entry[0, 2] + m1._entry[0, 1] * m2._entry[1, 2] + m1._entry[0, 2] * m2._entry[2, 2] + m1._entry[0, 3] * m2._entry[3, 2];
      matrix._entry[0, 3] = m1._entry[0, 0] * m2._entry[0, 3] + m1._entry[0, 1] * m2._entry[1, 3] + m1._entry[0, 2] * m2._entry[2, 3] + m1._entry[0, 3] * m2._entry[3, 3];
      matrix._entry[1, 0] = m1._entry[1, 0] * m2._entry[0, 0] + m1._entry[1, 1] * m2._entry[1, 0] + m1._entry[1, 2] * m2._entry[2, 0] + m1._entry[1, 3] * m2._entry[3, 0];
      matrix._entry[1, 1] = m1._entry[1, 0] * m2._entry[0, 1] + m1._entry[1, 1] * m2._entry[1, 1] + m1._entry[1, 2] * m2._entry[2, 1] + m1._entry[1, 3] * m2._entry[3, 1];
      matrix._entry[1, 2] = m1._entry[1, 0] * m2._entry[0, 2] + m1._entry[1, 1] * m2._entry[1, 2] + m1._entry[1, 2] * m2._entry[2, 2] + m1._entry[1, 3] * m2._entry[3, 2];
      matrix._entry[1, 3] = m1._entry[1, 0] * m2._entry[0, 3] + m1._entry[1, 1] * m2._entry[1, 3] + m1._entry[1, 2] * m2._entry[2, 3] + m1._entry[1, 3] * m2._entry[3, 3];
      matrix._entry[2, 0] = m1._entry[2, 0] * m2._entry[0, 0] + m1._entry[2, 1] * m2._entry[1, 0] + m1._entry[2, 2] * m2._entry[2, 0] + m1._entry[2, 3] * m2._entry[3, 0];
      matrix._entry[2, 1] = m1._entry[2, 0] * m2._entry[0, 1] + m1._entry[2, 1] * m2._entry[1, 1] + m1._entry[2, 2] * m2._entry[2, 1] + m1._entry[2, 3] * m2._entry[3, 1];
      matrix._entry[2, 2] = m1._entry[2, 0] * m2._entry[0, 2] + m1._entry[2, 1] * m2._entry[1, 2] + m1._entry[2, 2] * m2._entry[2, 2] + m1._entry[2, 3] * m2._entry[3, 2];
      matrix._entry[2, 3] = m1._entry[2, 0] * m2._entry[0, 3] + m1._entry[2, 1] * m2._entry[1, 3] + m1._entry[2, 2] * m2._entry[2, 3] + m1._entry[2, 3] * m2._entry[3, 3];
      matrix._entry[3, 0] = m1._entry[3, 0] * m2._entry[0, 0] + m1._entry[3, 1] * m2._entry[1, 0] + m1._entry[3, 2] * m2._entry[2, 0] + m1._entry[3, 3] * m2._entry[3, 0];
      matrix._entry[3, 1] = m1._entry[3, 0] * m2._entry[0, 1] + m1._entry[3, 1] * m2._entry[1, 1] + m1._entry[3, 2] * m2._entry[2, 1] + m1._entry[3, 3] * m2._entry[3, 1];
      matrix._entry[3, 2] = m1._entry[3, 0] * m2._entry[0, 2] + m1._entry[3, 1] * m2._entry[1, 2] + m1._entry[3, 2] * m2._entry[2, 2] + m1._entry[3, 3] * m2._entry[3, 2];
      matrix._entry[3, 3] = m1._entry[3, 0] * m2._entry[0, 3] + m1._entry[3, 1] * m2._entry[1, 3] + m1._entry[3, 2] * m2._entry[2, 3] + m1._entry[3, 3] * m2._entry[3, 3];
      return matrix;
    }
    /// <summary>
    /// With column-vector points, leftSide * this applies this first and then leftSide, while
    /// PostMultiplyBy applies rightSide first; neither method changes this.
    /// </summary>
    public Matrix PreMultiplyBy(Matrix leftSide) => leftSide * this;
    public Matrix PostMultiplyBy(Matrix rightSide) => this * rightSide;
    public Matrix Inverse()
    {
      Matrix matrix = new Matrix();
      // Affine fast path, taken when the bottom row is (0, 0, 0, 1) within KEpsilon, so only the
      // upper 3x3 block and the translation need inverting.
      if (Math.Abs(this._entry[3, 0]) <= Matrix.KEpsilon && Math.Abs(this._entry[3, 1]) <= Matrix.KEpsilon && Math.Abs(this._entry[3, 2]) <= Matrix.KEpsilon && Math.Abs(1.0 - this._entry[3, 3]) <= Matrix.KEpsilon)
      {
        // minors[i, j] holds the 2x2 minor of entry [i, j] of the upper 3x3 block; for example,
        // minors[0, 0] comes from deleting row 0 and column 0.
        double[,] minors = new double[3, 3];
        minors[0, 0] = this._entry[1, 1] * this._entry[2, 2] - this._entry[1, 2] * this._entry[2, 1];
        minors[1, 0] = this._entry[0, 1] * this._entry[2, 2] - this._entry[0, 2] * this._entry[2, 1];
        minors[2, 0] = this._entry[0, 1] * this._entry[1, 2] - this._entry[0, 2] * this._entry[1, 1];
        minors[0, 1] = this._entry[1, 0] * this._entry[2, 2] - this._entry[1, 2] * this._entry[2, 0];
        minors[1, 1] = this._entry[0, 0] * this._entry[2, 2] - this._entry[0, 2] * this._entry[2, 0];
        minors[2, 1] = this._entry[0, 0] * this._entry[1, 2] - this._entry[0, 2] * this._entry[1, 0];
        minors[0, 2] = this._entry[1, 0] * this._entry[2, 1] - this._entry[1, 1] * this._entry[2, 0];
        minors[1, 2] = this._entry[0, 0] * this._entry[2, 1] - this._entry[0, 1] * this._entry[2, 0];
        minors[2, 2] = this._entry[0, 0] * this._entry[1, 1] - this._entry[0, 1] * this._entry[1, 0];
        // Laplace expansion down column 0, using the alternating cofactor signs.
        double determinant = this._entry[0, 0] * minors[0, 0] - this._entry[1, 0] * minors[1, 0] + this._entry[2, 0] * minors[2, 0];
        double inverseDeterminant = 1.0 / determinant;
        // Each inverse entry [i, j] is the cofactor of [j, i] divided by the determinant, i.e. the
        // transposed adjugate; the sign flips where i + j is odd.
        matrix._entry[0, 0] = minors[0, 0] * inverseDeterminant;
        matrix._entry[0, 1] = -minors[1, 0] * inverseDeterminant;
        matrix._entry[0, 2] = minors[2, 0] * inverseDeterminant;
        // The inverse translation is minus the inverted 3x3 block times the old translation; a
        // pure translation by (5, 0, 0) gives (-5, 0, 0).
        matrix._entry[0, 3] = (-this._entry[0, 3] * minors[0, 0] + this._entry[1, 3] * minors[1, 0] - this._entry[2, 3] * minors[2, 0]) * inverseDeterminant;
        matrix._entry[1, 0] = -minors[0, 1] * inverseDeterminant;
        matrix._entry[1, 1] = minors[1, 1] * inverseDeterminant;
        matrix._entry[1, 2] = -minors[2, 1] * inverseDeterminant;
        matrix._entry[1, 3] = (this._entry[0, 3] * minors[0, 1] - this._entry[1, 3] * minors[1, 1] + this._entry[2, 3] * minors[2, 1]) * inverseDeterminant;
        matrix._entry[2, 0] = minors[0, 2] * inverseDeterminant;
        matrix._entry[2, 1] = -minors[1, 2] * inverseDeterminant;
        matrix._entry[2, 2] = minors[2, 2] * inverseDeterminant;
        matrix._entry[2, 3] = (-this._entry[0, 3] * minors[0, 2] + this._entry[1, 3] * minors[1, 2] - this._entry[2, 3] * minors[2, 2]) * inverseDeterminant;
        // The bottom row is written as exact (0, 0, 0, 1) rather than carrying over the small
        // deviations the affine test allowed.
        matrix._entry[3, 0] = 0.0;
        matrix._entry[3, 1] = 0.0;
        matrix._entry[3, 2] = 0.0;
        matrix._entry[3, 3] = 1.0;
      }
      else
      {
        // General path: Gauss-Jordan elimination on a scratch copy, with every row operation
        // mirrored on matrix, which starts as identity and ends as the inverse. row and col
        // advance together, so each step works on a diagonal entry.
        Matrix work = new Matrix(this);
        int row = 0;
        for (int col = 0; row <= 3; ++row, ++col)
        {
          // Partial pivoting moves up the row, at or below col, with the largest absolute value in
          // this column, in both matrices, to avoid dividing by a tiny pivot.
          work.Pivot(col, matrix);
          double scale = 1.0 / work._entry[row, col];
          // The pivot entry itself is neither rescaled nor cleared from other rows, because later
          // steps only read columns after col in work.
          for (int column = col + 1; column <= 3; ++column)
          {
            work._entry[row, column] *= scale;
          }
          for (int column = 0; column <= 3; ++column)
          {
            matrix._entry[row, column] *= scale;
          }
          for (int otherRow = 0; otherRow <= 3; ++otherRow)
          {
            // Rows whose entry in the pivot column is already within KEpsilon of zero are skipped.
            // work[otherRow, col] feeds both inner loops and stays unchanged between them because
            // the first loop starts at col + 1.
            if (otherRow != row && Math.Abs(work._entry[otherRow, col]) > Matrix.KEpsilon)
            {
              for (int column = col + 1; column <= 3; ++column)
              {
                work._entry[otherRow, column] -= work._entry[otherRow, col] * work._entry[row, column];
              }
              for (int column = 0; column <= 3; ++column)
              {
                matrix._entry[otherRow, column] -= work._entry[otherRow, col] * matrix._entry[row, column];
              }
            }
          }
        }
      }
      return matrix;
    }
    /// <summary>
    /// Swaps [i, j] with [j, i] for every entry, bottom row included.
    /// </summary>
    public Matrix Transpose()
    {
      Matrix matrix = new Matrix();
      matrix._entry[0, 0] = this._entry[0, 0];
      matrix._entry[0, 1] = this._entry[1, 0];
      matrix._entry[0, 2] = this._entry[2, 0];
      matrix._entry[0, 3] = this._entry[3, 0];
      matrix._entry[1, 0] = this._entry[0, 1];
      matrix._entry[1, 1] = this._entry[1, 1];
      matrix._entry[1, 2] = this._entry[2, 1];
      matrix._entry[1, 3] = this._entry[3, 1];
      matrix._entry[2, 0] = this._entry[0, 2];
      matrix._entry[2, 1] = this._entry[1, 2];
      matrix._entry[2, 2] = this._entry[2, 2];
      matrix._entry[2, 3] = this._entry[3, 2];
      matrix._entry[3, 0] = this._entry[0, 3];
      matrix._entry[3, 1] = this._entry[1, 3];
      matrix._entry[3, 2] = this._entry[2, 3];
      matrix._entry[3, 3] = this._entry[3, 3];
      return matrix;
    }
    /// <summary>
    /// Compares rows 0 to 2 of each column with Vector.IsEqualTo, so the bottom row is ignored, and
    /// stops at the first column that differs.
    /// </summary>
    public bool IsEqualTo(Matrix m)
    {
      Vector thisColumn = new Vector();
      Vector otherColumn = new Vector();
      bool isEqual = true;
      for (int col = 0; col < 4 && isEqual; ++col)
      {
        thisColumn.X = this._entry[0, col];
        thisColumn.Y = this._entry[1, col];
        thisColumn.Z = this._entry[2, col];
        otherColumn.X = m._entry[0, col];
        otherColumn.Y = m._entry[1, col];
        otherColumn.Z = m._entry[2, col];
        isEqual = thisColumn.IsEqualTo(otherColumn);
      }
      return isEqual;
    }
    /// <summary>
    /// Places the axes as columns 0 to 2 and the origin as column 3, with bottom row (0, 0, 0, 1).
    /// Every entry of the copy is overwritten, so the result does not depend on this matrix's
    /// values, and this is left unmodified. The axes are stored exactly as given, with no
    /// normalizing.
    /// </summary>
    public Matrix SetCoordinateSystem(Point origin, Vector xAxis, Vector yAxis, Vector zAxis)
    {
      Matrix result = new Matrix(this);
      result._entry[3, 3] = 1.0;
      result._entry[3, 0] = result._entry[3, 1] = result._entry[3, 2] = 0.0;
      result._entry[0, 0] = xAxis.X;
      result._entry[1, 0] = xAxis.Y;
      result._entry[2, 0] = xAxis.Z;
      result._entry[0, 1] = yAxis.X;
      result._entry[1, 1] = yAxis.Y;
      result._entry[2, 1] = yAxis.Z;
      result._entry[0, 2] = zAxis.X;
      result._entry[1, 2] = zAxis.Y;
      result._entry[2, 2] = zAxis.Z;
      result._entry[0, 3] = origin.X;
      result._entry[1, 3] = origin.Y;
      result._entry[2, 3] = origin.Z;
      return result;
    }
    /// <summary>
    /// Reverse of SetCoordinateSystem: columns 0 to 2 come back as axes and column 3 as the origin,
    /// and the bottom row is not read.
    /// </summary>
    public void GetCoordinateSystem(
      out Point origin,
      out Vector xAxis,
      out Vector yAxis,
      out Vector zAxis)
    {
      origin = new Point()
      {
        X = this._entry[0, 3],
        Y = this._entry[1, 3],
        Z = this._entry[2, 3]
      };
      xAxis = new Vector()
      {
        X = this._entry[0, 0],
        Y = this._entry[1, 0],
        Z = this._entry[2, 0]
      };
      yAxis = new Vector()
      {
        X = this._entry[0, 1],
        Y = this._entry[1, 1],
        Z = this._entry[2, 1]
      };
      zAxis = new Vector()
      {
        X = this._entry[0, 2],
        Y = this._entry[1, 2],
        Z = this._entry[2, 2]
      };
    }
    private void SetToIdentity()
    {
      this._entry[0, 0] = 1.0;
      this._entry[0, 1] = 0.0;
      this._entry[0, 2] = 0.0;
      this._entry[0, 3] = 0.0;
      this._entry[1, 0] = 0.0;
      this._entry[1, 1] = 1.0;
      this._entry[1, 2] = 0.0;
      this._entry[1, 3] = 0.0;
      this._entry[2, 0] = 0.0;
      this._entry[2, 1] = 0.0;
      this._entry[2, 2] = 1.0;
      this._entry[2, 3] = 0.0;
      this._entry[3, 0] = 0.0;
      this._entry[3, 1] = 0.0;
      this._entry[3, 2] = 0.0;
      this._entry[3, 3] = 1.0;
    }
    private void Pivot(int col, Matrix invMat) => this.SwapRows(col, this.PivotIndex(col), invMat);
    /// <summary>
    /// Searches only rows col to 3, since earlier rows already hold their pivots; ties keep the
    /// earlier row, and if all candidates are zero, col itself is returned.
    /// </summary>
    private int PivotIndex(int col)
    {
      int pivotRow = col;
      for (int row = col + 1; row < 4; ++row)
      {
        if (Math.Abs(this._entry[row, col]) > Math.Abs(this._entry[pivotRow, col]))
          pivotRow = row;
      }
      return pivotRow;
    }
    /// <summary>
    /// Swaps the two rows in this and in invMat together, so the inverse being built stays in step
    /// with the working matrix; equal indices return at once.
    /// </summary>
    private void SwapRows(int row1, int row2, Matrix invMat)
    {
      if (row1 == row2)
        return;
      double[] row1Values = new double[4];
      double[] invRow1Values = new double[4];
      for (int col = 0; col < 4; ++col)
      {
        row1Values[col] = this._entry[row1, col];
        invRow1Values[col] = invMat._entry[row1, col];
      }
      for (int col = 0; col < 4; ++col)
      {
        this._entry[row1, col] = this._entry[row2, col];
        invMat._entry[row1, col] = invMat._entry[row2, col];
      }
      for (int col = 0; col < 4; ++col)
      {
        this._entry[row2, col] = row1Values[col];
        invMat._entry[row2, col] = invRow1Values[col];
      }
    }
  }
}
