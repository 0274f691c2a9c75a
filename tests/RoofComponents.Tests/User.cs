using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RoofComponents;

// Plays the user for a test: the picks are read from a script, and a timer on the command's thread works
// each dialog that opens with the next step (Esc when none is left) and closes each message box, noting its text.
internal sealed class User
{
	public readonly List<string> Messages = new List<string>();
	public int Dialogs;
	private readonly Queue<Action<Form>> steps;
	private Form current;

	private User(Action<Form>[] steps) { this.steps = new Queue<Action<Form>>(steps); }

	public static Result Run(Document doc, string picks, out User user, params Action<Form>[] steps)
	{
		User u = user = new User(steps);
		Console.SetIn(new StringReader(picks));
		// A WinForms timer ticks on the thread that runs the command. Disposing it when Run
		// returns keeps it from acting on a later test's forms.
		using (Timer timer = new Timer { Interval = 50 })
		{
			timer.Tick += (s, e) => u.Tick();
			timer.Start();
			return Program.Run(doc);
		}
	}

	private void Tick()
	{
		// Copies the list, because closing a form changes OpenForms during the loop.
		foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
		{
			if (!(form is RoofComponentsForm))
			{
				// Any other visible form is taken as a message box; its text is read by reflection
				// from a private field.
				Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
				form.Close();
			}
			else if (form != current)
			{
				current = form;
				Dialogs++;
				(steps.Count > 0 ? steps.Dequeue() : f => f.Close())(form);
			}
		}
	}

	/// <summary>
	/// Searches nested controls and takes the first match; a missing name throws.
	/// </summary>
	public static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

	// Chooses a category in the dialog, which lists its components and selects the first.
	public static void Choose(Form form, string category) => Find<ListBox>(form, "lstCategory").SelectedItem = category;
}

// Gives each test the add-in's shipped data as it was: the cached field values, and no family files made.
public abstract class ShippedData : IDisposable
{
	protected static readonly string Cache = WelviVio.LIB.Product.DataLocation + "RoofComponents.xml";
	protected static readonly string Families = Path.Combine(WelviVio.LIB.Product.FamilyLocation, "2020", "BIMRoofs");
	/// <summary>
	/// xUnit makes one instance per test, so each test snapshots the state here and Dispose
	/// restores it.
	/// </summary>
	private readonly string cached = File.ReadAllText(Cache);
	private readonly string[] families = Directory.GetFiles(Families);

	public void Dispose()
	{
		File.WriteAllText(Cache, cached);
		foreach (string file in Directory.GetFiles(Families).Except(families))
			File.Delete(file);
	}
}
