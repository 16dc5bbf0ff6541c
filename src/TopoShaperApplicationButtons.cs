/*
 * Registers the add-in with Revit. On startup it creates a ribbon panel holding one push button
 * that runs the topography shaping command, and on shutdown it only reports success. The button is
 * bound to a command class by its full name inside this same assembly, and its two icons are read
 * as files from the assembly's folder, so the DLL and both PNG files must be deployed side by
 * side.
 */
using Autodesk.Revit.UI;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using System;

namespace Dravora
{
    public class TopoShaperApplicationButtons : IExternalApplication
    {
        /// <summary>
        /// OnStartup allocates nothing that needs releasing, so shutdown has no cleanup to do.
        /// </summary>
        public Result OnShutdown( UIControlledApplication application )
        {
            return Result.Succeeded;
        }

        /// <summary>
        /// Runs once when Revit loads the add-in, and the whole panel and button setup happens
        /// here. Any exception thrown before the final return, such as a failed icon load, aborts
        /// startup before the button is added.
        /// </summary>
        public Result OnStartup( UIControlledApplication application )
        {
            // Create panel button will go into
            RibbonPanel ribbonPanel = application.CreateRibbonPanel( "Topography" );

            // Load assembly from which this code executes
            string thisAssemblyPath
              = System.Reflection.Assembly.GetExecutingAssembly().Location;

            // Image folder
            string imageAssemblyPath = System.IO.Path.GetDirectoryName( thisAssemblyPath );

            // Create Button
            PushButtonData btnMainData = new PushButtonData( "RunTopoShaperCommandButton",
              "Topo Shaper",
              thisAssemblyPath,
              "Dravora.SolriBex" );

            // The icon path is the assembly folder joined to the file name with a forward slash,
            // e.g. C:\Addins plus /SolriBex32x32.png, which Uri accepts as a local file path. The
            // 32-pixel image is used for the large button and the 16-pixel one for the small
            // button.
            btnMainData.LargeImage = new BitmapImage( new Uri( imageAssemblyPath + "/SolriBex32x32.png" ) );
            btnMainData.Image = new BitmapImage( new Uri( imageAssemblyPath + "/SolriBex16x16.png" ) );
            // The short tooltip appears on hover, and LongDescription adds the extended text when
            // the tooltip expands.
            btnMainData.ToolTip = "Shape topography with model lines. Select topography instance, then select model lines on which to place topo points. Point can be created by number of division or by distance per line.";
            // Environment.NewLine between the sentences puts each one on its own line in the
            // expanded tooltip.
            btnMainData.LongDescription = "If there are more than one topography instance, tool will prompt to select only one. " + Environment.NewLine + "All model lines are supported: lines, arcs, ellipses, curves and nurbs. " + Environment.NewLine + "Make sure that selected model lines are not closed loops, otherwise the tool will warn and ignore them. " + Environment.NewLine + "If there are closed loops (circles, ellipses) to be used, then divide them into 2 or more parts with Split Element tool. " + Environment.NewLine + "Topography is a mesh object so points division should be thought carefully. More points does not mean better results. " + Environment.NewLine + "Current state of topography can be saved into CSV points file with which original state can be returned later using Revit Massing & Site > Toposurface > Create from Import > Specify Points File tool. " + Environment.NewLine + "Saved topography points CSV file is always in Meters. Revit model must be saved before using this option.";

            // Get contextual help UI API object
            ContextualHelp ch = new ContextualHelp( ContextualHelpType.Url, @"https://www.vendor.example/revit-add-in-shape-topography-with-model-lines/" );

            // Assign 'F1' contextual help to button
            btnMainData.SetContextualHelp( ch );
            // When the button is pressed, Revit resolves the class name Dravora.SolriBex inside
            // this assembly. Renaming or moving that command class breaks the button.
            ribbonPanel.AddItem( btnMainData );
            // Succeeded tells Revit the panel and button were created, so the add-in stays loaded.
            return Result.Succeeded;
        }
    }

}
