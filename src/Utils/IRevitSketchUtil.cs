using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace InventorToRFA.Utils
{
    /// <summary>
    /// Provides interface to interact with sketch geometric elements.
    /// </summary>
    internal interface IRevitSketchUtil
    {
        /// <summary>
        /// Gets all curves of the sketch.
        /// </summary>
        /// <param name="revitSketch">The sketch element.</param>
        /// <returns>The curves of sketch.</returns>
        IEnumerable<Curve> GetSketchCurves(Sketch revitSketch);

        /// <summary>
        /// Gets all curves of the 3-dimensional path.
        /// </summary>
        /// <param name="revitPath">The 3-dimensional path.</param>
        /// <returns>The curves of 3-dimensional path.</returns>
        IEnumerable<Curve> GetPath3dCurves(Path3d revitPath);
    }
}
