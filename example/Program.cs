// Does Revit's part for RoofComponents: makes the stand-in application with a small model, starts the
// add-in's command as Revit does, then prints every element of the model.
using System;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using RoofComponents;

public static class Program
{
	// A level with its floor plan; a flat roof on three walls: A and B parallel and 1 ft apart, C 4.5 ft
	// from A; a generic model on C's side; one gutter type.
	public static Document MakeModel()
	{
		Document doc = new Document(new Application());
		Level level = new Level(doc, "标高 1", 0);
		doc.ActiveView = new View(doc, "标高 1", ViewType.FloorPlan, level);
		new FootPrintRoof(doc, "平屋顶", new XYZ(-1, -6, 10), new XYZ(21, 3, 10.5)).AddParameter("宽度", 1);
		new Wall(doc, "墙 A", Line.CreateBound(new XYZ(0, 0, 0), new XYZ(20, 0, 0)), 0.5, 10, level);
		new Wall(doc, "墙 B", Line.CreateBound(new XYZ(2, 1.5, 0), new XYZ(18, 1.5, 0)), 0.5, 10, level);
		Wall wallC = new Wall(doc, "墙 C", Line.CreateBound(new XYZ(0, -5, 0), new XYZ(20, -5, 0)), 0.5, 10, level);
		FamilySymbol symbol = new FamilySymbol(new Family(doc, "窗套"), "窗套");
		symbol.AddParameter("Width", 3);
		new FamilyInstance(symbol, new XYZ(10, -4.75, 8), XYZ.BasisX, wallC);
		new GutterType(doc, "檐沟");
		return doc;
	}

	public static Result Run(Document doc)
	{
		string message = "";
		return new Command().Execute(new ExternalCommandData(new UIApplication(new UIDocument(doc))), ref message, new ElementSet());
	}

	public static void Main()
	{
		Document doc = MakeModel();
		Result result = Run(doc);
		Console.WriteLine("结果：" + result);
		foreach (Element e in new FilteredElementCollector(doc))
		{
			string host = e is FamilyInstance instance && instance.Host != null ? "  主体 " + instance.Host.Id : "";
			string type = e is Gutter gutter ? "  类型 " + gutter.GutterType.Id : "";
			Console.WriteLine($"{e.Id}  {e.GetType().Name}  {e.Name}  {e.Location}{host}{type}  {string.Join("  ", e.GetOrderedParameters())}");
		}
	}
}
