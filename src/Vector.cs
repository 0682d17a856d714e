/*
 * Provides a small mutable 3D vector, with dot and cross products, normalization, tolerance-based
 * comparisons, axis rotation and multiplication by a Matrix. Every operation returns a new Vector
 * except SetValue on UnitVector, which writes into the vector it wraps. UnitVector holds a
 * reference to the Vector it was built from rather than a copy, so changes through either one are
 * seen by both.
 */
using System;

using Autodesk.Revit.DB;

namespace InventorToRFA
{
    /// <summary>
    /// Represents a mathematical vector.
    /// </summary>
    public class Vector
    {
        /// <summary>
        /// Gets or sets the X component.
        /// </summary>
        public double X { get; set; }
        /// <summary>
        /// Gets or sets the Y component.
        /// </summary>
        public double Y { get; set; }
        /// <summary>
        /// Gets or sets the Z component.
        /// </summary>
        public double Z { get; set; }


        /// <summary>
        /// Multiply a vector by a Matrix.
        /// </summary>
        public static Vector operator *(Matrix m, Vector v)
        {
            // Only entries [0..2, 0..2] of the matrix are read, so any further rows or columns
            // have no effect. For example, [[0,-1,0],[1,0,0],[0,0,1]] times (1,0,0) gives (0,1,0).
            Vector result = new Vector();
            result.X = m[0, 0] * v.X + m[0, 1] * v.Y + m[0, 2] * v.Z;
            result.Y = m[1, 0] * v.X + m[1, 1] * v.Y + m[1, 2] * v.Z;
            result.Z = m[2, 0] * v.X + m[2, 1] * v.Y + m[2, 2] * v.Z;

            return result;
        }

