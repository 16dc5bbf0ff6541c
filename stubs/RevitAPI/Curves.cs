// Stand-in for Revit's geometry classes (Revit cannot be had here): points and the curve shapes
// that a plain-text model can hold, with their length and tessellation computed for real.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.######}, {1:0.######}, {2:0.######})", X, Y, Z);
    }

    public class IntersectionResult
    {
        public double Parameter { get; internal set; }
    }

    /// <summary>A curve over the parameter range [start, end]; an unbound one is a closed loop.</summary>
    public abstract class Curve
    {
        double start, end;

        protected Curve(double start, double end, bool isBound) { this.start = start; this.end = end; IsBound = isBound; }

        public bool IsBound { get; private set; }

        protected abstract XYZ Evaluate(double parameter);

        /// <summary>How many chords the tessellation takes over the range.</summary>
        protected virtual int Segments => Math.Max(1, (int)Math.Ceiling((end - start) / (Math.PI / 36)));

        public virtual double Length
        {
            get
            {
                IList<XYZ> pts = Sample(Segments * 32);
                double length = 0;
                for (int i = 1; i < pts.Count; i++)
                    length += Distance(pts[i - 1], pts[i]);
                return length;
            }
        }

        public XYZ GetEndPoint(int index) => Evaluate(GetEndParameter(index));

        public double GetEndParameter(int index) => index == 0 ? start : end;

        public IList<XYZ> Tessellate() => Sample(Segments);

        public Curve Clone() => (Curve)MemberwiseClone();

        public void MakeBound(double startParameter, double endParameter)
        {
            start = startParameter;
            end = endParameter;
            IsBound = true;
        }

        public IntersectionResult Project(XYZ point)
        {
            int n = Segments * 32;
            double t = Enumerable.Range(0, n + 1).Select(i => ParameterAt(i, n)).OrderBy(p => Distance(Evaluate(p), point)).First();
            return new IntersectionResult { Parameter = t };
        }

        double ParameterAt(int i, int n) => start + (end - start) * i / n;

        IList<XYZ> Sample(int n) => Enumerable.Range(0, n + 1).Select(i => Evaluate(ParameterAt(i, n))).ToList();

        internal static XYZ Lerp(XYZ a, XYZ b, double f) => new XYZ(a.X + f * (b.X - a.X), a.Y + f * (b.Y - a.Y), a.Z + f * (b.Z - a.Z));

        internal static double Distance(XYZ a, XYZ b) => Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y) + (a.Z - b.Z) * (a.Z - b.Z));
    }

    public class Line : Curve
    {
        readonly XYZ p0, p1;

        public Line(XYZ p0, XYZ p1) : base(0, Distance(p0, p1), true) { this.p0 = p0; this.p1 = p1; }

        protected override int Segments => 1;

        public override double Length => Distance(p0, p1);

        protected override XYZ Evaluate(double t) => Lerp(p0, p1, Length == 0 ? 0 : t / Length);
    }

    /// <summary>An ellipse in a horizontal plane, parameter in radians; a full one is unbound.</summary>
    public class Ellipse : Curve
    {
        readonly XYZ center;
        readonly double radiusX, radiusY;

        public Ellipse(XYZ center, double radiusX, double radiusY, double start, double end, bool isBound) : base(start, end, isBound)
        {
            this.center = center;
            this.radiusX = radiusX;
            this.radiusY = radiusY;
        }

        protected override XYZ Evaluate(double t) => new XYZ(center.X + radiusX * Math.Cos(t), center.Y + radiusY * Math.Sin(t), center.Z);
    }

    public class Arc : Ellipse
    {
        public Arc(XYZ center, double radius, double start, double end, bool isBound) : base(center, radius, radius, start, end, isBound) { }
    }

    /// <summary>A spline, taken in this stand-in as the polyline through its points.</summary>
    public class NurbSpline : Curve
    {
        readonly IList<XYZ> points;

        public NurbSpline(IList<XYZ> points) : base(0, points.Count - 1, true) { this.points = points; }

        protected override int Segments => points.Count - 1;

        protected override XYZ Evaluate(double t)
        {
            int i = Math.Min((int)Math.Floor(t), points.Count - 2);
            return Lerp(points[i], points[i + 1], t - i);
        }
    }

    public class HermiteSpline : NurbSpline
    {
        public HermiteSpline(IList<XYZ> points) : base(points) { }
    }
}
