// Stand-in for the Revit host program (Revit cannot be had here): opens the plain-text model named on
// the command line, lists its elements, runs the Topo Shaper command as Revit does when its button is
// pressed, then prints the result and the topography's points.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;

namespace Host
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Host.exe MODEL.rvt");
                return 2;
            }
            return Run(new Document(args[0])) == Result.Succeeded ? 0 : 1;
        }

        public static Result Run(Document doc)
        {
            Console.WriteLine("Model " + doc.Title + ", length unit " + doc.GetUnits().GetFormatOptions(UnitType.UT_Length).DisplayUnits);
            foreach (Element e in doc.Elements)
            {
                Curve curve = (e as CurveElement)?.GeometryCurve;
                Console.WriteLine(e.Id + " " + e.GetType().Name + (curve == null ? "" : curve.IsBound ? " length " + curve.Length.ToString("0.###") + " ft" : " closed loop"));
            }

            // The ribbon button names the assembly and the command class; Revit creates it by name.
            var command = (IExternalCommand)Assembly.Load("SolriBex").CreateInstance("Dravora.SolriBex");
            string message = "";
            Result result = command.Execute(new ExternalCommandData(new UIApplication(new UIDocument(doc))), ref message, new ElementSet());

            Console.WriteLine("Result: " + result + (message.Length > 0 ? " (" + message + ")" : ""));
            foreach (TopographySurface topo in doc.Elements.OfType<TopographySurface>())
            {
                IList<XYZ> points = topo.GetPoints();
                Console.WriteLine("Topography " + topo.Id + ": " + points.Count + " points");
                foreach (XYZ p in points)
                    Console.WriteLine("  " + p);
            }
            return result;
        }
    }
}
