/*
 * A mutable 3D point that Matrix transforms as a column vector and that Vector offsets move;
 * TransformBy, TranslateBy and RotateBy each return a new Point and leave this one unchanged.
 */
namespace InventorToRFA
{
  public class Point
  {
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
    
    public static Point operator * (Matrix m, Point p)
    {
      Point result = new Point
      {
        X = m[0, 0]*p.X + m[0, 1]*p.Y + m[0, 2]*p.Z + m[0, 3],
        Y = m[1, 0]*p.X + m[1, 1]*p.Y + m[1, 2]*p.Z + m[1, 3],
        Z = m[2, 0]*p.X + m[2, 1]*p.Y + m[2, 2]*p.Z + m[2, 3]
      };

      // The perspective divide runs only when the bottom row is not (0, 0, 0, 1); x, y and z are
      // then divided by w, so w = 2 halves each coordinate.
      if (!m[3, 0].IsZero() ||
          !m[3, 1].IsZero() ||
          !m[3, 2].IsZero() ||
          !m[3, 3].IsAlmostEqualTo(1))
      {
        var w = m[3, 0]*p.X + m[3, 1]*p.Y + m[3, 2]*p.Z + m[3, 3];
        w = 1/w;
        result.X *= w;
        result.Y *= w;
        result.Z *= w;
      }
      
      return result;
    }

    public bool IsEqualTo(Point otherPoint)
    {
      return
        X.IsAlmostEqualTo(otherPoint.X) &&
        Y.IsAlmostEqualTo(otherPoint.Y) &&
        Z.IsAlmostEqualTo(otherPoint.Z);
    }

    public Vector VectorTo(Point otherPoint)
    {
      return new Vector
      {
        X = otherPoint.X - X,
        Y = otherPoint.Y - Y,
        Z = otherPoint.Z - Z
      };
    }

    public Point TransformBy(Matrix leftSide) => leftSide * this;

    public Point TranslateBy(Vector v)
    {
      Point p = new Point();
      p.X = X + v.X;
      p.Y = Y + v.Y;
      p.Z = Z + v.Z;
      return p;
    }

    /// <summary>
    /// Rotates about the line through center along axis: the offset from center is rotated by
    /// Vector.RotateBy and then added back to center.
    /// </summary>
    public Point RotateBy(Vector axis, Point center, double angle)
    {
      Vector v = center.VectorTo(this);
      Vector rv = v.RotateBy(axis, angle);
      return center.TranslateBy(rv);
    }

    public override string ToString()
    {
      return $"Point({X}, {Y}, {Z})";
    }
  }
}
