// Stand-in for Revit's add-in and user-interface API (Revit cannot be had here): the command and
// application interfaces, the ribbon classes, TaskDialog, which prints to the console, and picking,
// which reads element ids from standard input.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { }
    }
}

namespace Autodesk.Revit.UI
{
    /// <summary>
    /// Revit's Result also has Cancelled, which this stub lacks.
    /// </summary>
    public enum Result { Succeeded, Failed }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; Selection = new Selection.Selection(document); }
        public Document Document { get; }
        public Selection.Selection Selection { get; }
    }

    public class UIApplication
    {
        public UIApplication(UIDocument activeUIDocument) { ActiveUIDocument = activeUIDocument; }
        public UIDocument ActiveUIDocument { get; }
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
    }

    public enum TaskDialogCommonButtons { Ok }

    public static class TaskDialog
    {
        public static void Show(string title, string mainInstruction) => Show(title, mainInstruction, TaskDialogCommonButtons.Ok);

        public static void Show(string title, string mainInstruction, TaskDialogCommonButtons buttons)
        {
            Console.WriteLine("[" + title + "] " + mainInstruction);
        }
    }

    public enum ContextualHelpType { Url }

    public class ContextualHelp
    {
        public ContextualHelp(ContextualHelpType helpType, string helpPath) { }
    }

    public class RibbonItemData
    {
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        public object Image { get; set; }
        public object LargeImage { get; set; }
        public void SetContextualHelp(ContextualHelp help) { }
    }

    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) { }
    }

    public class RibbonItem { }

    public class RibbonPanel
    {
        /// <summary>
        /// The item data is dropped and a blank RibbonItem is returned, unlike Revit, which puts a
        /// button on the panel and returns that button.
        /// </summary>
        public RibbonItem AddItem(RibbonItemData item) => new RibbonItem();
    }

    public class UIControlledApplication
    {
        public RibbonPanel CreateRibbonPanel(string panelName) => new RibbonPanel();
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Element }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);
        bool AllowReference(Reference reference, XYZ position);
    }

    public class Selection
    {
        readonly Document document;

        internal Selection(Document document) { this.document = document; }

        /// <summary>
        /// The object type is ignored here, and cancelling throws
        /// System.OperationCanceledException, whereas Revit throws its own
        /// Autodesk.Revit.Exceptions.OperationCanceledException.
        /// </summary>
        public Reference PickObject(ObjectType objectType, ISelectionFilter filter, string prompt) => Pick(filter, prompt, true)[0];

        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter filter, string prompt) => Pick(filter, prompt, false);

        /// <summary>Reads ids until one is taken (single pick) or an empty line; esc or the end of input cancels.</summary>
        List<Reference> Pick(ISelectionFilter filter, string prompt, bool single)
        {
            Console.WriteLine(prompt + (single ? " (an element id; esc cancels):" : " (element ids, an empty line finishes; esc cancels):"));
            var picked = new List<Reference>();
            while (true)
            {
                string line = Console.ReadLine();
                if (line == null || line.Trim() == "esc")
                    throw new OperationCanceledException("The user aborted the pick operation.");
                if (line.Trim() == "" && !single)
                    return picked;
                foreach (string word in line.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Element element = int.TryParse(word, out int id) ? document.GetElement(new ElementId(id)) : null;
                    if (element == null || !filter.AllowElement(element))
                        Console.WriteLine("Element " + word + " cannot be picked here.");
                    else if (!picked.Exists(r => r.ElementId.IntegerValue == id))
                        picked.Add(new Reference(element));
                    if (single && picked.Count == 1)
                        return picked;
                }
            }
        }
    }
}
