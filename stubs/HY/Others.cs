// Stand-in for the maker's HYView, HYCodeBase, HYRGeometry and Assist libraries, written from
// RoofComponents' calls: only the members it uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.Controls;

namespace HYView
{
	public enum CmdViewType { FloorView }

	public static class SwitchView
	{
		// 0 when the active view suits the command; else the user is told and the answer is not 0.
		public static int SetUsableView(CmdViewType type, ExternalCommandData commandData)
		{
			if (View.ViewChecker.Suits(commandData.Application.ActiveUIDocument.Document.ActiveView, type))
				return 0;
			HYMessageBox.Show("请在平面视图中使用此命令！");
			return 1;
		}
	}
}

namespace HYView.View
{
	public static class ViewChecker
	{
		public static bool Suits(Autodesk.Revit.DB.View view, CmdViewType type) => view != null && view.ViewType == ViewType.FloorPlan;
	}
}

namespace HYCodeBase.XmlUtility
{
	// Reads and writes an XML file through a current node.
	public class XmlHelper
	{
		private XmlDocument document;
		private XmlNode current;
		private string path;

		public void LoadXml(string path, string rootName)
		{
			this.path = path;
			document = new XmlDocument();
			document.Load(path);
			current = document[rootName];
		}

		public List<XmlElement> GetElements() => current.ChildNodes.OfType<XmlElement>().ToList();

		public void SelectNode(string name) { current = current[name]; }

		public void SaveXml(string path) => document.Save(string.IsNullOrEmpty(path) ? this.path : path);
	}
}

namespace HYRGeometry
{
	public static class Geometry
	{
		private const double Epsilon = 1e-6;

		public enum OverlapType { NoOverlap, Connect, Overlap }

		public static bool IsEqual(double a, double b) => Math.Abs(a - b) < Epsilon;
		public static bool IsEqual(XYZ a, XYZ b) => a.DistanceTo(b) < Epsilon;
		public static bool LessThan(double a, double b) => a < b - Epsilon;
		public static bool IsParallel(XYZ a, XYZ b) => a.Normalize().CrossProduct(b.Normalize()).GetLength() < Epsilon;

		// The foot of the perpendicular from the point on the unbounded line.
		public static XYZ CalculateFootPoint(Line line, XYZ point) => CalculateFootPoint(line.GetEndPoint(0), line.GetEndPoint(1), point);

		public static XYZ CalculateFootPoint(XYZ start, XYZ end, XYZ point)
		{
			XYZ direction = (end - start).Normalize();
			return start + direction * (point - start).DotProduct(direction);
		}

		// The angle brought into [0, 2π).
		public static double formatAngle(double angle)
		{
			double turn = 2 * Math.PI;
			angle %= turn;
			return angle < 0 ? angle + turn : angle;
		}

		// How two segments on one line meet: apart, touching at one point, or sharing a piece (given back).
		public static OverlapType IsOverlapOfTwoLine(XYZ start1, XYZ end1, XYZ start2, XYZ end2, ref XYZ overlapStart, ref XYZ overlapEnd, bool checkCollinear, double lengthTolerance, double distanceTolerance)
		{
			XYZ direction = (end1 - start1).Normalize();
			if (checkCollinear && (CalculateFootPoint(start1, end1, start2).DistanceTo(start2) > distanceTolerance || CalculateFootPoint(start1, end1, end2).DistanceTo(end2) > distanceTolerance))
				return OverlapType.NoOverlap;
			double t2 = (start2 - start1).DotProduct(direction), t3 = (end2 - start1).DotProduct(direction);
			double from = Math.Max(0, Math.Min(t2, t3)), to = Math.Min(start1.DistanceTo(end1), Math.Max(t2, t3));
			if (to - from < -lengthTolerance)
				return OverlapType.NoOverlap;
			overlapStart = start1 + direction * from;
			overlapEnd = start1 + direction * Math.Max(from, to);
			return to - from <= lengthTolerance ? OverlapType.Connect : OverlapType.Overlap;
		}
	}

	public class HYLine
	{
		private readonly Line line;
		public HYLine(Line line) { this.line = line; }

		// Whether the point lies on the bounded segment.
		public bool IsPointOnLine(XYZ point)
		{
			XYZ start = line.GetEndPoint(0), end = line.GetEndPoint(1);
			return Math.Abs(point.DistanceTo(start) + point.DistanceTo(end) - start.DistanceTo(end)) < 1e-6;
		}
	}
}

namespace Assist
{
	public static class AssistFunc
	{
		public static double mmToFeet(double mm) => mm / 304.8;
		public static double feetToMM(double feet) => feet * 304.8;
		public static Level GetCurrentViewLevel(Document doc) => doc.ActiveView.GenLevel;
		// The add-in's folder, with no trailing separator.
		public static string GetAppRootPath() => Path.GetDirectoryName(typeof(AssistFunc).Assembly.Location);
	}
}
