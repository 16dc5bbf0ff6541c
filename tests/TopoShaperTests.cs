/*
 * These tests run the topography command end to end through Host.Program.Run on small text models
 * written to a fresh temporary folder. Picks are fed in through redirected standard input, and
 * dialog text is captured from standard output. A WinForms timer waits for frmTopoShaper to become
 * visible and then hands it to a per-test action that sets controls and clicks buttons. Results
 * are read back from the document: from the points appended to a topography surface, from the
 * printed messages, and from control values seen while the dialog was open. Saved settings are
 * reset before each test so that one test's remembered spacing cannot leak into another.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Dravora;
using Xunit;

/// <summary>
/// Each test runs the command through the host runner on a model: picks come from standard input,
/// dialogs go to standard output, and the real frmTopoShaper is driven while it is shown.
/// </summary>
public class TopoShaperTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own folder, created in
    /// the constructor and deleted in Dispose.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "solribex-" + Guid.NewGuid().ToString("N"));

    public TopoShaperTests()
    {
        Directory.CreateDirectory(dir);
        // Mono's Reset only resets values already loaded, so the stored ones are read first.
        _ = Dravora.Properties.Settings.Default.Distance;
        Dravora.Properties.Settings.Default.Reset();
    }

    public void Dispose() => Directory.Delete(dir, true);

    class Run
    {
        public Result Result;
        public string Output;
        public Document Doc;
        public bool Shown;
        /// <summary>
        /// Skips the surface's original points and keeps only those the command appended; the Topo
        /// surface has 4 corners, so Added(1, 4) gives the new ones.
        /// </summary>
        public List<XYZ> Added(int topoId, int before) => ((TopographySurface)Doc.GetElement(new ElementId(topoId))).GetPoints().Skip(before).ToList();
    }

    /// <summary>Runs the command on the model; drive acts on the dialog, which is closed when no drive is given.</summary>
    Run Execute(string model, string picks, Action<frmTopoShaper> drive = null)
    {
        // Every call rewrites the same site.rvt, so later runs in one test do not see earlier
        // runs' changes, only the settings they saved.
        string path = Path.Combine(dir, "site.rvt");
        File.WriteAllText(path, model);
        var run = new Run { Doc = new Document(path) };
        var output = new StringWriter();
        TextWriter stdout = Console.Out;
        Exception failure = null;
        // A WinForms timer ticks only while a message loop runs, that is, while the dialog is up;
        // it stops at the first visible form, so the action runs exactly once.
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            frmTopoShaper form = Application.OpenForms.OfType<frmTopoShaper>().FirstOrDefault(f => f.Visible);
            if (form == null) return;
            timer.Stop();
            run.Shown = true;
            // A failing action still closes the form so Run can return; the exception is rethrown
            // only after Console.Out has been restored.
            try { (drive ?? (f => f.Close()))(form); }
            catch (Exception ex) { failure = ex; form.Close(); }
        };
        // An empty picks string means end of input, which the stub selection treats as cancelling.
        Console.SetIn(new StringReader(picks));
        Console.SetOut(output);
        try
        {
            timer.Start();
            run.Result = Host.Program.Run(run.Doc);
        }
        finally
        {
            timer.Dispose();
            Console.SetOut(stdout);
            run.Output = output.ToString();
        }
        if (failure != null) throw failure;
        return run;
    }

    static void Modify(frmTopoShaper form) => form.Controls.OfType<Button>().First(b => b.Text == "Modify Topography").PerformClick();

    static void AssertPoints(IEnumerable<XYZ> expected, IEnumerable<XYZ> actual)
    {
        Assert.Equal(expected.Select(p => new[] { p.X, p.Y, p.Z }), actual.Select(p => new[] { p.X, p.Y, p.Z }), new Close());
    }

    class Close : IEqualityComparer<double[]>
    {
        public bool Equals(double[] a, double[] b) => a.Zip(b, (x, y) => Math.Abs(x - y) < 1e-9).All(ok => ok);
        public int GetHashCode(double[] a) => 0;
    }

    /// <summary>
    /// A 40 by 40 square surface with its four corners at height 0; placed first in a model, it
    /// gets element id 1, and ids count up through the lines that follow.
    /// </summary>
    const string Topo = "topography -20,-20,0 20,-20,0 20,20,0 -20,20,0\n";

    [Theory]
    [InlineData("", "[No topography instance, no model lines]")]
    [InlineData("line 0,0,0 5,0,0", "[No topography instance]")]
    [InlineData("circle 0,0,0 5", "[No topography instance, all lines are loops]")]
    [InlineData(Topo, "[No model lines]")]
    [InlineData(Topo + "circle 0,0,0 5", "[No bounded model lines]")]
    public void PreChecksShowTheirDialogAndSucceed(string model, string title)
    {
        Run run = Execute(model, "");

        Assert.Equal(Result.Succeeded, run.Result);
        // TaskDialog prints "[title] text" on its own line, so the title is matched after a
        // newline and before a space; the absence of "Select" shows that no pick prompt was
        // reached.
        Assert.Contains(Environment.NewLine + title + " ", run.Output);
        Assert.DoesNotContain("Select", run.Output);
    }

    [Fact]
    public void PickingEndsQuietlyOnCancelAndIgnoresClosedLoops()
    {
        // The ids here are 1 for the square, 2 for the three-point surface, 3 for the line at y 5
        // and 4 for the circle.
        string model = Topo + "topography 100,0,0 130,0,0 100,30,0\nline 0,5,1 9,5,1\ncircle 0,0,0 3\n";

        Run cancelled = Execute(model, "esc\n");
        // The first run cancels at the surface pick; the second picks only the circle; the third
        // adds the line as well, so only that line gives points.
        Run onlyLoops = Execute(model, "1\n4\n\n");
        Run mixed = Execute(model, "1\n3 4\n\n", Modify);

        Assert.Equal(Result.Succeeded, cancelled.Result);
        Assert.False(cancelled.Shown);
        Assert.Empty(cancelled.Added(1, 4));
        Assert.Contains("You have selected 1 unbounded curve", onlyLoops.Output);
        Assert.False(onlyLoops.Shown);
        Assert.Empty(onlyLoops.Added(1, 4));
        Assert.Contains("You have selected 1 unbounded curve", mixed.Output);
        Assert.Equal(10, mixed.Added(1, 4).Count);
        Assert.All(mixed.Added(1, 4), p => Assert.Equal(5, p.Y, 9));
        // The second surface must stay at its original three points.
        Assert.Empty(mixed.Added(2, 3));
    }

    [Fact]
    public void ByNumberOfPointsDividesLinesEvenlyAndSamplesTessellatedCurves()
    {
        // The arc starts where the line ends, so that point is added once.
        Run run = Execute(Topo + "line 0,0,0 9,0,0\narc 0,0,0 9 0 90\n", "2 3\n\n", form =>
        {
            // With 4 points the 9 ft line is split into thirds, giving x = 0, 3, 6 and 9.
            form.numNumberOfPoints.Value = 4;
            Modify(form);
        });

        IList<XYZ> arc = ((CurveElement)run.Doc.GetElement(new ElementId(3))).GeometryCurve.Tessellate();
        Assert.Equal(19, arc.Count);
        var expected = new List<XYZ> { new XYZ(0, 0, 0), new XYZ(3, 0, 0), new XYZ(6, 0, 0), new XYZ(9, 0, 0) };
        // The arc's own points are tessellation indices 4, 8, 12 and 16 and its last point, index
        // 18; index 0 is skipped because it coincides with (9,0,0).
        expected.AddRange(new[] { 4, 8, 12, 16, 18 }.Select(i => arc[i]));
        AssertPoints(expected, run.Added(1, 4));
        Assert.Equal(Result.Succeeded, run.Result);
    }

    [Fact]
    public void ByDistanceConvertsTheSpacingAndFallsBackToTheShortestCurve()
    {
        string model = "units DUT_MILLIMETERS\n" + Topo + "line 0,0,0 10,0,0\nline 0,5,0 5,5,0\n";
        // The comma in "600,5" acts as the decimal separator, so it reads as 600.5 mm.
        Func<string, Action<frmTopoShaper>> byDistance = text => form =>
        {
            form.rbtByDistance.Checked = true;
            form.txtDistance.Text = text;
            Modify(form);
        };

        Run spaced = Execute(model, "2 3\n\n", byDistance("600,5"));
        Run notANumber = Execute(model, "2 3\n\n", byDistance("abc"));
        string next = null;
        Execute(model, "2 3\n\n", form => { next = form.txtDistance.Text; form.Close(); });

        // 600,5 mm is 1.97 ft: 6 points on the 10 ft line, 3 on the 5 ft one; a non-number takes
        // the 5 ft spacing, and the next run offers that spacing again.
        Assert.Equal(9, spaced.Added(1, 4).Count);
        Assert.Equal(Result.Succeeded, notANumber.Result);
        // With 5 ft spacing the 10 ft line gives 3 points and the 5 ft line gives 2, for 5 in all.
        Assert.Equal(5, notANumber.Added(1, 4).Count);
        // 5 ft is 1524 mm, which the third run offers after only reading the box and closing.
        Assert.Equal("1524", next);
    }

    [Theory]
    [InlineData("DUT_MILLIMETERS", "mm", "1524")]
    [InlineData("DUT_DECIMAL_INCHES", "\" (inches)", "60")]
    public void DialogShowsTheSelectionAndTheShortestCurveInDisplayUnits(string units, string symbol, string spacing)
    {
        string[] shown = null;
        Execute("units " + units + "\n" + Topo + "line 0,0,0 10,0,0\nline 0,5,0 5,5,0\n", "2 3\n\n",
            form => { shown = new[] { form.lblUnitSymbol.Text, form.txtDistance.Text, form.txtSelectedTopo.Text, form.txtModelLines.Text }; form.Close(); });

        // The shortest line, 5 ft, is shown as 1524 mm or 60 inches; the last box counts the
        // picked lines, as the "1" in the filter test shows.
        Assert.Equal(new[] { symbol, spacing, "1", "2" }, shown);
    }

    [Fact]
    public void SaveAsCsvWritesTheStartingPointsInMetersAndOpensTheFolder()
    {
        string bin = Path.Combine(dir, "bin");
        Directory.CreateDirectory(bin);
        // A fake explorer.exe, placed first on PATH, writes its arguments to a file named opened,
        // so opening the folder can be checked without a file manager; the colon separator assumes
        // a Unix-style PATH.
        File.WriteAllText(Path.Combine(bin, "explorer.exe"), "#!/bin/sh\necho \"$*\" > \"$(dirname \"$0\")/opened\"\n");
        Process.Start("chmod", "+x " + Path.Combine(bin, "explorer.exe")).WaitForExit();
        string path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
        string label = null;
        try
        {
            // The corner values are in feet and the line is id 2; 10 ft × 0.3048 gives the 3.048 m
            // expected in the file.
            Execute("title site.rvt\ntopography 10,0,0 0,-10,0 0,0,10\nline 1,1,1 2,2,2\n", "2\n\n", form =>
            {
                form.btnSaveAs.PerformClick();
                // Clicking the status label, whose text becomes the file name, is what launches
                // the fake explorer.
                form.toolStripStatusLabel1.PerformClick();
                label = form.toolStripStatusLabel1.Text;
                Modify(form);
            });
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
        }

        string csv = Directory.GetFiles(dir, "*.csv").Single();
        Assert.Equal(label, Path.GetFileName(csv));
        // The name is the model title's stem, a timestamp and the suffix "-meters".
        Assert.Matches(new Regex(@"^site-\d{4}-\d\d-\d\d-\d\d-\d\d-\d\d-meters\.csv$"), label);
        Assert.Equal(new[] { "3.048,0,0", "0,-3.048,0", "0,0,3.048" }, File.ReadAllLines(csv));
        // The fake explorer runs as a separate process, so the test waits up to 100 × 50 ms = 5 s
        // for its file.
        for (int i = 0; i < 100 && !File.Exists(Path.Combine(bin, "opened")); i++)
            System.Threading.Thread.Sleep(50);
        // Explorer is given the CSV's folder with a trailing separator.
        Assert.Equal(dir + Path.DirectorySeparatorChar, File.ReadAllText(Path.Combine(bin, "opened")).Trim());

        bool enabled = true;
        // In a model marked unsaved, Save As must be disabled.
        Execute("unsaved\n" + Topo + "line 1,1,1 2,2,2\n", "2\n\n", form => { enabled = form.btnSaveAs.Enabled; form.Close(); });
        Assert.False(enabled);
    }

    [Fact]
    public void SettingsOfOneRunComeBackInTheNextWhenTheSpacingStillFits()
    {
        string model = Topo + "line 0,0,0 10,0,0\nline 0,5,0 5,5,0\n";
        Execute(model, "2 3\n\n", form =>
        {
            form.numNumberOfPoints.Value = 7;
            form.rbtByDistance.Checked = true;
            // 2.5 ft fits on both the 10 ft line and the 5 ft line, so it is saved and offered
            // again.
            form.txtDistance.Text = "2,5";
            Modify(form);
        });
        object[] again = null, shorter = null;
        // Records what the dialog offers, then closes it without modifying anything.
        Action<frmTopoShaper> read(Func<frmTopoShaper, object[]> values) => form => { values(form); form.Close(); };

        Execute(model, "2 3\n\n", read(form => again = new object[] { form.numNumberOfPoints.Value, form.rbtByDistance.Checked, form.txtDistance.Text }));
        Execute(Topo + "line 0,0,0 10,0,0\nline 0,5,0 2,5,0\n", "2 3\n\n", read(form => shorter = new object[] { form.txtDistance.Text }));

        Assert.Equal(new object[] { 7m, true, "2.5" }, again);
        // With the shortest line only 2 ft long, the saved 2.5 no longer fits, and the shortest
        // length, 2, is offered instead.
        Assert.Equal(new object[] { "2" }, shorter);
    }

    [Fact]
    public void InfoOpensFromTheDialogWithItsLogoAndClosesOnEscape()
    {
        frmInfo info = null;
        bool hadLogo = false;
        Execute(Topo + "line 1,1,1 2,2,2\n", "2\n\n", form =>
        {
            var timer = new Timer { Interval = 50 };
            // Clicking Info does not return until frmInfo is closed, so a second timer, ticking
            // inside that wait, inspects the form and closes it.
            timer.Tick += (s, e) =>
            {
                info = Application.OpenForms.OfType<frmInfo>().FirstOrDefault(f => f.Visible);
                if (info == null) return;
                timer.Stop();
                hadLogo = ((PictureBox)info.Controls["picBoxInfo"]).Image != null;
                // ProcessDialogKey is not public, so Escape is delivered by reflection as if the
                // key had been pressed.
                typeof(frmInfo).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(info, new object[] { Keys.Escape });
            };
            timer.Start();
            form.Controls.OfType<Button>().First(b => b.Text == "Info").PerformClick();
            timer.Dispose();
            form.Close();
        });

        Assert.NotNull(info);
        Assert.True(hadLogo);
        Assert.False(info.Visible);
    }

    [Fact]
    public void FiltersRefuseWrongElementsAndWarningsOnCommitAreDeleted()
    {
        // The line starts above a point of the surface: the stand-in warns and leaves that point out.
        string text = null;
        // Ids: 1 and 2 are surfaces and 3 is the line. The surface pick refuses 3 and takes 1, and
        // the line pick refuses 2 and takes 3.
        Run run = Execute(Topo + "topography 100,0,0 130,0,0 100,30,0\nline -20,-20,3 0,-20,3\n", "3\n1\n2 3\n\n", form =>
        {
            text = form.txtModelLines.Text;
            Modify(form);
        });

        Assert.Contains("Element 3 cannot be picked here.", run.Output);
        Assert.Contains("Element 2 cannot be picked here.", run.Output);
        Assert.Equal("1", text);
        // One point fewer than the 10 of the default run, because the point above the corner is
        // left out.
        Assert.Equal(9, run.Added(1, 4).Count);
        // Any warning raised on commit must be removed before it is printed.
        Assert.DoesNotContain("Warning", run.Output);
    }
}
