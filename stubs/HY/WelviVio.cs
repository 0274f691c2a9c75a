// Stand-in for the maker's WelviVio libraries (controls, product folders, Revit helpers), written from
// RoofComponents' calls: only the members it uses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace WelviVio
{
	public static class Resource
	{
		// A blank placeholder for the product's icon.
		public static Icon WelviVioIcon { get; } = Icon.FromHandle(new Bitmap(32, 32).GetHicon());
	}

	public static class WinDPIManager
	{
		// The screen's DPI as a scale of the 96 DPI that the forms were laid out at.
		public static void GetWinFormXYDpi(ref double scaleX, ref double scaleY)
		{
			using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
			{
				scaleX = graphics.DpiX / 96.0;
				scaleY = graphics.DpiY / 96.0;
			}
		}
	}
}

namespace WelviVio.Controls
{
	public enum NumberType { Int, Double }
	public enum InputSelection { Number, String }
	public enum SymbolSelect { None, Positive, Negative }

	// A text box that, as a number box, keeps out the keys that are no part of a number.
	public class HYTextBox : System.Windows.Forms.TextBox
	{
		public int DecimalPlaces { get; set; }
		public int Efficacious { get; set; }
		public bool IsEmpty { get; set; }
		public bool IsInputMinus { get; set; }
		public bool IsInputPlus { get; set; }
		public NumberType IsInt { get; set; }
		public InputSelection IsNumber { get; set; }
		public SymbolSelect IsPositive { get; set; }
		public bool IsRecord { get; set; }
		public bool IsRemoveZero { get; set; }
		public string Prefix { get; set; }

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			char c = e.KeyChar;
			if (IsNumber == InputSelection.Number && !char.IsControl(c) && !char.IsDigit(c) && !(c == '-' && IsInputMinus) && !(c == '.' && IsInt != NumberType.Int))
				e.Handled = true;
			base.OnKeyPress(e);
		}
	}

	public static class HYMessageBox
	{
		public static DialogResult Show(string text) => MessageBox.Show(text, "提示");
	}
}

namespace WelviVio.LIB.HYControls
{
	public class HYGroupBoxBlackSide : GroupBox { }
}

namespace WelviVio.LIB
{
	// The installed add-in's folders.
	public static class Product
	{
		private static string Root => Path.Combine(Assist.AssistFunc.GetAppRootPath(), "RoofComponents", "ixrobex");
		public static string DataLocation => Path.Combine(Root, "data") + Path.DirectorySeparatorChar;
		public static string FamilyLocation => Path.Combine(Root, "family");
		public static string FamilyImageLocation => Path.Combine(Root, "family_image");
	}

	// Hides the warnings (and errors) whose description names one of the list while a command runs.
	public class HideWarningAndErroringKit
	{
		public enum HideKitEnum { HideWarning, HideWarningAndErroring }

		private readonly List<string> names;
		private readonly HideKitEnum mode;

		public HideWarningAndErroringKit(List<string> names, HideKitEnum mode)
		{
			this.names = names;
			this.mode = mode;
		}

		// The stand-in host posts no failures, so there is nothing here to hide.
		public void OnFailuresProcessing(object sender, FailuresProcessingEventArgs e) { }
	}
}

namespace WelviVio.Revit
{
	public static class RevitVersion
	{
		public static string GetVersionNumber(Document doc) => doc.Application.VersionNumber;
	}

	public static class HYRevitTools
	{
		// The loaded type of that family; of that name where typeName is not empty.
		public static FamilySymbol GetFamilySymbol(string familyName, Document doc, string typeName)
		{
			return new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
				.FirstOrDefault(s => s.FamilyName == familyName && (string.IsNullOrEmpty(typeName) || s.Name == typeName));
		}
	}

	public static class RevitExtension
	{
		public static Parameter GetParameter(this Element element, string name) => element.LookupParameter(name);
		public static XYZ FaceNormal(this PlanarFace face) => face.FaceNormal;
		public static bool IsParallelTo(this XYZ a, XYZ b) => HYRGeometry.Geometry.IsParallel(a, b);
	}
}
