using Autodesk.Revit.DB;

namespace InventorToRFA.Utils
{
    /// <summary>
    /// Provides common interface to create XYZ instance.
    /// </summary>
    internal interface IXYZCreator
    {
        /// <summary>
        /// Creates a new instance of an XYZ object.
        /// </summary>
        /// <param name="point">The point to create from.</param>
        /// <returns>The instance of XYZ.</returns>
        XYZ Create(Point point);

        /// <summary>
        /// Creates a new instance of an XYZ object. 
        /// </summary>
        /// <param name="vector">The vector to create from.</param>
        /// <returns>The instance of XYZ.</returns>
        XYZ Create(Vector vector);
    }
}
