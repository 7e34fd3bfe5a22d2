using System;
using System.Reflection;
using System.Windows.Forms;

namespace CSCDAbout
{
	/// <summary>
	/// The About dialog of the program
	/// </summary>
	internal class CCSAbout
	{
		/// <summary>
		/// Shows the program's title and version in a message box
		/// </summary>
		public static void ShowAbout()
		{
			Assembly asmExecutingAssembly = Assembly.GetExecutingAssembly();
			AssemblyTitleAttribute atbModuleTitle = (AssemblyTitleAttribute)AssemblyTitleAttribute.GetCustomAttribute(asmExecutingAssembly, typeof(AssemblyTitleAttribute));

			MessageBox.Show( atbModuleTitle.Title + "\nVersion " + asmExecutingAssembly.GetName(false).Version.ToString(),
				"About " + atbModuleTitle.Title, MessageBoxButtons.OK, MessageBoxIcon.Information );
		}
	}
}
