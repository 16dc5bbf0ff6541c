/*
 * Adds points to a topography surface along model curves the user picks in Revit. Execute checks
 * the active view for surfaces and curve elements, then takes the single surface or asks for one,
 * asks for curves, and finds the shortest bounded curve. It then shows a modal form whose handlers
 * save settings or export the surface's current points to CSV. When the form closes with Yes, the
 * selected curves are sampled by point count or by spacing into the shared points list.
 * Near-duplicates are merged with RoundedXyzComparer and the rest are added inside a topography
 * edit scope. The form, document, surface, unit factor and shortest length are fields shared by
 * Execute and the handlers, so the form must exist before SelectUnitTypeAndSymbol and
 * LoadAppSettings run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using Rectangle = Autodesk.Revit.DB.Rectangle;
using System.Drawing;



namespace Dravora
{
    /// <summary>
    /// Manual mode means Revit opens no transaction for the command; Execute opens its own inside a
    /// topography edit scope.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class SolriBex : IExternalCommand
    {
        #region Data Members

        private int numberOfLines = 0;
        /// <summary>
        /// Sample points from every selected curve build up here across all branches of Execute,
        /// and are de-duplicated before being added to the surface.
        /// </summary>
        private IList<XYZ> points = new List<XYZ>();
        /// <summary>
        /// Points of the chosen surface, read before any change; the Save As handler exports these,
        /// so the CSV holds the surface as it was when the command started.
        /// </summary>
        private IList<XYZ> CurrentTopoPoints = new List<XYZ>();
        /// <summary>
        /// Points per curve. In by-number mode every curve keeps the form's value; in by-distance
        /// mode each curve overwrites it before use.
        /// </summary>
        int numberOfdivisions;
        /// <summary>
        /// Display units per internal foot, set by SelectUnitTypeAndSymbol. Multiplying converts
        /// internal lengths for display and dividing converts typed values back, e.g. 304.8 for
        /// millimetres.
        /// </summary>
        private double unitsScaleFactor = 1d;
        /// <summary>
        /// Internal length of the shortest bounded selected curve; 0 means nothing has been
        /// measured yet, which is why every update tests for 0 before comparing.
        /// </summary>
        private double shortestLine = 0;
        /// <summary>
        /// Requested spacing, held in internal units once converted from the form's text.
        /// </summary>
        private double divideByDistance = 1d;
        /// <summary>
        /// Folder of the last CSV export, ending with the separator; the status label click opens
        /// it in Explorer.
        /// </summary>
        private string path = "";
        private string UNITSYMBOL = "mm";
        /// <summary>
        /// Decimal places used when showing the default spacing in the form.
        /// </summary>
        int numberOfRoundingDecimals = 3;
        string SelectLinePromptMessage = "Select Model Lines with which to modify Topography...";
        string SelectTopographyPromptMessage = "Now select Topography instance...";

        #endregion


        #region UI Data Members

        /// <summary>
        /// Curves chosen by the user; unbounded ones stay in this list after the warning.
        /// </summary>
        private IList<Reference> refLines;
        /// <summary>
        /// Upper limit on points per curve, applied in both division modes.
        /// </summary>
        internal const int maxNumOfDivisions = 1000;

        frmTopoShaper form;

        Document doc;
        UIDocument UIdoc;
        /// <summary>
        /// Surface to modify: the only one in the document, or the one the user picked.
        /// </summary>
        TopographySurface topo;
        /// <summary>
        /// Every topography surface in the document, ordered by name; only its count and first
        /// entry are used here.
        /// </summary>
        IList<TopographySurface> AllTopographyInstances;

        #endregion

        /// <summary>
        /// Every early exit, including a cancelled pick or a warning dialog, returns Succeeded;
        /// Failed comes only from an exception in the main block at the end.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {

            // Handlers are attached before the form is shown, so the Modify and Save As buttons
            // work while the dialog is modal.
            form = new frmTopoShaper();
            form.BtnModifyTopoClick += new System.EventHandler(Form_BtnModifyTopoClick);
            form.BtnSaveAs_Click += new System.EventHandler(Form_BtnSaveAs_Click);
            form.ToolStripLabel1_Click += new System.EventHandler(Form_ToolStripLabel1_Click);

            UIdoc = commandData.Application.ActiveUIDocument;
            doc = UIdoc.Document;

            // Needs both doc and form to be set, since it reads the document units and writes the
            // unit label on the form.
            SelectUnitTypeAndSymbol();


            var collector = new FilteredElementCollector(doc);
            var filter = new ElementCategoryFilter(BuiltInCategory.OST_Topography);


            // Surfaces are collected from the whole document, while the curves below come only
            // from the active view.
            AllTopographyInstances = collector
                    .WherePasses(filter)
                    .OfClass(typeof(TopographySurface))
                    .Cast<TopographySurface>()
                    .OrderBy(o => o.Name)
                    .ToList();



            int count = 0;
            int countUnboundedCurves = 0;
            bool bAllCurvesAreClosedLoops = false;

            // Curve elements are taken from the active view only, which is why each warning
            // suggests the user may be in the wrong view.
            FilteredElementCollector mylines = new FilteredElementCollector(doc, doc.ActiveView.Id).WherePasses(new ElementClassFilter(typeof(CurveElement)));

            foreach (Element mylineelem in mylines)
            {
                // Only elements with a LocationCurve are counted, and those counts drive the
                // checks below.
                if (mylineelem.Location is LocationCurve myline)
                {
                    count++;

                    if (myline.Curve.IsBound == false)
                        countUnboundedCurves++;
 
                }

                
            }

            // All curves are loops only when every curve seen is unbounded and at least one
            // exists.
            if ((count > 0) && (count == countUnboundedCurves))
                bAllCurvesAreClosedLoops = true;


            //Warn if there is no DTM or Model Lines
            //Warn is there are no bounded ModelCurves (all are infinite / loop curve type)


            String warningTitle = "";
            String warningMessage = "";


            // Each combination of missing surfaces, missing curves and loop-only curves ends the
            // command with its own dialog; with surfaces present and at least one bounded curve
            // the command carries on.
            if ((AllTopographyInstances.Count == 0) && (count == 0))
            {
                
                warningTitle = "No topography instance, no model lines";

                warningMessage = "Maybe you are in a wrong view or there is no topography instance, nor Model Line instance(s) in your model." + System.Environment.NewLine + "Without a topography and model lines, this tool is useless. Create topography and model lines and run this tool again.";


                TaskDialog.Show(warningTitle, warningMessage, TaskDialogCommonButtons.Ok);

                return Result.Succeeded;
            }
            else if ((AllTopographyInstances.Count == 0) && (count > 0) && (bAllCurvesAreClosedLoops == false))
            {
                warningTitle = "No topography instance";
                warningMessage = "Maybe you are in a wrong view or there is no topography instance in your model." + System.Environment.NewLine + "Without a topography, this tool is useless. Create topography and run this tool again.";


                TaskDialog.Show(warningTitle, warningMessage, TaskDialogCommonButtons.Ok);

                return Result.Succeeded;
            }
            else if (((AllTopographyInstances.Count == 0) && (count > 0)) && (bAllCurvesAreClosedLoops == true))
            {
                warningTitle = "No topography instance, all lines are loops";
                warningMessage = "Maybe you are in a wrong view or there is no topography instance in your model and all model lines are closed loops." + System.Environment.NewLine + "Without a topography, this tool is useless. Create topography and run this tool again. Also, split closed loops (unbounded) model lines, or create new bounded model lines.";


                TaskDialog.Show(warningTitle, warningMessage, TaskDialogCommonButtons.Ok);

                return Result.Succeeded;
            }
            else if ((AllTopographyInstances.Count > 0) && (count == 0))
            {
                warningTitle = "No model lines";
                warningMessage = "Maybe you are in a wrong view or there are no Model Line instances in your model." + System.Environment.NewLine + "Without model lines, this tool is useless. Create model lines and run this tool again.";


                TaskDialog.Show(warningTitle, warningMessage, TaskDialogCommonButtons.Ok);

                return Result.Succeeded;

            }
            else if (((AllTopographyInstances.Count > 0) && (count > 0)) && (bAllCurvesAreClosedLoops == true))
            {
                warningTitle = "No bounded model lines";
                warningMessage = "It seems that all model line instances in your model are closed loops." + System.Environment.NewLine + "There must be at least one bounded model line. Create bounded model lines, or split existing unbounded model lines (loops) and run this tool again.";


                TaskDialog.Show(warningTitle, warningMessage, TaskDialogCommonButtons.Ok);

                return Result.Succeeded;
            }




            // With exactly one surface no prompt is needed; with several the user must pick one.
            if (AllTopographyInstances.Count == 1)
            {
                topo = AllTopographyInstances.First();
            }
            else
            {
                TaskDialog.Show("Select Topography", SelectTopographyPromptMessage, TaskDialogCommonButtons.Ok);

                try
                {
                    ISelectionFilter pfilter = new TopographySelectionFilter();
                    // Cancelling the pick throws, and the catch ends the command quietly.
                    Reference reftopo = UIdoc.Selection.PickObject(ObjectType.Element, pfilter, "Please select Topography instance");

                    topo = doc.GetElement(reftopo.ElementId) as TopographySurface;
                    
                   
                }
                catch (Exception ex)
                {
                    
                    return Result.Succeeded; 
                
                }

            }

            // Captured before any change so the Save As export writes the surface's original
            // points.
            CurrentTopoPoints = topo.GetPoints();


                TaskDialog.Show("Select Model Lines", SelectLinePromptMessage, TaskDialogCommonButtons.Ok);

                try
                {
                    ISelectionFilter ffilter = new ModelLinesSelectionFilter();
                    // PickObjects also throws on cancel, which ends the command the same way.
                    refLines = UIdoc.Selection.PickObjects(ObjectType.Element, ffilter, "Please select Model Lines");

                    

                }
                catch (Exception ex)
                {

                    return Result.Succeeded;
                
                }


                try
                {
                    if (refLines.Count < 1)
                    {

                        return Result.Succeeded;
                    }


                    IList<Curve> boundedCurves = new List<Curve>();

                    int lineNum = 0;
                    int countUnbounded = 0;

                    IList<int> arrUnbounded = new List<int>();

                    // Counts the selected curves that are closed loops so the user can be told
                    // they will be ignored.
                    foreach (Reference r in refLines)
                    {
                        Element e = doc.GetElement(r);

                        LocationCurve mylinec = e.Location as LocationCurve;

                        if (mylinec != null)
                            if (mylinec.Curve.IsBound == false)
                            {
                                arrUnbounded.Add(lineNum);

                                countUnbounded++;
                            }

                        lineNum++;
                    }

                    String curveNoun = "curves";

                    if (countUnbounded == 1)
                        curveNoun = "curve";

                    if (countUnbounded > 0)
                        TaskDialog.Show("Unbounded Curves", "You have selected " + countUnbounded.ToString() + " unbounded " + curveNoun + " (unbounded = closed loop)." + System.Environment.NewLine + "Tool does not support that kind of curves and will ignore them." + System.Environment.NewLine + "To use them, please divide such unbounded curves into 2 or more curves using Revit Modify tab > Split Element tool.");

                    // When every selected curve is a loop nothing is left to sample, so the
                    // command ends.
                    if (refLines.Count == countUnbounded)
                        return Result.Succeeded;

                }
                catch (Exception ex2)
                {
                    TaskDialog.Show("unbounded division error", ex2.Message);
                }


                try
                {


                    using (Transaction trans = new Transaction(doc, "TopoShaper command"))
                    {
                        Vector vector;

                        //First get the shortest lines of all selected curves
                        foreach (Reference r in refLines)
                        {
                            Element e = doc.GetElement(r);

                            // The chain tests the specific Revit curve classes before the general
                            // ModelCurve, which they derive from, so each element updates
                            // shortestLine once. ModelLine is measured without an IsBound check.
                            if (e is ModelLine)
                            {
                                ModelLine line = e as ModelLine;


                                // With shortestLine 0 the first length is taken as is; after that
                                // only a shorter one replaces it, e.g. lengths 5, 2, 8 leave 2.
                                if (shortestLine == 0)
                                {
                                    shortestLine = line.GeometryCurve.Length;
                                }
                                else
                                {
                                    if (line.GeometryCurve.Length < shortestLine)
                                        shortestLine = line.GeometryCurve.Length;
                                }


                            }
                            else if (e is ModelArc)
                            {
                                ModelArc line = e as ModelArc;

                                if (line.GeometryCurve.IsBound == true)
                                {
                                    if (shortestLine == 0)
                                    {
                                        shortestLine = line.GeometryCurve.Length;
                                    }
                                    else
                                    {
                                        if (line.GeometryCurve.Length < shortestLine)
                                            shortestLine = line.GeometryCurve.Length;
                                    }
                                }

                            }
                            else if (e is ModelNurbSpline)
                            {
                                ModelNurbSpline line = e as ModelNurbSpline;

                                if (line.GeometryCurve.IsBound == true)
                                {
                                    if (shortestLine == 0)
                                    {
                                        shortestLine = line.GeometryCurve.Length;
                                    }
                                    else
                                    {
                                        if (line.GeometryCurve.Length < shortestLine)
                                            shortestLine = line.GeometryCurve.Length;
                                    }
                                }


                            }
                            else if (e is ModelEllipse)
                            {
                                ModelEllipse line = e as ModelEllipse;

                                if (line.GeometryCurve.IsBound == true)
                                {
                                    if (shortestLine == 0)
                                    {
                                        shortestLine = line.GeometryCurve.Length;
                                    }
                                    else
                                    {
                                        if (line.GeometryCurve.Length < shortestLine)
                                            shortestLine = line.GeometryCurve.Length;
                                    }
                                }


                            }
                            else if (e is ModelCurve)
                            {
                                ModelCurve line = e as ModelCurve;

                                if (line.GeometryCurve.IsBound == true)
                                {
                                    if (shortestLine == 0)
                                    {
                                        shortestLine = line.GeometryCurve.Length;
                                    }
                                    else
                                    {
                                        if (line.GeometryCurve.Length < shortestLine)
                                            shortestLine = line.GeometryCurve.Length;
                                    }
                                }
                            }



                        }


                        //Load App Settings last used values from Dravora.Properties.Settings.Default
                        LoadAppSettings();

                        // Parsed with the invariant culture because it was saved from the textbox
                        // in that format, so a decimal point reads the same in every locale; a
                        // decimal comma reads as a point, and a stored non-number reads as 0.
                        double.TryParse(Dravora.Properties.Settings.Default.Distance.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double myDist);

                        // A stored spacing is reused only when positive and not longer than the
                        // shortest curve in display units. E.g. shortest 3.2808 ft in mm gives
                        // 999.988, so a stored 500 is kept and a stored 1200 is replaced by
                        // 999.988.
                        if ((myDist > 0) && (myDist <= (Math.Round(shortestLine * unitsScaleFactor, numberOfRoundingDecimals))))
                        {
                            form.txtDistance.Text = myDist.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            form.txtDistance.Text = (Math.Round(shortestLine * unitsScaleFactor, numberOfRoundingDecimals)).ToString(CultureInfo.InvariantCulture);
                        }




                        //Now we're ready to do the math and be user friendly
                        form.txtSelectedTopo.Text = topo.Id.ToString();
                        // The count includes any unbounded curves in the selection.
                        form.txtModelLines.Text = refLines.Count.ToString();



                        // The export folder comes from doc.PathName, so a model never saved has no
                        // folder and export is disabled.
                        if (doc.PathName.Length == 0)
                        {
                            form.btnSaveAs.Enabled = false;
                            form.btnSaveAs.Text = "Model must be saved first";
                        }
                        // Blocks until the form closes; only the Modify handler sets DialogResult
                        // to Yes, so any other close skips all changes.
                        form.ShowDialog();


                        if (form.DialogResult == System.Windows.Forms.DialogResult.Yes)
                        {


                            // Point count for by-number mode, shared by every curve.
                            numberOfdivisions = (int)form.numNumberOfPoints.Value;

                            if (form.rbtByDistance.Checked == true)
                            {
                                // A decimal comma reads as a point; a non-number reads as 0.
                                double.TryParse(form.txtDistance.Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out divideByDistance);

                                // Converts the typed spacing to internal feet, e.g. 500 mm / 304.8
                                // ≈ 1.6404 ft.
                                divideByDistance = divideByDistance / unitsScaleFactor;


                                // The spacing may not exceed the shortest selected curve;
                                // otherwise that curve would only get its two endpoints. Zero,
                                // negative or non-number input falls back to the shortest length
                                // too, which also avoids dividing by zero.
                                if (divideByDistance <= 0 || divideByDistance > shortestLine)
                                    divideByDistance = shortestLine;
                            }



                            foreach (Reference r in refLines)
                            {
                                Element e = doc.GetElement(r);



                                if (e is ModelLine)
                                {
                                    ModelLine line = e as ModelLine;
                                    XYZ pt0 = line.GeometryCurve.GetEndPoint(0);
                                    XYZ pt1 = line.GeometryCurve.GetEndPoint(1);




                                    // The Vector built from the endpoints gives the length and
                                    // unit direction used to step along the line.
                                    vector = new Vector(pt0, pt1);

                                    // Whole spacings that fit, plus one, gives the point count: a
                                    // length of 10 with spacing 3 gives trunc(3.33) + 1 = 4
                                    // points.
                                    if (form.rbtByDistance.Checked == true)
                                    {//Create points based on distance not Number Of Points
                                        //By Distance
                                        numberOfdivisions = (int)(Math.Truncate(vector.Length / divideByDistance));
                                        numberOfdivisions++;
                                    }



                                    // At least two points keeps both endpoints and keeps the
                                    // divisor below (numberOfdivisions - 1) above zero.
                                    if (numberOfdivisions < 2)
                                        numberOfdivisions = 2;
                                    

                                    // Keeps a very small spacing or a very large count from
                                    // flooding the surface with points.
                                    if (numberOfdivisions > maxNumOfDivisions)
                                        numberOfdivisions = maxNumOfDivisions;

                                    // Spreads the points evenly so both endpoints land exactly:
                                    // length 10 with 4 points gives delta 3.33 and points at 0,
                                    // 3.33, 6.67 and 10.
                                    double delta = vector.Length / (numberOfdivisions - 1);

                                    for (int i = 0; i < numberOfdivisions; i++)
                                    {
                                        // Each point is pt0 moved i * delta along the unit
                                        // direction; i = numberOfdivisions - 1 reaches pt1.
                                        XYZ ispt = new XYZ(pt0.X + (i * delta * vector.UnitVector.X), pt0.Y + (i * delta * vector.UnitVector.Y), pt0.Z + (i * delta * vector.UnitVector.Z));
                                        points.Add(ispt);
                                    }


                                }

                                if (e is ModelArc)
                                {
                                    ModelArc marc = e as ModelArc;

                                    if (marc.GeometryCurve.IsBound == true)
                                    {
                                        // Arcs are sampled from Revit's tessellation points
                                        // instead of by even spacing, so the kept points lie on
                                        // the tessellated arc.
                                        IList<XYZ> listArcPoints = marc.GeometryCurve.Tessellate();

                                        if (listArcPoints.Count > 0)
                                        {

                                            if (form.rbtByDistance.Checked == true)
                                            {//Create points based on distance not Number Of Points
                                                //By Distance
                                                numberOfdivisions = (int)(Math.Truncate(marc.GeometryCurve.Length / divideByDistance));
                                                numberOfdivisions++;
                                            }


                                            if (numberOfdivisions < 2)
                                                numberOfdivisions = 2;


                                            if (numberOfdivisions > maxNumOfDivisions)
                                                numberOfdivisions = maxNumOfDivisions;



                                            int numDiv;
                                            int stepDiv;

                                            numDiv = numberOfdivisions;

                                            // More points than the tessellation holds cannot be
                                            // taken, so the count is capped at the list size.
                                            if (listArcPoints.Count < numberOfdivisions)
                                                numDiv = listArcPoints.Count;

                                            // Stride through the tessellation: 50 points and 10
                                            // divisions give round(48 / 10) = 5. With 5 points and
                                            // 10 divisions, round(3 / 5) = 1 keeps every point,
                                            // and a single point gives -1, raised to 1 below.
                                            stepDiv = (int)Math.Round((double)(listArcPoints.Count - 2) / numDiv);

                                            if (stepDiv < 1)
                                                stepDiv = 1;
                                            
                                            // The last index is left out here and added once after
                                            // the loop, so the curve's end is always kept. With 50
                                            // points and stride 5 this adds indices 0 to 45 and
                                            // then 49, 11 points in all.
                                            for (int i = 0; i < (listArcPoints.Count - 1); i += stepDiv)
                                            {
                                                if ((i < (listArcPoints.Count -1)))
                                                {
                                                    points.Add(listArcPoints[i]);
                                                }
                                                
                                            }

                                            points.Add(listArcPoints[listArcPoints.Count - 1]);

                                        }
                                    }
                                }

                                // Splines are sampled in the same way as arcs, from their
                                // tessellation.
                                if (e is ModelNurbSpline)
                                {
                                    ModelNurbSpline spline = e as ModelNurbSpline;

                                    if (spline.GeometryCurve.IsBound == true)
                                    {
                                        IList<XYZ> listPoints = spline.GeometryCurve.Tessellate();

                                        if (listPoints.Count > 0)
                                        {


                                            if (form.rbtByDistance.Checked == true)
                                            {//Create points based on distance not Number Of Points
                                                //By Distance
                                                numberOfdivisions = (int)(Math.Truncate(spline.GeometryCurve.Length / divideByDistance));
                                                numberOfdivisions++;
                                            }



                                            if (numberOfdivisions < 2)
                                                numberOfdivisions = 2;

                                            if (numberOfdivisions > maxNumOfDivisions)
                                                numberOfdivisions = maxNumOfDivisions;


                                            int numDiv;
                                            int stepDiv;

                                            numDiv = numberOfdivisions;

                                            if (listPoints.Count < numberOfdivisions)
                                                numDiv = listPoints.Count;

                                            stepDiv = (int)Math.Round((double)(listPoints.Count - 2) / numDiv);

                                            if (stepDiv < 1)
                                                stepDiv = 1;

                                            for (int i = 0; i < (listPoints.Count - 1); i += stepDiv)
                                            {
                                                if ((i < (listPoints.Count - 1)))
                                                {
                                                    points.Add(listPoints[i]);
                                                }
                                            }

                                            points.Add(listPoints[listPoints.Count - 1]);

                                        }
                                    }
                                }

                                // Ellipses are sampled in the same way as arcs, from their
                                // tessellation.
                                if (e is ModelEllipse)
                                {
                                    ModelEllipse ellipse = e as ModelEllipse;

                                    if (ellipse.GeometryCurve.IsBound == true)
                                    {
                                        IList<XYZ> listPoints = ellipse.GeometryCurve.Tessellate();

                                        if (listPoints.Count > 0)
                                        {


                                            if (form.rbtByDistance.Checked == true)
                                            {//Create points based on distance not Number Of Points
                                                //By Distance
                                                numberOfdivisions = (int)(Math.Truncate(ellipse.GeometryCurve.Length / divideByDistance));
                                                numberOfdivisions++;
                                            }


                                            if (numberOfdivisions < 2)
                                                numberOfdivisions = 2;

                                            if (numberOfdivisions > maxNumOfDivisions)
                                                numberOfdivisions = maxNumOfDivisions;


                                            int numDiv;
                                            int stepDiv;

                                            numDiv = numberOfdivisions;

                                            if (listPoints.Count < numberOfdivisions)
                                                numDiv = listPoints.Count;

                                            stepDiv = (int)Math.Round((double)(listPoints.Count - 2) / numDiv);

                                            if (stepDiv < 1)
                                                stepDiv = 1;

                                            for (int i = 0; i < (listPoints.Count - 1); i += stepDiv)
                                            {
                                                if ((i < (listPoints.Count - 1)))
                                                {
                                                    points.Add(listPoints[i]);
                                                }
                                            }

                                            points.Add(listPoints[listPoints.Count - 1]);

                                        }
                                    }
                                }

                                // Any other bounded model curve is sampled from its tessellation
                                // in the same way.
                                if (e is ModelCurve)
                                {
                                    ModelCurve curve = e as ModelCurve;

                                    if (curve.GeometryCurve.IsBound == true)
                                    {
                                        IList<XYZ> listPoints = curve.GeometryCurve.Tessellate();

                                        if (listPoints.Count > 0)
                                        {

                                            if (form.rbtByDistance.Checked == true)
                                            {//Create points based on distance not Number Of Points
                                                //By Distance
                                                numberOfdivisions = (int)(Math.Truncate(curve.GeometryCurve.Length / divideByDistance));
                                                numberOfdivisions++;
                                            }


                                            if (numberOfdivisions < 2)
                                                numberOfdivisions = 2;

                                            if (numberOfdivisions > maxNumOfDivisions)
                                                numberOfdivisions = maxNumOfDivisions;


                                            int numDiv;
                                            int stepDiv;

                                            numDiv = numberOfdivisions;

                                            if (listPoints.Count < numberOfdivisions)
                                                numDiv = listPoints.Count;

                                            stepDiv = (int)Math.Round((double)(listPoints.Count - 2) / numDiv);

                                            if (stepDiv < 1)
                                                stepDiv = 1;

                                            for (int i = 0; i < (listPoints.Count - 1); i += stepDiv)
                                            {
                                                if ((i < (listPoints.Count - 1)))
                                                {
                                                    points.Add(listPoints[i]);
                                                }
                                            }

                                            points.Add(listPoints[listPoints.Count - 1]);

                                        }

                                    }
                                }


                            }




                            // Points matching after rounding to 10 decimal places are merged, so
                            // an endpoint shared by two joined curves is added once.
                            List<XYZ> pointsList = points.Distinct(new RoundedXyzComparer(10)).ToList();

                            // Topography points can only be added inside an edit scope on this
                            // surface. The transaction opened inside it holds AddPoints, and the
                            // scope is committed after the transaction is closed; if an error
                            // leaves the block first, disposing the scope cancels it.
                            using (TopographyEditScope scope = new TopographyEditScope(doc, "Topography Shaping"))
                            {
                                // The scope has to be started on this surface's id before its
                                // points can be edited.
                                scope.Start(topo.Id);

                                // Enclose all modifications within a single transaction
                                trans.Start("topo");

                                //Setting new fross section points
                                if (pointsList.Count > 0)
                                {
                                    // All sampled points are added in one call inside the single
                                    // transaction.
                                    topo.AddPoints(pointsList);
                                    trans.Commit();
                                }
                                else
                                {
                                    // Nothing was sampled, so the empty transaction is rolled back
                                    // instead of committed.
                                    trans.RollBack();
                                }

                                MyFailureProcessor preproc = new MyFailureProcessor();
                                // The scope is committed after the inner transaction has closed,
                                // with the failure processor passed to Commit.
                                scope.Commit(preproc);
                            }


                        }


                    }



                    // Also reached when the form was closed without choosing Modify, leaving the
                    // surface unchanged.
                    return Result.Succeeded;
                }
                catch (Exception ex)
                {

                    // Any exception from sampling or editing is shown and reported to Revit as a
                    // failure.
                    TaskDialog.Show("ERROR 1", ex.Message);
                    return Result.Failed;
                }



        }





        #region UI methods

        /// <summary>
        /// Opens the folder of the last export in Explorer.
        /// </summary>
        private void Form_ToolStripLabel1_Click(object sender, System.EventArgs e)
        {
            // The label only holds a file name after an export, so shorter text means nothing has
            // been saved yet.
            if (form.toolStripStatusLabel1.Text.Length > 4)//watch out .CSV and .TXT extensions
            {
                Process.Start("explorer.exe", path);
            }
        }


        /// <summary>
        /// Stores the current choices for the next run, then sets Yes, which closes the modal form
        /// and starts the modification in Execute.
        /// </summary>
        private void Form_BtnModifyTopoClick(object sender, System.EventArgs e)
        {
            SaveAppSettings();


            form.DialogResult = System.Windows.Forms.DialogResult.Yes;
        }



        /// <summary>
        /// Writes the surface's original points to a CSV next to the model, converted to metres.
        /// </summary>
        private void Form_BtnSaveAs_Click(object sender, System.EventArgs e)
        {


            try
            {

                string csvText = "";
                string delimiter = ",";

                string mytitle = doc.Title.Trim();

                // Titles of four characters or fewer are skipped so Substring stays in range;
                // "Site.rvt" becomes "Site".
                if (mytitle.Length > 4)
                {
                    //.rvt is 4 chars
                    if (mytitle.Substring(mytitle.Length - 4, 4).ToUpper() == ".RVT")
                        mytitle = mytitle.Substring(0, mytitle.Length - 4);
                }

                // Timestamp to the second followed by "-meters.csv", so repeated exports of one
                // model get separate names.
                string filename = mytitle + DateTime.Now.ToString("-yyyy-MM-dd-HH-mm-ss") + "-meters.csv";

                //Save as meters

                foreach (XYZ xyz in CurrentTopoPoints)
                {
                    // Internal units are feet, and 1 ft = 0.3048 m.
                    double mX = xyz.X * 0.3048;
                    double mY = xyz.Y * 0.3048;
                    double mZ = xyz.Z * 0.3048;


                    // One X,Y,Z line per point, written with the invariant culture so decimals use
                    // a point and never clash with the comma delimiter.
                    csvText = csvText + mX.ToString(CultureInfo.InvariantCulture) + delimiter + mY.ToString(CultureInfo.InvariantCulture) + delimiter + mZ.ToString(CultureInfo.InvariantCulture) + Environment.NewLine;

                }


                // Folder of the model, taken by removing the file name from the full path, so a
                // title shown with or without ".rvt" gives the same folder.
                path = doc.PathName.Substring(0, (doc.PathName.Length - Path.GetFileName(doc.PathName).Length));

                // path already ends with the separator left after the file name was removed, so
                // the name is appended directly.
                string fullPath = path + filename;


                // An existing file of that name is left untouched.
                if (!File.Exists(fullPath))
                {
                    File.WriteAllText(fullPath, csvText);
                }

                // After an export the button is disabled, so one export is made per dialog.
                form.btnSaveAs.Enabled = false;
                form.btnSaveAs.Text = "Current Topography Saved";

                form.toolStripStatusInfo.Text = "Current topography points saved! Use the link below to open file location.";
                form.toolStripStatusLabel1.Enabled = true;
                form.toolStripStatusLabel1.IsLink = true;

                form.toolStripStatusLabel1.Text = filename;


            }
            catch (Exception myex)
            {
                System.Windows.Forms.MessageBox.Show("There is a problem saving your file, please make sure the folder you are saving in is not read-only. \r\n \r\n" + myex.Message, "Problem Saving File", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
        }



        //Define Unit Type based on FormatOptions
        public void SelectUnitTypeAndSymbol()
        {
            
            // Reads the display unit for length from the document's format options.
            Units docUnits = doc.GetUnits();
            DisplayUnitType displayUnitType = docUnits.GetFormatOptions(UnitType.UT_Length).DisplayUnits;

            // Matches on the enum's name; each factor is display units per foot, e.g.
            // DUT_CENTIMETERS gives 30.48 because 1 ft = 30.48 cm. Undefined and unlisted units
            // fall back to metres.
            switch (displayUnitType.ToString())
            {
                case "DUT_UNDEFINED":
                    UNITSYMBOL = "m";
                    unitsScaleFactor = 0.3048;
                    break;
                case "DUT_DECIMAL_FEET":
                    UNITSYMBOL = "' (feet)";
                    unitsScaleFactor = 1.0;
                    break;
                case "DUT_FEET_FRACTIONAL_INCHES":
                    UNITSYMBOL = "' (feet)";
                    unitsScaleFactor = 1.0;
                    break;
                case "DUT_DECIMAL_INCHES":
                    UNITSYMBOL = "\" (inches)";
                    unitsScaleFactor = 12.0;
                    break;
                case "DUT_FRACTIONAL_INCHES":
                    UNITSYMBOL = "\" (inches)";
                    unitsScaleFactor = 12.0;
                    break;
                case "DUT_METERS":
                    UNITSYMBOL = "m";
                    unitsScaleFactor = 0.3048;
                    break;
                case "DUT_DECIMETERS":
                    UNITSYMBOL = "dm";
                    unitsScaleFactor = 3.048;
                    break;
                case "DUT_CENTIMETERS":
                    UNITSYMBOL = "cm";
                    unitsScaleFactor = 30.48;
                    break;
                case "DUT_MILLIMETERS":
                    UNITSYMBOL = "mm";
                    unitsScaleFactor = 304.8;
                    break;
                case "DUT_METERS_CENTIMETERS":
                    UNITSYMBOL = "m";
                    unitsScaleFactor = 0.3048;
                    break;
                default:
                    UNITSYMBOL = "m";
                    unitsScaleFactor = 0.3048;
                    break;
            }

            // Shows the chosen symbol next to the distance box, which is why the form must already
            // exist.
            form.lblUnitSymbol.Text = UNITSYMBOL;
        }


        /// <summary>
        /// Restores the last used count and mode; Execute calls it before computing the default
        /// spacing and showing the form.
        /// </summary>
        private void LoadAppSettings()
        {
            form.numNumberOfPoints.Value = Dravora.Properties.Settings.Default.NumOfDivPoints;
            form.rbtByNumberOfPoints.Checked = Dravora.Properties.Settings.Default.ByNumberOfPoints;
            form.rbtByDistance.Checked = Dravora.Properties.Settings.Default.ByDistance;
        }

        /// <summary>
        /// Called only from the Modify handler, so choices are stored only when the user goes ahead
        /// with the change.
        /// </summary>
        private void SaveAppSettings()
        {
            Dravora.Properties.Settings.Default.NumOfDivPoints = form.numNumberOfPoints.Value;
            Dravora.Properties.Settings.Default.ByNumberOfPoints = form.rbtByNumberOfPoints.Checked;
            Dravora.Properties.Settings.Default.ByDistance = form.rbtByDistance.Checked;

            // The raw text is stored; Execute later reads it with a decimal comma taken as a
            // point.
            Dravora.Properties.Settings.Default.Distance = form.txtDistance.Text;

            // Without Save the values would stay in memory only and be lost for the next run.
            Dravora.Properties.Settings.Default.Save();
        }



        #endregion


        #region Curve division Methods

        /// <summary>
        /// Splits a curve into two clones at the point nearest the origin and lowers shortestLine
        /// to the shorter part if needed.
        /// </summary>
        private Curve[] GetCurve(Curve Crv0)
        {
            XYZ pt = new XYZ(0, 0, 0);

            // The projection's Parameter marks where the curve comes nearest to the origin, and
            // the split happens there.
            IntersectionResult results =
                    Crv0.Project(pt);


            Curve Crv1 = Crv0.Clone();
            Curve Crv2 = Crv0.Clone();

            // A Line is returned as two unchanged clones, and shortestLine is left as it was.
            if (Crv0.GetType() != typeof(Line))
            {
                try
                {
                    // Crv1 keeps the start up to the split and Crv2 the split up to the end; an
                    // error is shown and the clones are returned as far as they got.
                    Crv1.MakeBound(
                                Crv0.GetEndParameter(0),
                                results.Parameter
                                );

                    Crv2.MakeBound(
                                results.Parameter,
                                Crv0.GetEndParameter(1)
                                );

                    // Both parts are compared in turn, using the same rule as Execute where 0
                    // means not yet set.
                    if (shortestLine == 0)
                    {
                        shortestLine = Crv1.Length;
                    }
                    else
                    {
                        if (Crv1.Length < shortestLine)
                            shortestLine = Crv1.Length;
                    }

                    if (shortestLine == 0)
                    {
                        shortestLine = Crv2.Length;
                    }
                    else
                    {
                        if (Crv2.Length < shortestLine)
                            shortestLine = Crv2.Length;
                    }

                }
                catch (Exception ex)
                {
                    TaskDialog.Show("Error", ex.Message);
                }

            }

            Curve[] Crvs = { Crv1, Crv2 };
            return Crvs;
        }

        #endregion

        public bool sharedParamsWarningShown = false;



    }




    #region Utility Classes

    /// <summary>
    /// Treats two points as equal when each coordinate matches after rounding to a fixed number of
    /// decimals, for use with Distinct.
    /// </summary>
    public class RoundedXyzComparer : IEqualityComparer<XYZ>
    {
        private readonly int decimalPlaces;

        public RoundedXyzComparer(int decimalPlaces)
        {
            this.decimalPlaces = decimalPlaces;
        }

        public bool Equals(XYZ a, XYZ b)
        {
            // Two nulls count as equal and a null never equals a point.
            if (b == null && a == null) return true;
            if (a == null || b == null) return false;

            return Math.Round(a.X, decimalPlaces) == Math.Round(b.X, decimalPlaces) &&
                   Math.Round(a.Y, decimalPlaces) == Math.Round(b.Y, decimalPlaces) &&
                   Math.Round(a.Z, decimalPlaces) == Math.Round(b.Z, decimalPlaces);
        }

        /// <summary>
        /// Hashes the same rounded coordinates that Equals compares, so points that are equal get
        /// equal hashes, as Distinct needs when it groups by hash first.
        /// </summary>
        public int GetHashCode(XYZ x)
        {
            int hash = 17;
            hash = hash * 23 + Math.Round(x.X, decimalPlaces).GetHashCode();
            hash = hash * 23 + Math.Round(x.Y, decimalPlaces).GetHashCode();
            hash = hash * 23 + Math.Round(x.Z, decimalPlaces).GetHashCode();

            return hash;
        }



    }

    #endregion

}
