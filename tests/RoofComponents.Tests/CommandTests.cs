/*
 * Drives the command's dialog through its controls. The tests cover the refusal outside a floor
 * plan, the categories and selection the dialog opens with, keeping a typed value between runs,
 * previewing a component chosen again, and asking for a component when none is selected.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Parallel runs are turned off because runs share the cache file of typed values, as the third
/// test shows.
/// </summary>
public class CommandTests : ShippedData
{
	[Fact]
	public void FailsWithoutAFloorPlanAndOpensNoDialog()
	{
		Document doc = new Document(new Autodesk.Revit.ApplicationServices.Application());
		doc.ActiveView = new Autodesk.Revit.DB.View(doc, "{三维}", ViewType.ThreeD, null);

		// With a 3D view active, the command fails before any dialog opens and shows only the
		// floor-plan message.
		Assert.Equal(Result.Failed, User.Run(doc, "", out User user));
		Assert.Equal(0, user.Dialogs);
		Assert.Equal(new[] { "请在平面视图中使用此命令！" }, user.Messages);
	}

	[Fact]
	public void OpensTheDialogWithTheShippedComponents()
	{
		string[] categories = null, components = null;
		bool free = false, alongWall = true;
		Result result = User.Run(Program.MakeModel(), "", out User user, form =>
		{
			categories = User.Find<ListBox>(form, "lstCategory").Items.Cast<string>().ToArray();
			components = User.Find<ListView>(form, "lvwComponents").SelectedItems.Cast<ListViewItem>().Select(i => i.Text).ToArray();
			free = User.Find<Button>(form, "btnOk").Enabled;
			alongWall = User.Find<Button>(form, "btnAlongWall").Enabled;
			form.Close();
		});

		Assert.Equal(Result.Succeeded, result);
		// On opening, the first category's first component, 方形, is selected. Placing it freely is
		// enabled, and placing it along a wall is not.
		Assert.Equal(new[] { "屋面落水口", "CategoryE", "屋顶_铜制水落管组-方", "屋顶_马头天沟", "屋顶_外侧天沟" }, categories);
		Assert.Equal(new[] { "方形" }, components);
		Assert.True(free);
		Assert.False(alongWall);
	}

	[Fact]
	public void KeepsTheTypedFieldValueForTheNextTime()
	{
		User.Run(Program.MakeModel(), "", out _, form =>
		{
			User.Choose(form, "CategoryE");
			User.Find<TextBox>(form, "txtParam3").Text = "150";
			form.Close();
		});
		string shown = null;
		User.Run(Program.MakeModel(), "", out _, form =>
		{
			User.Choose(form, "CategoryE");
			shown = User.Find<TextBox>(form, "txtParam3").Text;
			form.Close();
		});

		// The 150 typed in the first run is written to the cache and shown again in the second
		// run's field.
		Assert.Contains("<参数>150</参数>", System.IO.File.ReadAllText(Cache));
		Assert.Equal("150", shown);
	}

	[Fact]
	public void PreviewsAComponentChosenAgain()
	{
		object preview = null;
		User.Run(Program.MakeModel(), "", out User user, form => form.BeginInvoke(new System.Action(() =>
		{
			User.Choose(form, "CategoryE");
			User.Choose(form, "屋面落水口");
			User.Find<Button>(form, "btnOpenFamily").PerformClick();
			preview = User.Find<System.Windows.Forms.Integration.ElementHost>(form, "previewHost").Child;
			form.Close();
		})));

		Assert.Empty(user.Messages);
		Assert.IsType<PreviewControl>(preview);
	}

	[Fact]
	public void AsksForAComponentWhenNoneIsSelected()
	{
		Result result = User.Run(Program.MakeModel(), "", out User user, form =>
		{
			// The selection is cleared before the dialog shows, so OK finds no component and gives
			// the one message. Closing the dialog still returns Succeeded.
			User.Find<ListView>(form, "lvwComponents").SelectedItems.Clear();
			form.BeginInvoke(new System.Action(() =>
			{
				User.Find<Button>(form, "btnOk").PerformClick();
				form.Close();
			}));
		});

		Assert.Equal(Result.Succeeded, result);
		Assert.Equal(1, user.Dialogs);
		Assert.Equal(new[] { "必须选择悬挂构件!" }, user.Messages);
	}
}
