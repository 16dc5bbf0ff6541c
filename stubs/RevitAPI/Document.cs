// Stand-in for Revit's document and elements (Revit cannot be had here). A document is opened
// from a plain-text model, one element a line, ids given in line order from 1; coordinates in feet:
//   units DUT_MILLIMETERS            the model's length display unit (default DUT_DECIMAL_FEET)
//   unsaved                          the model was never saved (PathName is empty)
//   title site.rvt                   the title as Revit shows it (default: the file name without .rvt)
//   topography x,y,z x,y,z ...       a topography surface and its points
//   line x,y,z x,y,z                 a model line
//   arc x,y,z radius fromDeg toDeg   a model arc around a centre; circle x,y,z radius: a closed loop
//   ellipse x,y,z rx ry [fromDeg toDeg]   a model ellipse; without the angles a closed loop
//   spline x,y,z x,y,z ...           a model spline; curve x,y,z ...: another model curve
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB.Architecture;

namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory { INVALID, OST_Lines, OST_Topography }

    public enum UnitType { UT_Length }

    public enum DisplayUnitType
    {
        DUT_UNDEFINED, DUT_DECIMAL_FEET, DUT_FEET_FRACTIONAL_INCHES, DUT_DECIMAL_INCHES, DUT_FRACTIONAL_INCHES,
        DUT_METERS, DUT_DECIMETERS, DUT_CENTIMETERS, DUT_MILLIMETERS, DUT_METERS_CENTIMETERS
    }

    public class Rectangle { }

    public class ElementSet { }

    public class ElementId
    {
        public ElementId(int id) { IntegerValue = id; }
        public int IntegerValue { get; }
        public override string ToString() => IntegerValue.ToString();
    }

    public class Reference
    {
        public Reference(Element element) { ElementId = element.Id; }
        public ElementId ElementId { get; }
    }

    public class Location { }

    public class LocationCurve : Location
    {
        internal LocationCurve(Curve curve) { Curve = curve; }
        public Curve Curve { get; }
    }

    public class Element
    {
        public ElementId Id { get; internal set; }
        internal Document Document { get; set; }
        public virtual string Name => GetType().Name;
        public virtual Location Location => null;
        internal virtual BuiltInCategory Category => BuiltInCategory.INVALID;
    }

    public class View : Element { }

    public abstract class CurveElement : Element
    {
        protected CurveElement(Curve curve) { GeometryCurve = curve; }
        public Curve GeometryCurve { get; }
        public override Location Location => new LocationCurve(GeometryCurve);
        internal override BuiltInCategory Category => BuiltInCategory.OST_Lines;
    }

    public class ModelCurve : CurveElement { public ModelCurve(Curve curve) : base(curve) { } }
    public class ModelLine : ModelCurve { public ModelLine(Line curve) : base(curve) { } }
    public class ModelArc : ModelCurve { public ModelArc(Arc curve) : base(curve) { } }
    public class ModelEllipse : ModelCurve { public ModelEllipse(Ellipse curve) : base(curve) { } }
    public class ModelNurbSpline : ModelCurve { public ModelNurbSpline(NurbSpline curve) : base(curve) { } }

    public class FormatOptions
    {
        public DisplayUnitType DisplayUnits { get; internal set; }
    }

    public class Units
    {
        readonly FormatOptions length = new FormatOptions();
        internal Units(DisplayUnitType displayUnits) { length.DisplayUnits = displayUnits; }
        public FormatOptions GetFormatOptions(UnitType unitType) => length;
    }

    public class Document
    {
        readonly List<Element> elements = new List<Element>();
        DisplayUnitType displayUnits = DisplayUnitType.DUT_DECIMAL_FEET;
        internal readonly List<FailureMessageAccessor> Failures = new List<FailureMessageAccessor>();
        internal bool TopographyEditing;

        /// <summary>Opens the plain-text model at the path.</summary>
        public Document(string path)
        {
            PathName = Path.GetFullPath(path);
            Title = Path.GetFileNameWithoutExtension(path);
            foreach (string line in File.ReadAllLines(path))
            {
                string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0 || w[0].StartsWith("#")) continue;
                if (w[0] == "units") { displayUnits = (DisplayUnitType)Enum.Parse(typeof(DisplayUnitType), w[1]); continue; }
                if (w[0] == "unsaved") { PathName = ""; continue; }
                if (w[0] == "title") { Title = w[1]; continue; }
                XYZ[] pts = w.Skip(1).Where(s => s.Contains(",")).Select(ParsePoint).ToArray();
                double[] num = w.Skip(1).Where(s => !s.Contains(",")).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                double from = num.Length > 2 ? num[num.Length - 2] * Math.PI / 180 : 0, to = num.Length > 2 ? num[num.Length - 1] * Math.PI / 180 : 2 * Math.PI;
                switch (w[0])
                {
                    case "topography": Add(new TopographySurface(pts)); break;
                    case "line": Add(new ModelLine(new Line(pts[0], pts[1]))); break;
                    case "arc": Add(new ModelArc(new Arc(pts[0], num[0], from, to, true))); break;
                    case "circle": Add(new ModelArc(new Arc(pts[0], num[0], 0, 2 * Math.PI, false))); break;
                    case "ellipse": Add(new ModelEllipse(new Ellipse(pts[0], num[0], num[1], from, to, num.Length > 2))); break;
                    case "spline": Add(new ModelNurbSpline(new NurbSpline(pts))); break;
                    case "curve": Add(new ModelCurve(new HermiteSpline(pts))); break;
                    default: throw new InvalidDataException("Unknown model line: " + line);
                }
            }
        }

        static XYZ ParsePoint(string s)
        {
            double[] c = s.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            return new XYZ(c[0], c[1], c[2]);
        }

        void Add(Element element)
        {
            element.Id = new ElementId(elements.Count + 1);
            element.Document = this;
            elements.Add(element);
        }

        public string Title { get; }
        public string PathName { get; }
        public View ActiveView { get; } = new View { Id = new ElementId(0) };
        public IEnumerable<Element> Elements => elements;

        public Units GetUnits() => new Units(displayUnits);
        public Element GetElement(ElementId id) => elements.FirstOrDefault(e => e.Id.IntegerValue == id.IntegerValue);
        public Element GetElement(Reference reference) => GetElement(reference.ElementId);
    }

    public abstract class ElementFilter
    {
        internal abstract bool Passes(Element element);
    }

    public class ElementCategoryFilter : ElementFilter
    {
        readonly BuiltInCategory category;
        public ElementCategoryFilter(BuiltInCategory category) { this.category = category; }
        internal override bool Passes(Element element) => element.Category == category;
    }

    public class ElementClassFilter : ElementFilter
    {
        readonly Type type;
        public ElementClassFilter(Type type) { this.type = type; }
        internal override bool Passes(Element element) => type.IsInstanceOfType(element);
    }

    /// <summary>The document's elements, all of them shown in its one view, narrowed by filters.</summary>
    public class FilteredElementCollector : IEnumerable<Element>
    {
        IEnumerable<Element> elements;

        public FilteredElementCollector(Document document) { elements = document.Elements; }
        public FilteredElementCollector(Document document, ElementId viewId) : this(document) { }

        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            elements = elements.Where(filter.Passes).ToList();
            return this;
        }

        public FilteredElementCollector OfClass(Type type) => WherePasses(new ElementClassFilter(type));

        public IEnumerator<Element> GetEnumerator() => elements.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Transaction : IDisposable
    {
        public Transaction(Document document, string name) { }
        public void Start(string name) { }
        public void Commit() { }
        public void RollBack() { }
        public void Dispose() { }
    }

    public enum FailureSeverity { Warning }

    public enum FailureProcessingResult { Continue }

    public class FailureMessageAccessor
    {
        readonly string text;
        internal FailureMessageAccessor(string text) { this.text = text; }
        public FailureSeverity GetSeverity() => FailureSeverity.Warning;
        public string GetDescriptionText() => text;
    }

    public class FailuresAccessor
    {
        readonly Document document;
        internal FailuresAccessor(Document document) { this.document = document; }
        public IList<FailureMessageAccessor> GetFailureMessages() => document.Failures.ToList();
        public void DeleteWarning(FailureMessageAccessor failure) => document.Failures.Remove(failure);
    }

    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class TopographySurface : Element
    {
        readonly List<XYZ> points;

        internal TopographySurface(IEnumerable<XYZ> points) { this.points = points.ToList(); }

        internal override BuiltInCategory Category => BuiltInCategory.OST_Topography;

        public IList<XYZ> GetPoints() => points.ToList();

        /// <summary>Adds the points; one that stands on a point already there is left out with a warning.</summary>
        public void AddPoints(IList<XYZ> newPoints)
        {
            if (!Document.TopographyEditing)
                throw new InvalidOperationException("Points can only be added in a topography edit scope.");
            foreach (XYZ p in newPoints)
            {
                if (points.Any(q => Math.Abs(q.X - p.X) < 1e-6 && Math.Abs(q.Y - p.Y) < 1e-6))
                    Document.Failures.Add(new FailureMessageAccessor("A point at " + p + " stands on an existing point and was ignored."));
                else
                    points.Add(p);
            }
        }
    }

    public class TopographyEditScope : IDisposable
    {
        readonly Document document;

        public TopographyEditScope(Document document, string name) { this.document = document; }

        public ElementId Start(ElementId topographyId)
        {
            document.TopographyEditing = true;
            return topographyId;
        }

        /// <summary>Hands the warnings to the preprocessor; those it leaves are shown, as Revit does.</summary>
        public void Commit(IFailuresPreprocessor preprocessor)
        {
            preprocessor.PreprocessFailures(new FailuresAccessor(document));
            foreach (FailureMessageAccessor failure in document.Failures)
                Console.WriteLine("Warning: " + failure.GetDescriptionText());
            document.Failures.Clear();
            document.TopographyEditing = false;
        }

        /// <summary>A scope still open is cancelled: its warnings are dropped and editing ends.</summary>
        public void Dispose()
        {
            document.Failures.Clear();
            document.TopographyEditing = false;
        }
    }
}
