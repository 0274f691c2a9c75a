// Stand-in for Revit's documents, transactions, element collection and application (RevitAPI.dll):
// an in-memory model. A family document is read from and saved to a stand-in family file (.rfa):
// plain text, one family parameter a line, name=value, in feet or radians.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
	public class SaveAsOptions
	{
		public bool OverwriteExistingFile { get; set; }
	}

	public class FamilyParameter
	{
		internal FamilyParameter(string name, double value) { Definition = new Definition(name); Value = value; }
		public Definition Definition { get; }
		internal double Value { get; set; }
	}

	public class FamilyManager
	{
		private readonly Document document;
		internal FamilyManager(Document document, List<FamilyParameter> parameters) { this.document = document; Parameters = parameters; }
		internal List<FamilyParameter> Parameters { get; }
		public FamilyParameter get_Parameter(string name) => Parameters.Find(p => p.Definition.Name == name);
		public void Set(FamilyParameter parameter, double value)
		{
			document.CheckModifiable();
			parameter.Value = value;
		}
	}

	public class Document : IDisposable
	{
		private readonly List<Element> elements = new List<Element>();
		private int nextId = 1;
		internal Transaction OpenTransaction;

		public Document(ApplicationServices.Application application)
		{
			Application = application;
			Create = new Creation.Document(this);
		}

		private Document(ApplicationServices.Application application, IEnumerable<FamilyParameter> parameters) : this(application)
		{
			FamilyManager = new FamilyManager(this, parameters.ToList());
			new View(this, "{三维}", ViewType.ThreeD, null);
		}

		public ApplicationServices.Application Application { get; }
		public Creation.Document Create { get; }
		public View ActiveView { get; set; }
		public FamilyManager FamilyManager { get; }
		public bool IsFamilyDocument => FamilyManager != null;

		internal IEnumerable<Element> Elements => elements;

		internal void Add(Element element)
		{
			element.Id = new ElementId(nextId++);
			elements.Add(element);
		}

		internal void RemoveSince(int count) => elements.RemoveRange(count, elements.Count - count);

		internal int Count => elements.Count;

		internal void CheckModifiable()
		{
			if (OpenTransaction == null)
				throw new InvalidOperationException("Attempt to modify the model outside of transaction.");
		}

		public Element GetElement(ElementId id) => elements.Find(e => e.Id.Equals(id));
		public Element GetElement(Reference reference) => GetElement(reference.ElementId);
		/// <summary>
		/// Regenerate does nothing in this stub, whereas Revit recomputes the model here.
		/// </summary>
		public void Regenerate() { }

		// Loads a stand-in family file as one family with one type named like the file.
		public bool LoadFamily(string path, out Family family)
		{
			CheckModifiable();
			family = null;
			string name = Path.GetFileNameWithoutExtension(path);
			if (elements.Any(e => e is Family && e.Name == name))
				return false;
			family = new Family(this, name);
			FamilySymbol symbol = new FamilySymbol(family, name);
			foreach (FamilyParameter parameter in ReadFamilyFile(path))
				symbol.AddParameter(parameter.Definition.Name, parameter.Value);
			return true;
		}

		public Document EditFamily(Family family)
		{
			FamilySymbol symbol = elements.OfType<FamilySymbol>().First(s => s.Family == family);
			return new Document(Application, symbol.GetOrderedParameters().Select(p => new FamilyParameter(p.Definition.Name, p.AsDouble())));
		}

		private string path;

		internal static Document OpenFamilyFile(ApplicationServices.Application application, string path) => new Document(application, ReadFamilyFile(path)) { path = path };

		private static IEnumerable<FamilyParameter> ReadFamilyFile(string path)
		{
			foreach (string line in File.ReadAllLines(path))
			{
				int split = line.IndexOf('=');
				if (split > 0)
					yield return new FamilyParameter(line.Substring(0, split).Trim(), double.Parse(line.Substring(split + 1), CultureInfo.InvariantCulture));
			}
		}

		public void SaveAs(string path, SaveAsOptions options)
		{
			if (File.Exists(path) && !options.OverwriteExistingFile)
				throw new InvalidOperationException("File already exists: " + path);
			File.WriteAllLines(path, FamilyManager.Parameters.Select(p => p.Definition.Name + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
		}

		/// <summary>
		/// saveModified is ignored in this stub: it never saves on close, whereas Revit saves a
		/// modified document when it is true. It only forgets the path, so the file can be opened
		/// again.
		/// </summary>
		public bool Close(bool saveModified)
		{
			Application.OpenFiles.Remove(path);
			return true;
		}
		public void Dispose() { }
	}

	// Transaction, SubTransaction and TransactionGroup: RollBack takes away the elements added since Start.
	public abstract class TransactionBase
	{
		protected readonly Document document;
		private int mark = -1;
		protected TransactionBase(Document document) { this.document = document; }
		public bool HasStarted() => mark >= 0;
		protected void Begin() { mark = document.Count; }
		public void Commit() => Finish(true);
		public void RollBack() => Finish(false);
		/// <summary>
		/// Rolling back here removes only the elements added since Start, leaving changed parameter
		/// values as they are; Revit undoes every change made since Start.
		/// </summary>
		protected virtual void Finish(bool keep)
		{
			if (mark < 0)
				throw new InvalidOperationException("The transaction has not been started.");
			if (!keep)
				document.RemoveSince(mark);
			mark = -1;
		}
	}

	public class Transaction : TransactionBase
	{
		public Transaction(Document document, string name) : base(document) { }
		public void Start()
		{
			if (document.OpenTransaction != null)
				throw new InvalidOperationException("Another transaction is already open.");
			Begin();
			document.OpenTransaction = this;
		}
		protected override void Finish(bool keep)
		{
			base.Finish(keep);
			document.OpenTransaction = null;
		}
	}

	public class SubTransaction : TransactionBase
	{
		public SubTransaction(Document document) : base(document) { }
		public void Start()
		{
			document.CheckModifiable();
			Begin();
		}
	}

	public class TransactionGroup : TransactionBase
	{
		public TransactionGroup(Document document, string name) : base(document) { }
		public void Start()
		{
			if (document.OpenTransaction != null)
				throw new InvalidOperationException("A transaction is open.");
			Begin();
		}
	}

	public abstract class ElementFilter
	{
		internal abstract bool Passes(Element element);
	}

	// Passes the elements whose bounding box meets the outline (touching counts).
	public class BoundingBoxIntersectsFilter : ElementFilter
	{
		private readonly Outline outline;
		public BoundingBoxIntersectsFilter(Outline outline) { this.outline = outline; }
		internal override bool Passes(Element element)
		{
			BoundingBoxXYZ box = element.get_BoundingBox(null);
			const double tolerance = 1e-9;
			return box != null
				&& box.Min.X <= outline.MaximumPoint.X + tolerance && outline.MinimumPoint.X <= box.Max.X + tolerance
				&& box.Min.Y <= outline.MaximumPoint.Y + tolerance && outline.MinimumPoint.Y <= box.Max.Y + tolerance
				&& box.Min.Z <= outline.MaximumPoint.Z + tolerance && outline.MinimumPoint.Z <= box.Max.Z + tolerance;
		}
	}

	/// <summary>
	/// Enumerating with no filter applied works in this stub, whereas Revit throws
	/// InvalidOperationException until a filter such as OfClass or OfCategory is applied.
	/// </summary>
	public class FilteredElementCollector : IEnumerable<Element>
	{
		private IEnumerable<Element> elements;
		public FilteredElementCollector(Document document) { elements = document.Elements.ToList(); }
		public FilteredElementCollector OfClass(Type type) { elements = elements.Where(type.IsInstanceOfType); return this; }
		public FilteredElementCollector OfCategory(BuiltInCategory category) { elements = elements.Where(e => e.Category != null && e.Category.Id.IntegerValue == (int)category); return this; }
		public FilteredElementCollector WherePasses(ElementFilter filter) { elements = elements.Where(filter.Passes); return this; }
		public IList<Element> ToElements() => elements.ToList();
		public IEnumerator<Element> GetEnumerator() => elements.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public enum ShellLayerType { Interior, Exterior }

	public static class HostObjectUtils
	{
		// A wall's interior or exterior side face.
		public static IList<Reference> GetSideFaces(HostObject host, ShellLayerType side)
		{
			XYZ normal = (host as Wall).Orientation * (side == ShellLayerType.Exterior ? 1 : -1);
			return host.Faces().OfType<PlanarFace>().Where(f => f.FaceNormal.IsAlmostEqualTo(normal)).Select(f => f.Reference).ToList();
		}

		public static IList<Reference> GetTopFaces(HostObject host)
		{
			return host.Faces().OfType<PlanarFace>().Where(f => f.FaceNormal.Z > 0).Select(f => f.Reference).ToList();
		}
	}
}

namespace Autodesk.Revit.DB.Structure
{
	public enum StructuralType { NonStructural }
}

namespace Autodesk.Revit.DB.Events
{
	// The stand-in posts no failures: nothing raises the event, and the arguments hold nothing.
	public class FailuresProcessingEventArgs : EventArgs { }
}

namespace Autodesk.Revit.Creation
{
	using Autodesk.Revit.DB;

	public class Application
	{
		public Options NewGeometryOptions() => new Options();
	}

	public class Document
	{
		private readonly DB.Document document;
		internal Document(DB.Document document) { this.document = document; }

		// A face-based instance along a line on the referenced face.
		public FamilyInstance NewFamilyInstance(Reference face, Line line, FamilySymbol symbol)
		{
			document.CheckModifiable();
			return new FamilyInstance(symbol, line, document.GetElement(face));
		}

		public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, Level level, StructuralType structuralType)
		{
			document.CheckModifiable();
			FamilyInstance instance = new FamilyInstance(symbol, location, XYZ.BasisX, host);
			instance.SetLevel(level);
			return instance;
		}

		public Gutter NewGutter(GutterType type, Reference edge)
		{
			document.CheckModifiable();
			return new Gutter(type, edge);
		}
	}
}

namespace Autodesk.Revit.ApplicationServices
{
	using System.Collections.Generic;
	using Autodesk.Revit.DB;

	public class Application
	{
		/// <summary>
		/// The version is fixed here, whereas Revit gives the version of the running program.
		/// </summary>
		public string VersionNumber => "2020";
		public Creation.Application Create { get; } = new Creation.Application();
		public event EventHandler<FailuresProcessingEventArgs> FailuresProcessing;
		internal readonly HashSet<string> OpenFiles = new HashSet<string>();

		// Refuses a file that is open already, as the dialog's preview expects (此族已被打开).
		public Document OpenDocumentFile(string path)
		{
			Document document = Document.OpenFamilyFile(this, path);
			if (!OpenFiles.Add(path))
				throw new InvalidOperationException("The file is already open: " + path);
			return document;
		}
	}
}
