/*
 * Entry point: starts the Windows Forms message loop with Form1 and passes it the command-line
 * arguments.
 */
using System;
using System.Windows.Forms;

namespace SettingPribors
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Form1(args));
		}
	}
}
