using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DalleTro;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using Xunit;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace Tests
{
	/// <summary>
	/// What the test classes share: a new project on the shipped device list, a fresh temporary
	/// folder, a printer of the stand-in spooler, and an answer to the modal windows a job shows.
	/// </summary>
	internal static class TestProjects
	{
		/// <summary>The first enabled device of the shipped printer list, as a new project takes it.</summary>
		public static DeviceInfo ShippedDevice()
		{
			DeviceInfo.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterFiles", "PrinterList.xml"), Editions.Standard, false);
			DeviceInfo device = null;
			foreach (DeviceInfo info in DeviceInfo.DeviceInfos)
			{
				if (device == null && info.Enabled)
				{
					device = info;
				}
				// The printer icon is read beside the program (Application.StartupPath), which the test host is not.
				string icon = (string)typeof(PrinterInfo).GetField("mIconFilePathName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(info.PrinterInfo);
				typeof(PrinterInfo).GetField("mPrinterIcon", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(info.PrinterInfo, new Icon(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, icon)));
			}
			Assert.NotNull(device);
			return device;
		}

		/// <summary>The initial layout settings of the shipped device.</summary>
		public static LayoutSettings NewSettings()
		{
			LayoutSettings settings = new LayoutSettings(ShippedDevice(), null);
			settings.Initialize();
			// The basic settings dialog of a new project picks a sheet type that the printer supports.
			settings.SheetType = SheetTypes.GapLabel;
			return settings;
		}

		/// <summary>A new project (a preset-table project when asked) on the given or the initial settings.</summary>
		public static Project NewProject(LayoutSettings settings = null, bool presetTableProject = false)
		{
			return new Project(settings ?? NewSettings(), presetTableProject, null, new Project.UserConfigurations(), null);
		}

		/// <summary>A new project with one group holding one empty layout.</summary>
		public static ProjectLayout NewLayout()
		{
			Project project = NewProject();
			return project.CreateLayout(project.CreateGroup());
		}

		/// <summary>A new project with one group holding one empty layout, saved as an archive in the folder.</summary>
		public static string SavedLayoutProject(string folder, string name)
		{
			Project project = NewLayout().ProjectFinder.Project;
			string path = Path.Combine(folder, name + PathUtils.Default.ProjectArchiveExtension(false));
			Assert.False(project.SaveAllAs(path, false, null).Cancel);
			project.Close();
			return path;
		}

		/// <summary>Calls a private method of a window (or of the window it derives from), as its event wiring does.</summary>
		public static object Call(object target, string name, params object[] args)
		{
			Type type = target.GetType();
			while (type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, Type.GetTypeArray(args), null) == null)
			{
				type = type.BaseType;
			}
			return type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, Type.GetTypeArray(args), null).Invoke(target, args);
		}

		/// <summary>A private field (a control) of a window (or of the window it derives from).</summary>
		public static T Field<T>(object target, string name)
		{
			Type type = target.GetType();
			while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null)
			{
				type = type.BaseType;
			}
			return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		public static string NewFolder(string prefix)
		{
			string path = Path.Combine(Path.GetTempPath(), prefix + "-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// A printer of the stand-in spooler (WINSPOOL_PRINTERS) that writes each raw job into a new
		/// folder; its name holds the vendor's driver name, so the programs list it.
		/// </summary>
		public static string NewPrinter(string name, out string folder)
		{
			folder = NewFolder("spool");
			Environment.SetEnvironmentVariable("WINSPOOL_PRINTERS", name + "=" + folder);
			return name;
		}
	}

	/// <summary>
	/// Answers each modal window that a job shows, other than the expected ones, as a user would
	/// (Cancel unless told otherwise), and names it in Answered (a modal message box would otherwise
	/// wait for ever).
	/// </summary>
	internal sealed class ModalAnswer : IDisposable
	{
		private readonly Timer mTimer = new Timer();
		public readonly List<string> Answered = new List<string>();

		public ModalAnswer(params Type[] expected) : this(DialogResult.Cancel, expected)
		{
		}

		public ModalAnswer(DialogResult answer, params Type[] expected)
		{
			mTimer.Interval = 200;
			mTimer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.Modal && Array.IndexOf(expected, form.GetType()) < 0)
					{
						Answered.Add(form.GetType().Name + ": " + Describe(form));
						form.DialogResult = answer;
						return;
					}
				}
			};
			mTimer.Start();
		}

		/// <summary>The texts a window shows, grid cells included, to tell why it was shown.</summary>
		private static string Describe(Control control)
		{
			List<string> texts = new List<string> { control.Text };
			FieldInfo messageText = control.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			if (messageText != null)
			{
				texts.Add(Convert.ToString(messageText.GetValue(control)));
			}
			DataGridView grid = control as DataGridView;
			if (grid != null)
			{
				foreach (DataGridViewRow row in grid.Rows)
				{
					foreach (DataGridViewCell cell in row.Cells)
					{
						texts.Add(Convert.ToString(cell.Value));
					}
				}
			}
			foreach (Control child in control.Controls)
			{
				texts.Add(Describe(child));
			}
			return string.Join(" ", texts);
		}

		/// <summary>No window but the expected ones was shown.</summary>
		public void AssertNone()
		{
			Assert.True(Answered.Count == 0, string.Join(Environment.NewLine, Answered));
		}

		public void Dispose()
		{
			mTimer.Dispose();
		}
	}
}
