using Autodesk.Revit.DB;

namespace InventorToRFA.Utils
{
    /// <summary>
    /// Provides common interface to create Transform instance.
    /// </summary>
    internal interface IMatrixCreator
    {
        /// <summary>
        /// Creates a new instance of a Transform object.
        /// </summary>
        /// <param name="matrix">The matrix to create from.</param>
        /// <returns>The instance of Transform.</returns>
        Transform Create(Matrix matrix);
    }
}
