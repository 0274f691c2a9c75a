// Stand-in for Revit's elements (RevitAPI.dll, Autodesk.Revit.DB and .DB.Architecture): walls and roofs are
// boxes, families carry the parameters of their stand-in family file. The host builds a model with the
// public constructors; the add-in's own changes go through Document.Create and need a transaction.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
	public enum BuiltInCategory { OST_GenericModel = -2000151, OST_Roofs = -2000035, OST_Walls = -2000011 }

	public enum BuiltInParameter { SYMBOL_ID_PARAM = -1002050 }

	public class ElementId
	{
		public ElementId(int id) { IntegerValue = id; }
		public int IntegerValue { get; }
		public override bool Equals(object obj) => obj is ElementId other && other.IntegerValue == IntegerValue;
		public override int GetHashCode() => IntegerValue;
		public override string ToString() => IntegerValue.ToString();
	}

	public class Category
	{
		internal Category(BuiltInCategory category) { Id = new ElementId((int)category); }
		public ElementId Id { get; }
	}

	public class Definition
	{
		internal Definition(string name) { Name = name; }
		public string Name { get; }
	}

	public class Parameter
	{
		private readonly Element element;
		private double value;
		private ElementId id;
		/// <summary>
		/// Each stub parameter holds both a double and an id, and Set fills either one, unlike
		/// Revit, where a parameter has a single StorageType.
		/// </summary>
		internal Parameter(Element element, string name, double value) { this.element = element; Definition = new Definition(name); this.value = value; }
		public Definition Definition { get; }
		/// <summary>
		/// Always false in this stub, unlike Revit, where some parameters are read-only and report
		/// true.
		/// </summary>
		public bool IsReadOnly => false;
		public double AsDouble() => value;
		public ElementId AsElementId() => id;
		public bool Set(double newValue) { element.Document.CheckModifiable(); value = newValue; return true; }
		public bool Set(int newValue) => Set((double)newValue);
		public bool Set(ElementId newValue) { element.Document.CheckModifiable(); id = newValue; return true; }
		public override string ToString() => Definition.Name + "=" + (id != null ? "id " + id : value.ToString("0.######"));
	}

	public class ElementSet { }

	public class Location { }

	public class LocationPoint : Location
	{
		internal LocationPoint(XYZ point) { Point = point; }
		public XYZ Point { get; }
		public override string ToString() => Point.ToString();
	}

	public class LocationCurve : Location
	{
		internal LocationCurve(Curve curve) { Curve = curve; }
		public Curve Curve { get; }
		public override string ToString() => Curve.ToString();
	}

	public class Element
	{
		private readonly List<Parameter> parameters = new List<Parameter>();

		protected Element(Document document, string name)
		{
			Document = document;
			Name = name;
			document.Add(this);
		}

		public ElementId Id { get; internal set; }
		public virtual string Name { get; }
		public Category Category { get; protected set; }
		public Document Document { get; }
		public Location Location { get; protected set; }
		public ElementId LevelId { get; protected set; }

		// The stand-in's own way for a host to give an element a parameter (value in feet or radians).
		public Parameter AddParameter(string name, double value)
		{
			Parameter parameter = new Parameter(this, name, value);
			parameters.Add(parameter);
			return parameter;
		}

		public Parameter LookupParameter(string name) => parameters.Find(p => p.Definition.Name == name);
		/// <summary>
		/// Finds the parameter by the enum member's name among the parameters the host added,
		/// unlike Revit, which looks it up by built-in id.
		/// </summary>
		public Parameter get_Parameter(BuiltInParameter parameter) => LookupParameter(parameter.ToString());
		public IList<Parameter> GetOrderedParameters() => parameters;

		public virtual GeometryElement get_Geometry(Options options) => null;

		/// <summary>
		/// The view is ignored, unlike Revit, which can give a box particular to the view passed
		/// in.
		/// </summary>
		public virtual BoundingBoxXYZ get_BoundingBox(View view)
		{
			List<XYZ> points = new List<XYZ>();
			foreach (Face face in Faces())
				foreach (Edge edge in face.EdgeLoops[0])
					points.Add(edge.AsCurve().GetEndPoint(0));
			return points.Count == 0 ? null : BoxOf(points.ToArray());
		}

		internal static BoundingBoxXYZ BoxOf(params XYZ[] points)
		{
			double[] min = { double.MaxValue, double.MaxValue, double.MaxValue }, max = { double.MinValue, double.MinValue, double.MinValue };
			foreach (XYZ p in points)
			{
				double[] c = { p.X, p.Y, p.Z };
				for (int i = 0; i < 3; i++)
				{
					if (c[i] < min[i]) min[i] = c[i];
					if (c[i] > max[i]) max[i] = c[i];
				}
			}
			return new BoundingBoxXYZ { Min = new XYZ(min[0], min[1], min[2]), Max = new XYZ(max[0], max[1], max[2]) };
		}

		internal IEnumerable<Face> Faces()
		{
			GeometryElement geometry = get_Geometry(new Options { ComputeReferences = true });
			if (geometry == null)
				yield break;
			foreach (GeometryObject obj in geometry)
				if (obj is Solid solid)
					foreach (Face face in solid.Faces)
						yield return face;
		}

		public GeometryObject GetGeometryObjectFromReference(Reference reference)
		{
			foreach (Face face in Faces())
			{
				if (face.Reference.Key == reference.Key)
					return face;
				foreach (Edge edge in face.EdgeLoops[0])
					if (edge.Reference.Key == reference.Key)
						return edge;
			}
			return null;
		}
	}

	public class HostObject : Element
	{
		protected HostObject(Document document, string name) : base(document, name) { }
	}

	public class Level : Element
	{
		public Level(Document document, string name, double elevation) : base(document, name) { Elevation = elevation; }
		public double Elevation { get; }
	}

	public enum ViewType { FloorPlan, ThreeD }

	public class View : Element
	{
		public View(Document document, string name, ViewType viewType, Level genLevel) : base(document, name)
		{
			ViewType = viewType;
			GenLevel = genLevel;
		}
		public ViewType ViewType { get; }
		public Level GenLevel { get; }
		/// <summary>
		/// Fixed at true, unlike Revit, where some views, such as view templates, cannot be
		/// printed.
		/// </summary>
		public bool CanBePrinted => true;
		/// <summary>
		/// Fixed at the X axis, unlike Revit, where it follows the view's orientation.
		/// </summary>
		public XYZ RightDirection { get; } = XYZ.BasisX;
	}

	// A straight wall: a box around its location line, from its base level up to its height.
	public class Wall : HostObject
	{
		private readonly double thickness, height, baseZ;

		public Wall(Document document, string name, Line line, double thickness, double height, Level level) : base(document, name)
		{
			Category = new Category(BuiltInCategory.OST_Walls);
			Location = new LocationCurve(line);
			LevelId = level.Id;
			this.thickness = thickness;
			this.height = height;
			baseZ = level.Elevation;
		}

		// The exterior side: left of the location line, as for walls drawn clockwise.
		public XYZ Orientation => XYZ.BasisZ.CrossProduct(((Location as LocationCurve).Curve as Line).Direction);

		public override GeometryElement get_Geometry(Options options)
		{
			Line line = (Location as LocationCurve).Curve as Line;
			XYZ start = line.GetEndPoint(0);
			XYZ origin = new XYZ(start.X, start.Y, baseZ) - Orientation * (thickness / 2);
			return new GeometryElement(new GeometryObject[] { new Solid(this, origin, line.Direction, line.Length, Orientation, thickness, XYZ.BasisZ, height) });
		}
	}

	public class RoofBase : HostObject
	{
		protected RoofBase(Document document, string name) : base(document, name) { }
	}

	// A flat roof: one box between two corners; its 厚度 is the box's height.
	public class FootPrintRoof : RoofBase
	{
		private readonly XYZ min, max;

		public FootPrintRoof(Document document, string name, XYZ min, XYZ max) : base(document, name)
		{
			Category = new Category(BuiltInCategory.OST_Roofs);
			this.min = min;
			this.max = max;
			AddParameter("厚度", max.Z - min.Z);
		}

		public override GeometryElement get_Geometry(Options options)
		{
			return new GeometryElement(new GeometryObject[] { new Solid(this, min, XYZ.BasisX, max.X - min.X, XYZ.BasisY, max.Y - min.Y, XYZ.BasisZ, max.Z - min.Z) });
		}
	}

	public class ElementType : Element
	{
		protected ElementType(Document document, string name) : base(document, name) { }
	}

	public class Family : Element
	{
		public Family(Document document, string name) : base(document, name) { }
	}

	// Every stand-in family is a generic model.
	public class FamilySymbol : ElementType
	{
		public FamilySymbol(Family family, string name) : base(family.Document, name)
		{
			Family = family;
			Category = new Category(BuiltInCategory.OST_GenericModel);
		}
		public Family Family { get; }
		public string FamilyName => Family.Name;
		public bool IsActive { get; private set; }
		public void Activate()
		{
			Document.CheckModifiable();
			IsActive = true;
		}
	}

	// A placed family instance has no solid: its bounding box is its location.
	public class FamilyInstance : Element
	{
		public FamilyInstance(FamilySymbol symbol, XYZ point, XYZ handOrientation, Element host) : this(symbol, host)
		{
			Location = new LocationPoint(point);
			HandOrientation = handOrientation;
		}

		internal FamilyInstance(FamilySymbol symbol, Line line, Element host) : this(symbol, host)
		{
			Location = new LocationCurve(line);
			HandOrientation = line.Direction;
		}

		private FamilyInstance(FamilySymbol symbol, Element host) : base(symbol.Document, symbol.Name)
		{
			Symbol = symbol;
			Host = host;
			Category = symbol.Category;
			foreach (Parameter parameter in symbol.GetOrderedParameters())
				AddParameter(parameter.Definition.Name, parameter.AsDouble());
		}

		public FamilySymbol Symbol { get; }
		public Element Host { get; }
		public XYZ HandOrientation { get; }
		internal void SetLevel(Level level) { LevelId = level?.Id; }
		/// <summary>
		/// Always empty here, unlike Revit, which gives the symbol's geometry before placement.
		/// </summary>
		public GeometryElement GetOriginalGeometry(Options options) => new GeometryElement(new GeometryObject[0]);
		/// <summary>
		/// Always the identity, unlike Revit, which gives the instance's placement.
		/// </summary>
		public Transform GetTransform() => Transform.Identity;

		public override BoundingBoxXYZ get_BoundingBox(View view)
		{
			if (Location is LocationPoint point)
				return BoxOf(point.Point);
			Curve curve = (Location as LocationCurve).Curve;
			return BoxOf(curve.GetEndPoint(0), curve.GetEndPoint(1));
		}
	}
}

