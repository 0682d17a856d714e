/*
 * Converts a Matrix into a Revit Transform by reading its origin and three axes from
 * GetCoordinateSystem and copying each component unchanged into the basis vectors and origin of a
 * new Transform from the factory. A null input and any Revit ApplicationException are both
 * reported as MatrixCreatorException.
 */
using Autodesk.Revit.DB;
using ApplicationException = Autodesk.Revit.Exceptions.ApplicationException;
using Transform = Autodesk.Revit.DB.Transform;

namespace InventorToRFA.Utils
{
    class MatrixCreator : IMatrixCreator
    {
        private readonly IRevitObjectFactory _revitObjectFactory;

        public MatrixCreator(IRevitObjectFactory revitObjectFactory)
        {
            _revitObjectFactory = revitObjectFactory;
        }

        public Transform Create(Matrix matrix)
        {
            if (matrix == null)
            {
                throw new MatrixCreatorException("MatrixCreator.Create: input is not a valid Matrix");
            }
            try
            {
                matrix.GetCoordinateSystem(out Point origin, out Vector x_axis, out Vector y_axis, out Vector z_axis);
                Transform matrix_converted = _revitObjectFactory.NewTransform();
                matrix_converted.BasisX = _revitObjectFactory.NewXYZ(x_axis.X, x_axis.Y, x_axis.Z);
                matrix_converted.BasisY = _revitObjectFactory.NewXYZ(y_axis.X, y_axis.Y, y_axis.Z);
                matrix_converted.BasisZ = _revitObjectFactory.NewXYZ(z_axis.X, z_axis.Y, z_axis.Z);
                // For example, axes (1,0,0), (0,1,0), (0,0,1) with origin (5,0,0) give no rotation
                // and a shift of 5 along X; no unit conversion is applied to any component.
                matrix_converted.Origin = _revitObjectFactory.NewXYZ(origin.X, origin.Y, origin.Z);
                return matrix_converted;
            }
            catch (ApplicationException e)
            {
                throw new MatrixCreatorException("MatrixCreator.Create Revit API failed", e);
            }
        }
    }
}
