// Stand-in for WindowsFormsIntegration.dll and WPF's UIElement, which Mono lacks: ElementHost is a plain
// Windows Forms control that holds a child element and draws nothing of it.
namespace System.Windows
{
	public class UIElement { }
}

namespace System.Windows.Forms.Integration
{
	public class ElementHost : Control
	{
		public UIElement Child { get; set; }
	}
}
