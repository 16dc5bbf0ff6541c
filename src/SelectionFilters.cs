using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI.Selection;

namespace Dravora
{
    /// <summary>
    /// Lets only topography surfaces be picked.
    /// </summary>
    public class TopographySelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is TopographySurface;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }

    /// <summary>
    /// Lets only model curves (lines, arcs, splines, ellipses and other model curves) be picked.
    /// </summary>
    public class ModelLinesSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is ModelCurve;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
