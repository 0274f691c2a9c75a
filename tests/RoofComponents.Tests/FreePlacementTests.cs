/*
 * These tests drive the roof component command and the family helpers against a fresh model that
 * Program.MakeModel builds. User.Run feeds the picks to the command as script text and works each
 * dialog that opens with the given steps. xUnit makes a new test class instance for each test and
 * disposes it afterwards, so ShippedData restores the cache and deletes any family files the test
 * created.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RoofComponents;
using Xunit;

public class FreePlacementTests : ShippedData
{
	/// <summary>
	/// Matches the family name exactly. Callers wrap it in Assert.Single, so a duplicate placement
	/// fails the test.
	/// </summary>
	private static List<FamilyInstance> Placed(Document doc, string family) =>
		new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Where(i => i.Symbol.FamilyName == family).ToList();

	[Fact]
	public void PlacesTheVariantOfTheTypedValueAtThePickedPointOnTheRoof()
	{
		Document doc = Program.MakeModel();
		Element roof = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_Roofs).First();
		// The script gives the roof's id and then the point 5, 1, 10.5 that the instance's
		// location is checked against.
		Result result = User.Run(doc, $"{roof.Id} 5 1 10.5\n", out User user, form =>
		{
			User.Choose(form, "CategoryE");
			// The typed 150 becomes the variant suffix "#150" in the family name asserted below.
			User.Find<TextBox>(form, "txtParam3").Text = "150";
			User.Find<Button>(form, "btnOk").PerformClick();
		});

		Assert.Equal(Result.Succeeded, result);
		// The one step serves the first dialog. User closes the second dialog because no step is
		// left, and the run still succeeds.
		Assert.Equal(2, user.Dialogs);
		FamilyInstance instance = Assert.Single(Placed(doc, "CategoryE标准型#150"));
		Assert.True(new XYZ(5, 1, 10.5).IsAlmostEqualTo((instance.Location as LocationPoint).Point));
		Assert.Equal(roof.Id, instance.Host.Id);
		Assert.Equal(doc.ActiveView.GenLevel.Id, instance.LevelId);
		Assert.True(File.Exists(Path.Combine(Families, "CategoryE标准型#150.rfa")));
	}

	[Fact]
	public void SetsScoperOfADrainWithoutFields()
	{
		Document doc = Program.MakeModel();
		Element roof = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_Roofs).First();
		User.Run(doc, $"{roof.Id} 3 -2 10.5\n", out _, form => User.Find<Button>(form, "btnOk").PerformClick());

		// Only OK is clicked and no field is typed, so scoper is expected to stay 0.
		Assert.Equal(0, Assert.Single(Placed(doc, "屋面落水口方形")).LookupParameter("scoper").AsDouble());
	}

	[Fact]
	public void RefusesAWallAtTheRoofPromptAndLeavesNothingWhenThePickIsCancelled()
	{
		Document doc = Program.MakeModel();
		int before = new FilteredElementCollector(doc).Count();
		Element wall = new FilteredElementCollector(doc).OfClass(typeof(Wall)).First();

		// After the wall's id and the point, the blank line ends the picks. The run fails and the
		// element count must not change.
		Assert.Equal(Result.Failed, User.Run(doc, $"{wall.Id} 5 0 10\n\n", out _, form => User.Find<Button>(form, "btnOk").PerformClick()));
		Assert.Equal(before, new FilteredElementCollector(doc).Count());
	}

	[Fact]
	public void WritesTheTypedSizesInFeetIntoTheNewFamilyFile()
	{
		string name = "中庭型材-矩形喉口测试";
		// Dispose deletes this stub only if it did not exist before the test.
		File.WriteAllLines(Path.Combine(Families, name + ".rfa"), new[] { "中庭型材宽度=0", "滑道高度=0", "中庭型材高度=0", "屋面厚度=0" });
		Document doc = Program.MakeModel();
		RoofUtility.GetFamilySymbol(doc, name, out _);
		var component = new RoofComponents.RoofComponents { Category = "中庭型材-矩形喉口", Name = "测试" };

		// The typed millimetres become feet: 304.8 becomes 1, 152.4 becomes 0.5 and 609.6 becomes
		// 2. 屋面厚度 gets no typed value and stays 0.
		RoofUtility.GetNewFamilySymbol(doc, name, name + "#304.8#152.4#609.6", component, new Dictionary<int, string> { { 1, "304.8" }, { 2, "152.4" }, { 3, "609.6" } }, 0.5, 0, out FamilySymbol symbol);

		Assert.Equal(new[] { "中庭型材宽度=1", "滑道高度=0.5", "中庭型材高度=2", "屋面厚度=0" }, File.ReadAllLines(Path.Combine(Families, name + "#304.8#152.4#609.6.rfa")));
		Assert.Equal(name + "#304.8#152.4#609.6", symbol.FamilyName);
		Assert.Equal(2, symbol.LookupParameter("中庭型材高度").AsDouble(), 9);
	}

	[Fact]
	public void SavesNoNewFamilyForAnEmptySizeAndMakesItOnceTheSizeIsTyped()
	{
		string name = "中庭型材-矩形喉口测试";
		File.WriteAllLines(Path.Combine(Families, name + ".rfa"), new[] { "中庭型材宽度=0", "滑道高度=0" });
		Document doc = Program.MakeModel();
		RoofUtility.GetFamilySymbol(doc, name, out _);
		var component = new RoofComponents.RoofComponents { Category = "中庭型材-矩形喉口", Name = "测试" };
		FamilySymbol symbol = null;
		void Make(string height) => RoofUtility.GetNewFamilySymbol(doc, name, name + "#304.8#" + height, component, new Dictionary<int, string> { { 1, "304.8" }, { 2, height } }, 0, 0, out symbol);

		// An empty size fails parsing before any variant file is saved.
		Assert.Throws<System.FormatException>(() => Make(""));
		Assert.False(File.Exists(Path.Combine(Families, name + "#304.8#.rfa")));

		// The same call with the size typed now succeeds, and 152.4 mm reads back as 0.5 ft.
		Make("152.4");
		Assert.Equal(0.5, symbol.LookupParameter("滑道高度").AsDouble(), 9);
	}
}