namespace Autodesk.Revit.DB.Architecture
{
	// The type of a gutter: SYMBOL_ID_PARAM holds the id of its profile's family symbol.
	public class GutterType : ElementType
	{
		public GutterType(Document document, string name) : base(document, name)
		{
			AddParameter(BuiltInParameter.SYMBOL_ID_PARAM.ToString(), 0);
		}

		/// <summary>
		/// Copies only the profile id and accepts a name already in use, unlike Revit, which copies
		/// every parameter and throws on a duplicate name.
		/// </summary>
		public ElementType Duplicate(string name)
		{
			Document.CheckModifiable();
			GutterType type = new GutterType(Document, name);
			ElementId profile = get_Parameter(BuiltInParameter.SYMBOL_ID_PARAM).AsElementId();
			if (profile != null)
				type.get_Parameter(BuiltInParameter.SYMBOL_ID_PARAM).Set(profile);
			return type;
		}
	}

	// A gutter swept along a roof edge.
	public class Gutter : Element
	{
		private GutterType gutterType;

		internal Gutter(GutterType type, Reference edge) : base(type.Document, type.Name)
		{
			gutterType = type;
			Element roof = Document.GetElement(edge);
			Location = new LocationCurve((roof.GetGeometryObjectFromReference(edge) as Edge).AsCurve());
		}

		public override string Name => gutterType.Name;

		public GutterType GutterType
		{
			get => gutterType;
			set
			{
				Document.CheckModifiable();
				gutterType = value;
			}
		}
	}
}
