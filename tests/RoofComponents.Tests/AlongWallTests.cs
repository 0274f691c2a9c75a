/*
 * Runs the along-wall placement on the sample model for three categories and checks what it adds:
 * a gutter on the roof edge, horsehead gutters over generic models, and an outer gutter between
 * two walls. Each test builds a fresh model, chooses a category, clicks the along-wall button and
 * answers the picks with typed lines. A refused pick still ends the command with Succeeded.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Xunit;

public class AlongWallTests : ShippedData
{
	private readonly Document doc = Program.MakeModel();

	private Element Named(string name) => new FilteredElementCollector(doc).First(e => e.Name == name);

	private List<FamilyInstance> Placed(string family) =>
		new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Where(i => i.Symbol.FamilyName == family).ToList();

	private Result Draw(string category, string picks, out User user) =>
		User.Run(doc, picks, out user, form =>
		{
			User.Choose(form, category);
			User.Find<Button>(form, "btnAlongWall").PerformClick();
		});

	private static void AssertLine(XYZ start, XYZ end, Curve curve)
	{
		Assert.True(start.IsAlmostEqualTo(curve.GetEndPoint(0)), curve.ToString());
		Assert.True(end.IsAlmostEqualTo(curve.GetEndPoint(1)), curve.ToString());
	}

	[Fact]
	public void PutsAGutterOfTheRoofWidthsProfileOnTheRoofEdgeOverThePickedWall()
	{
		// The point 10 -0.25 5 is on wall A's side toward C, since A is 0.5 ft thick along y 0.
		// The roof's 宽度 of 1 ft is 304.8 mm, which appears in the type and profile names. The
		// gutter follows the roof box's top edge at y 3, z 10.5, from x -1 to 21.
		Assert.Equal(Result.Succeeded, Draw("屋顶_铜制水落管组-方", $"{Named("墙 A").Id} 10 -0.25 5\n\n", out _));

		Gutter gutter = Assert.Single(new FilteredElementCollector(doc).OfClass(typeof(Gutter)).Cast<Gutter>());
		Assert.Equal("屋顶_铜制水落管组-方铜管#304.8", gutter.GutterType.Name);
		FamilySymbol profile = (FamilySymbol)doc.GetElement(gutter.GutterType.get_Parameter(BuiltInParameter.SYMBOL_ID_PARAM).AsElementId());
		Assert.Equal("屋顶_铜制水落管组-方铜管#304.8", profile.FamilyName);
		AssertLine(new XYZ(-1, 3, 10.5), new XYZ(21, 3, 10.5), (gutter.Location as LocationCurve).Curve);
	}

	[Fact]
	public void PutsAHorseheadGutterOverEachGenericModelOnThePickedFace()
	{
		Element wall = Named("墙 C");
		FamilySymbol symbol = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().First(s => s.Name == "窗套");
		new FamilyInstance(symbol, new XYZ(4, -4.75, 8), XYZ.BasisX, wall);

		// The pick is on wall C's side face at y -4.75. A Width of 3 ft puts each horsehead 1.5 ft
		// either side of its model at z 8: 11.5 to 8.5 for the model at x 10, and 5.5 to 2.5 for
		// the one at x 4.
		Assert.Equal(Result.Succeeded, Draw("屋顶_马头天沟", $"{wall.Id} 10 -4.75 5\n\n", out _));

		List<FamilyInstance> gutters = Placed("屋顶_马头天沟马头");
		Assert.Equal(2, gutters.Count);
		AssertLine(new XYZ(11.5, -4.75, 8), new XYZ(8.5, -4.75, 8), (gutters[0].Location as LocationCurve).Curve);
		AssertLine(new XYZ(5.5, -4.75, 8), new XYZ(2.5, -4.75, 8), (gutters[1].Location as LocationCurve).Curve);
		Assert.All(gutters, g => Assert.Equal(wall.Id, g.Host.Id));
	}

	[Fact]
	public void RefusesAWallTopFaceForAHorseheadGutter()
	{
		// A point at z 10 lies on wall C's top face rather than a side face, so nothing is placed.
		Assert.Equal(Result.Succeeded, Draw("屋顶_马头天沟", $"{Named("墙 C").Id} 10 -5 10\n", out _));
		Assert.Empty(Placed("屋顶_马头天沟马头"));
	}

	[Fact]
	public void PutsAnOuterGutterOnTheRoofAlongTheFirstWallsEdgeFacingTheSecond()
	{
		// A and B are centred 1.5 ft apart and are 0.5 ft thick, so their faces at y 0.25 and 1.25
		// leave a 1 ft gap, which becomes 偏移量 1. The gutter lies on A's face at the wall top z 10
		// and is 20 ft long, like A.
		Assert.Equal(Result.Succeeded, Draw("屋顶_外侧天沟", $"{Named("墙 A").Id}\n{Named("墙 B").Id}\n", out _));

		FamilyInstance gutter = Assert.Single(Placed("屋顶_外侧天沟左侧天沟"));
		Assert.Equal(Named("平屋顶").Id, gutter.Host.Id);
		Curve line = (gutter.Location as LocationCurve).Curve;
		Assert.Equal(20, line.Length, 9);
		Assert.All(new[] { line.GetEndPoint(0), line.GetEndPoint(1) }, p => Assert.True(new XYZ(p.X, 0.25, 10).IsAlmostEqualTo(p)));
		Assert.Equal(1, gutter.LookupParameter("偏移量").AsDouble(), 9);
		Assert.Equal(0.5, gutter.LookupParameter("天沟厚度").AsDouble(), 9);
	}

	[Fact]
	public void RunsAnOuterGutterAlongTheViewsRightDirection()
	{
		// Wall D lies on the other side of A, so the gutter moves to A's face at y -0.25. It still
		// runs from x 0 to 20.
		Wall wall = new Wall(doc, "墙 D", Line.CreateBound(new XYZ(0, -1.5, 0), new XYZ(20, -1.5, 0)), 0.5, 10, (Level)Named("标高 1"));

		Assert.Equal(Result.Succeeded, Draw("屋顶_外侧天沟", $"{Named("墙 A").Id}\n{wall.Id}\n", out _));

		AssertLine(new XYZ(0, -0.25, 10), new XYZ(20, -0.25, 10), (Assert.Single(Placed("屋顶_外侧天沟左侧天沟")).Location as LocationCurve).Curve);
	}

	// An in-place wall: a family instance in the walls category.
	private class InPlaceWall : FamilySymbol
	{
		public InPlaceWall(Element wall) : base(new Family(wall.Document, "内建墙"), "内建墙") { Category = wall.Category; }
	}

	[Fact]
	public void PutsAnOuterGutterWithAnInPlaceWallInTheModel()
	{
		// A hostless instance whose type takes the walls' category must not stop the single gutter
		// from being placed.
		new FamilyInstance(new InPlaceWall(Named("墙 A")), new XYZ(10, -3, 0), XYZ.BasisX, null);

		Assert.Equal(Result.Succeeded, Draw("屋顶_外侧天沟", $"{Named("墙 A").Id}\n{Named("墙 B").Id}\n", out _));

		Assert.Single(Placed("屋顶_外侧天沟左侧天沟"));
	}

	[Fact]
	public void RefusesAnOuterGutterForWallsMoreThan500mmApart()
	{
		// The faces of A and C are 4.5 ft apart, which is 1371.6 mm and over the 500 mm limit.
		Assert.Equal(Result.Succeeded, Draw("屋顶_外侧天沟", $"{Named("墙 A").Id}\n{Named("墙 C").Id}\n", out User user));

		Assert.Equal(new[] { "两道墙体距离大于50cm,取消创建天沟!" }, user.Messages);
		Assert.Empty(Placed("屋顶_外侧天沟左侧天沟"));
	}
}
