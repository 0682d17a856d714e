/*
 * Turns exported points and vectors into Revit XYZ values by copying X, Y and Z through the
 * injected IRevitObjectFactory. No unit conversion or normalisation happens on the way.
 */
using Autodesk.Revit.DB;

namespace InventorToRFA.Utils
{
    /// <summary>
    /// Creates XYZ instances from points and vectors.
    /// </summary>
    internal class XYZCreator : IXYZCreator
    {
        private readonly IRevitObjectFactory _revitObjectFactory;

        public XYZCreator(IRevitObjectFactory revitObjectFactory)
        {
            _revitObjectFactory = revitObjectFactory;
        }

        public XYZ Create(Point point)
        {
            return _revitObjectFactory.NewXYZ(point.X, point.Y, point.Z);
        }

        public XYZ Create(Vector vector)
        {
            return _revitObjectFactory.NewXYZ(vector.X, vector.Y, vector.Z);
        }
    }
}
