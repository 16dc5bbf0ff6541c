using System;
using Autodesk.Revit.DB;

namespace Dravora
{
    /// <summary>
    /// The vector from one point to another, with its length and its unit direction.
    /// </summary>
    public class Vector
    {
        private readonly double x;
        private readonly double y;
        private readonly double z;

        public Vector(XYZ pt0, XYZ pt1)
        {
            x = pt1.X - pt0.X;
            y = pt1.Y - pt0.Y;
            z = pt1.Z - pt0.Z;
        }

        public double Length
        {
            get { return Math.Sqrt((x * x) + (y * y) + (z * z)); }
        }

        public XYZ UnitVector
        {
            get { return new XYZ(x / Length, y / Length, z / Length); }
        }
    }
}