        /// <summary>
        /// Gets the length of this vector as a double value.
        /// </summary>
        /// <returns>The length of this vector.</returns>
        public double Length()
        {
            return Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        /// <summary>
        /// Determines if this vector is a unit vector.
        /// </summary>
        /// <returns>True if it is unit vector, false otherwise.</returns>
        public bool IsUnitVector()
        {
            // The length is compared with 1 within the tolerance of IsAlmostEqualTo, so (0.6, 0.8,
            // 0) counts as a unit vector.
            return Length().IsAlmostEqualTo(1);
        }

        /// <summary>
        /// Determines if the vector is a zero vector with testing it's component X, Y and Z is 0..
        /// </summary>
        /// <returns>True if it is zero vector, false otherwise.</returns>
        public bool IsZeroVector()
        {
            return X.IsZero() && Y.IsZero() && Z.IsZero();
        }

        /// <summary>
        /// Determines if each component can be considered equal within tolerance to corresponding component of v.
        /// </summary>
        /// <param name="v">The vector of interest.</param>
        /// <returns>True if both vectors are equal, false otherwise.</returns>
        public bool IsEqualTo(Vector v)
        {
            if (v == null)
                return false;

            return X.IsAlmostEqualTo(v.X) && Y.IsAlmostEqualTo(v.Y) && Z.IsAlmostEqualTo(v.Z);
        }

        /// <summary>
        /// Determines if this vector is parallel to the specified vector.
        /// </summary>
        /// <param name="v">The vector of interest.</param>
        /// <returns>True if both vectors are paralled , false otherwise.</returns>
        public bool IsParallelTo(Vector v)
        {
            if (v == null)
                return false;

            // A zero vector has no direction, so it is never parallel to anything, including
            // another zero vector.
            if (IsZeroVector() || v.IsZeroVector())
                return false;

            var u1 = Normalize();
            var u2 = v.Normalize();
            // Opposite directions count as parallel: for (1,0,0) and (-2,0,0), u2 becomes
            // (-1,0,0), is flipped to (1,0,0), and the difference is zero.
            if (u1.DotProduct(u2) < 0)
                u2 = u2.ScaleBy(-1.0);
            var diff = u1.Minus(u2);
            return diff.IsZeroVector();
        }

        /// <summary>
        /// Get normalized this vector.
        /// </summary>
        /// <returns>A new normalized this vector, or a zero vector if original vector is a zero vector.</returns>
        public Vector Normalize()
        {
            // Returning zero here avoids dividing by a zero length.
            if (IsZeroVector())
                return new Vector() {X = 0, Y = 0, Z = 0};

            var len = Math.Sqrt(X*X + Y*Y + Z*Z);            
            return new Vector() { X = X / len, Y = Y / len, Z = Z / len };
        }

        /// <summary>
        /// Returns a new vector which has each component of self multiplied by d.
        /// </summary>
        /// <param name="d">Scalar factor.</param>
        /// <returns>A new vector which has each component of self multiplied by d.</returns>
        public Vector ScaleBy(double d)
        {
            return new Vector() { X = X * d, Y = Y * d, Z = Z * d };
        }

        /// <summary>
        /// Returns a new vector which has each component of the sum of self and v.
        /// </summary>
        /// <param name="v">The vector of interest.</param>
        /// <returns>A new vector which has each component of the sum of self and v.</returns>
        public Vector Add(Vector v)
        {
            return new Vector() { X = X + v.X, Y = Y + v.Y, Z = Z + v.Z };
        }

        /// <summary>
        /// Returns a new vector which has each component of the difference of self and v.
        /// </summary>
        /// <param name="v">The vector of interest.</param>
        /// <returns>A new vector which has each component of the difference of self and v.</returns>
        public Vector Minus(Vector v)
        {
            return new Vector() { X = X - v.X, Y = Y - v.Y, Z = Z - v.Z };
        }

        /// <summary>
        /// Computes the dot product.
        /// </summary>
        /// <param name="v">The vector of interest.</param>
        /// <returns>The dot product.</returns>
        public double DotProduct(Vector v)
        {
            return X * v.X + Y * v.Y + Z * v.Z;
        }

        /// <summary>
        /// Computes the cross product.
        /// </summary>
        /// <param name="v">The vector of interest.</param>
        /// <returns>The requested cross product.</returns>
        public Vector CrossProduct(Vector v)
        {
            // The right-handed cross product: (1,0,0) × (0,1,0) gives (0,0,1).
            return new Vector() { X = Y * v.Z - Z * v.Y, Y = Z * v.X - X * v.Z, Z = X * v.Y - Y * v.X };
        }

        /// <summary>
        /// Rotation the vector around a specified axis for a specified angle,
        /// all the angles are specified in radians.
        /// </summary>
        /// <param name="axis">The vector of interest.</param>
        /// <param name="angle">The specified angle.</param>
        /// <returns></returns>
        public Vector RotateBy(Vector axis, double angle)
        {
            // The rotation splits this vector into its projection on the unit axis, which stays
            // fixed, and the remainder perpendicular to the axis. The remainder is rotated in its
            // plane using the axis × remainder direction, and the projection is added back.
            var unitAxis = axis.Normalize();
            Vector vProjection = unitAxis.ScaleBy(unitAxis.DotProduct(this));
            Vector vPerpendicular = this.Minus(vProjection);
            Vector vPerpendicularTurned = unitAxis.CrossProduct(vPerpendicular);
            // For (1,0,0) about axis (0,0,1) by π/2, the projection is 0, the remainder is (1,0,0)
            // and the cross term is (0,1,0). The result is (0,1,0), so a positive angle turns
            // counter-clockwise when looking down the axis.
            Vector vRotPerpendicular = vPerpendicular.ScaleBy(Math.Cos(angle)).Add(vPerpendicularTurned.ScaleBy(Math.Sin(angle)));
            return vRotPerpendicular.Add(vProjection);
        }

        /// <summary>
        /// Transform a vector by a matrix.
        /// </summary>
        /// <param name="leftSide">The left side of multiplication for the vector, cannot be null.</param>
        /// <returns>The transformed vector.</returns>
        public Vector TransformBy(Matrix leftSide)
        {
            return leftSide * this;
        }

        /// <summary>
        /// Transform the vector to a UnitVector instance if the vector is a unit vector.
        /// </summary>
        /// <returns>The UnitVector instance, null if it is not a unit vector.</returns>
        public UnitVector AsUnitVector()
        {
            if (!this.IsUnitVector())
                return null;

            // The UnitVector wraps this very instance, so later changes to this Vector also change
            // the UnitVector.
            return new UnitVector(this);
        }

        public override string ToString()
        {
            // string.Format uses the current culture, so in a culture with "," as decimal
            // separator the text reads "Vector(0,5, 1, 0)".
            return string.Format("Vector({0}, {1}, {2})", X, Y, Z);
        }
    }

    /// <summary>
    /// Represents a unit vector.
    /// </summary>
    public class UnitVector
    {
        /// <summary>
        /// The unit vector instance.
        /// </summary>
        private readonly Vector _vector;

        /// <summary>
        /// Constructor for UnitVector.
        /// </summary>
        /// <param name="vector">The vector of interest.</param>
        public UnitVector(Vector vector)
        {
            // The vector is stored by reference and its length is not checked here; only
            // AsUnitVector checks it before wrapping.
            _vector = vector;
        }

        /// <summary>
        /// Transform the vector by a matrix.
        /// </summary>
        /// <param name="leftSide">The left side of multiplication for the vector, cannot be null.</param>
        /// <returns>The transformed vector.</returns>
        public Vector TransformBy(Matrix leftSide)
        {
            return _vector.TransformBy(leftSide);
        }

        public void SetValue(Vector vector)
        {
            // A value that is not unit length within tolerance is ignored without any error. An
            // accepted value is copied into the wrapped Vector, which also changes the caller's
            // original instance.
            if (vector.IsUnitVector())
            {
                _vector.X = vector.X;
                _vector.Y = vector.Y;
                _vector.Z = vector.Z;
            }
        }
    }
}
