// Stand-in for Revit's geometry classes (RevitAPI.dll, Autodesk.Revit.DB): real vector maths, straight
// lines, and box solids whose faces are planar rectangles. Only what RoofComponents calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
	public class XYZ
	{
		public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
		public double X { get; }
		public double Y { get; }
		public double Z { get; }
		public static XYZ BasisX => new XYZ(1, 0, 0);
		public static XYZ BasisY => new XYZ(0, 1, 0);
		public static XYZ BasisZ => new XYZ(0, 0, 1);
		public static XYZ operator +(XYZ a, XYZ b) => new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
		public static XYZ operator -(XYZ a, XYZ b) => new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		public static XYZ operator -(XYZ a) => a.Negate();
		public static XYZ operator *(XYZ a, double d) => new XYZ(a.X * d, a.Y * d, a.Z * d);
		public static XYZ operator *(double d, XYZ a) => a * d;
		public static XYZ operator /(XYZ a, double d) => new XYZ(a.X / d, a.Y / d, a.Z / d);
		public XYZ Negate() => new XYZ(-X, -Y, -Z);
		public double GetLength() => Math.Sqrt(DotProduct(this));
		public XYZ Normalize() => this / GetLength();
		public double DotProduct(XYZ o) => X * o.X + Y * o.Y + Z * o.Z;
		public XYZ CrossProduct(XYZ o) => new XYZ(Y * o.Z - Z * o.Y, Z * o.X - X * o.Z, X * o.Y - Y * o.X);
		public double DistanceTo(XYZ o) => (this - o).GetLength();
		public double AngleTo(XYZ o) => Math.Acos(Math.Max(-1, Math.Min(1, Normalize().DotProduct(o.Normalize()))));
		public bool IsAlmostEqualTo(XYZ o) => DistanceTo(o) < 1e-9;
		public override string ToString() => $"({X:0.####}, {Y:0.####}, {Z:0.####})";
	}

	public class UV
	{
		public UV(double u, double v) { U = u; V = v; }
		public double U { get; }
		public double V { get; }
		public static UV operator +(UV a, UV b) => new UV(a.U + b.U, a.V + b.V);
	}

	public class Transform
	{
		public static Transform Identity => new Transform();
	}

	public class GeometryObject { }

	public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
	{
		private readonly List<GeometryObject> objects;
		public GeometryElement(IEnumerable<GeometryObject> objects) { this.objects = new List<GeometryObject>(objects); }
		// Only the identity transform is ever handed in here.
		public GeometryElement GetTransformed(Transform transform) => new GeometryElement(objects);
		public IEnumerator<GeometryObject> GetEnumerator() => objects.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class GeometryInstance : GeometryObject
	{
		private readonly GeometryElement geometry;
		public GeometryInstance(GeometryElement geometry) { this.geometry = geometry; }
		public GeometryElement GetInstanceGeometry() => geometry;
	}

	public class IntersectionResult
	{
		public XYZ XYZPoint { get; internal set; }
	}

	public class Curve : GeometryObject
	{
		protected XYZ start, end;
		protected Curve(XYZ start, XYZ end, bool bound) { this.start = start; this.end = end; IsBound = bound; }
		public bool IsBound { get; private set; }
		public double Length => start.DistanceTo(end);
		public XYZ GetEndPoint(int index) => index == 0 ? start : end;
		public void MakeUnbound() { IsBound = false; }
		public Curve CreateReversed() => new Line(end, start, IsBound);
		public IntersectionResult Project(XYZ point)
		{
			XYZ d = (end - start).Normalize();
			double t = (point - start).DotProduct(d);
			if (IsBound)
				t = Math.Max(0, Math.Min(Length, t));
			return new IntersectionResult { XYZPoint = start + d * t };
		}
		public double Distance(XYZ point) => Project(point).XYZPoint.DistanceTo(point);
	}

	public class Line : Curve
	{
		internal Line(XYZ start, XYZ end, bool bound) : base(start, end, bound) { }
		public static Line CreateBound(XYZ start, XYZ end) => new Line(start, end, true);
		public static Line CreateUnbound(XYZ origin, XYZ direction) => new Line(origin, origin + direction.Normalize(), false);
		public XYZ Direction => (end - start).Normalize();
		public override string ToString() => $"{start} -> {end}";
	}

	// Revit's arc: RoofComponents only tests for it; the stand-in never makes one.
	public class Arc : Curve
	{
		private Arc() : base(null, null, true) { }
	}

	public enum ElementReferenceType { REFERENCE_TYPE_NONE, REFERENCE_TYPE_LINEAR, REFERENCE_TYPE_SURFACE, REFERENCE_TYPE_CUT_EDGE }

	public class Reference
	{
		internal Reference(Element element, ElementReferenceType type, string key, XYZ point)
		{
			ElementId = element.Id;
			ElementReferenceType = type;
			Key = key;
			GlobalPoint = point;
		}
		public ElementId ElementId { get; }
		public ElementReferenceType ElementReferenceType { get; }
		public XYZ GlobalPoint { get; }
		// Which face or edge of the element's geometry this reference names.
		internal string Key { get; }
	}

	public class Edge : GeometryObject
	{
		private readonly XYZ start, end;
		internal Edge(XYZ start, XYZ end, Reference reference) { this.start = start; this.end = end; Reference = reference; }
		public Reference Reference { get; }
		public Curve AsCurve() => Line.CreateBound(start, end);
	}

	public class EdgeArray : List<Edge> { }

	public class EdgeArrayArray : List<EdgeArray> { }

	public class FaceArray : List<Face>
	{
		public void Append(Face face) => Add(face);
	}

	public class BoundingBoxUV
	{
		public UV Min { get; set; }
		public UV Max { get; set; }
	}

	public abstract class Face : GeometryObject
	{
		public Reference Reference { get; protected set; }
		public EdgeArrayArray EdgeLoops { get; } = new EdgeArrayArray();
		public abstract BoundingBoxUV GetBoundingBox();
		public abstract XYZ Evaluate(UV uv);
	}

	// A rectangle: Origin + u * XVector + v * YVector, 0 <= u <= Width, 0 <= v <= Height.
	public class PlanarFace : Face
	{
		private readonly double width, height;
		internal PlanarFace(Element element, string key, XYZ origin, XYZ xVector, double width, XYZ yVector, double height)
		{
			Origin = origin;
			XVector = xVector;
			YVector = yVector;
			this.width = width;
			this.height = height;
			Reference = new Reference(element, ElementReferenceType.REFERENCE_TYPE_SURFACE, key, null);
			XYZ[] corners = { Evaluate(new UV(0, 0)), Evaluate(new UV(width, 0)), Evaluate(new UV(width, height)), Evaluate(new UV(0, height)) };
			EdgeArray loop = new EdgeArray();
			for (int i = 0; i < 4; i++)
				loop.Add(new Edge(corners[i], corners[(i + 1) % 4], new Reference(element, ElementReferenceType.REFERENCE_TYPE_LINEAR, key + "e" + i, null)));
			EdgeLoops.Add(loop);
		}
		public XYZ Origin { get; }
		public XYZ XVector { get; }
		public XYZ YVector { get; }
		public XYZ FaceNormal => XVector.CrossProduct(YVector).Normalize();
		public override BoundingBoxUV GetBoundingBox() => new BoundingBoxUV { Min = new UV(0, 0), Max = new UV(width, height) };
		public override XYZ Evaluate(UV uv) => Origin + XVector * uv.U + YVector * uv.V;
		internal double DistanceTo(XYZ point)
		{
			XYZ d = point - Origin;
			double u = Math.Max(0, Math.Min(width, d.DotProduct(XVector)));
			double v = Math.Max(0, Math.Min(height, d.DotProduct(YVector)));
			return Evaluate(new UV(u, v)).DistanceTo(point);
		}
	}

	// A box: an origin corner and three perpendicular unit axes (a x b = c) with their lengths; six outward faces.
	public class Solid : GeometryObject
	{
		internal Solid(Element element, XYZ origin, XYZ a, double la, XYZ b, double lb, XYZ c, double lc)
		{
			Volume = la * lb * lc;
			Faces.Append(new PlanarFace(element, "f0", origin, b, lb, a, la));
			Faces.Append(new PlanarFace(element, "f1", origin + c * lc, a, la, b, lb));
			// The side faces run U along a or b and V along c.
			Faces.Append(new PlanarFace(element, "f2", origin, a, la, c, lc));
			Faces.Append(new PlanarFace(element, "f3", origin + a * la + b * lb, -a, la, c, lc));
			Faces.Append(new PlanarFace(element, "f4", origin + b * lb, -b, lb, c, lc));
			Faces.Append(new PlanarFace(element, "f5", origin + a * la, b, lb, c, lc));
		}
		public FaceArray Faces { get; } = new FaceArray();
		public double Volume { get; }
	}

	public enum ViewDetailLevel { Coarse, Medium, Fine }

	/// <summary>
	/// The stub elements' get_Geometry ignores View and DetailLevel and always makes references,
	/// unlike Revit, which gives geometry as that view or detail level shows it.
	/// </summary>
	public class Options
	{
		public bool ComputeReferences { get; set; }
		public View View { get; set; }
		public ViewDetailLevel DetailLevel { get; set; }
	}

	public class BoundingBoxXYZ
	{
		public XYZ Min { get; set; }
		public XYZ Max { get; set; }
	}

	public class Outline
	{
		public Outline(XYZ min, XYZ max) { MinimumPoint = min; MaximumPoint = max; }
		public XYZ MinimumPoint { get; }
		public XYZ MaximumPoint { get; }
	}
}
