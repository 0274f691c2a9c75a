// Stand-in for RevitAPIUI.dll (Autodesk.Revit.UI, .UI.Selection), Revit's attributes and exceptions.
// Picking is the user's: Selection writes the prompt and the elements the filter allows to the console
// and reads the picks from standard input, one a line: an element id and, optionally, a point "x y z" in feet.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Attributes
{
	public enum TransactionMode { Manual }
	public enum RegenerationOption { Manual }
	public enum JournalingMode { NoCommandData }

	/// <summary>
	/// These attributes ignore their arguments in this stub, whereas Revit reads them to choose how
	/// it runs the command.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class TransactionAttribute : Attribute { public TransactionAttribute(TransactionMode mode) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public class RegenerationAttribute : Attribute { public RegenerationAttribute(RegenerationOption option) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public class JournalingAttribute : Attribute { public JournalingAttribute(JournalingMode mode) { } }
}

namespace Autodesk.Revit.Exceptions
{
	// What a pick throws when the user cancels it (Esc in Revit; an empty answer here).
	public class OperationCanceledException : Exception { }
}

namespace Autodesk.Revit.UI
{
	using Autodesk.Revit.UI.Selection;

	public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

	public interface IExternalCommand
	{
		Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
	}

	public class ExternalCommandData
	{
		public ExternalCommandData(UIApplication application) { Application = application; }
		public UIApplication Application { get; }
	}

	public class UIApplication
	{
		public UIApplication(UIDocument document) { ActiveUIDocument = document; }
		public UIDocument ActiveUIDocument { get; }
		public ApplicationServices.Application Application => ActiveUIDocument.Document.Application;
	}

	public class UIDocument
	{
		public UIDocument(Document document)
		{
			Document = document;
			Selection = new Selection.Selection(document);
		}
		public Document Document { get; }
		public Selection.Selection Selection { get; }
	}

	// Revit's preview of a view; the stand-in draws nothing.
	public class PreviewControl : System.Windows.UIElement, IDisposable
	{
		public PreviewControl(Document document, ElementId viewId) { }
		public void Dispose() { }
	}
}

namespace Autodesk.Revit.UI.Selection
{
	public enum ObjectType { Element, Face }

	public interface ISelectionFilter
	{
		bool AllowElement(Element elem);
		bool AllowReference(Reference reference, XYZ position);
	}

	public class Selection
	{
		private readonly Document document;
		internal Selection(Document document) { this.document = document; }

		public Reference PickObject(ObjectType objectType, ISelectionFilter filter, string prompt) => Pick(objectType, filter, prompt, false)[0];

		// Several picks, one a line, ended by an empty line.
		public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter filter, string prompt) => Pick(objectType, filter, prompt, true);

		private List<Reference> Pick(ObjectType objectType, ISelectionFilter filter, string prompt, bool many)
		{
			Console.WriteLine(prompt + (objectType == ObjectType.Face ? " 输入：图元 id x y z（面上的点）" : " 输入：图元 id [x y z]") + (many ? "，每行一个，空行结束" : "，空行取消"));
			foreach (Element element in document.Elements.Where(e => e.Category != null && filter.AllowElement(e)))
				Console.WriteLine($"  {element.Id}  {element.GetType().Name}  {element.Name}");
			List<Reference> picks = new List<Reference>();
			while (true)
			{
				string line = Console.ReadLine();
				if (string.IsNullOrWhiteSpace(line))
				{
					if (picks.Count == 0)
						throw new Exceptions.OperationCanceledException();
					return picks;
				}
				Reference reference = ToReference(objectType, filter, line);
				if (reference == null)
					Console.WriteLine("不能选择：" + line);
				else if (!many)
					return new List<Reference> { reference };
				else
					picks.Add(reference);
			}
		}

		private Reference ToReference(ObjectType objectType, ISelectionFilter filter, string line)
		{
			double[] numbers;
			try
			{
				numbers = line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(t => double.Parse(t, CultureInfo.InvariantCulture)).ToArray();
			}
			catch (FormatException)
			{
				return null;
			}
			Element element = document.GetElement(new ElementId((int)numbers[0]));
			XYZ point = numbers.Length >= 4 ? new XYZ(numbers[1], numbers[2], numbers[3]) : null;
			if (element == null || element.Category == null || !filter.AllowElement(element))
				return null;
			if (objectType == ObjectType.Element)
				return new Reference(element, ElementReferenceType.REFERENCE_TYPE_NONE, null, point);
			// Only planar faces can be picked here, and the one taken is the face nearest the
			// typed point; Revit lets the user pick any face under the cursor.
			PlanarFace face = point == null ? null : element.Faces().OfType<PlanarFace>().OrderBy(f => f.DistanceTo(point)).FirstOrDefault();
			if (face == null)
				return null;
			Reference reference = new Reference(element, ElementReferenceType.REFERENCE_TYPE_SURFACE, face.Reference.Key, point);
			return filter.AllowReference(reference, point) ? reference : null;
		}
	}
}
