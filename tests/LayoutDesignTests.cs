using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using LayoutSettings = DalleTro.Elements.LayoutSettings;
using SylaRio;
using Xunit;

namespace Tests
{
	public class LayoutDesignTests
	{
		/// <summary>
		/// A new project on the first device of the shipped printer list, with one empty layout.
		/// </summary>
		private static ProjectLayout CreateEmptyLayout()
		{
			DeviceInfo.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterFiles", "PrinterList.xml"), Editions.Standard, false);
			DeviceInfo device = null;
			foreach (DeviceInfo info in DeviceInfo.DeviceInfos)
			{
				if (device == null && info.Enabled)
				{
					device = info;
				}
			}
			LayoutSettings settings = new LayoutSettings(device, null);
			settings.Initialize();
			Project project = new Project(settings, false, null, new Project.UserConfigurations(), null);
			return project.CreateLayout(project.CreateGroup());
		}

		private static void Mouse(Control control, string method, MouseButtons buttons, int clicks, Point point)
		{
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, new object[] { new MouseEventArgs(buttons, clicks, point.X, point.Y, 0) });
		}

		[Fact]
		public void TextFieldDrawnInTheDesignerIsSavedWithTheProject()
		{
			ProjectLayout created = CreateEmptyLayout();
			string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(directory);
			string path = Path.Combine(directory, "Designed" + PathUtils.Default.ProjectArchiveExtension(false));
			string savedPath = Path.Combine(directory, "Saved" + PathUtils.Default.ProjectArchiveExtension(false));
			try
			{
				Project createdProject = created.ProjectFinder.Project;
				Assert.False(createdProject.SaveAllAs(path, false, null).Cancel);
				createdProject.Close();

				// The main frame started with the project file opens it, as SylaRio.exe does.
				using (MdiMainFrame frame = new MdiMainFrame(new string[] { path }))
				{
					frame.Show();
					Application.DoEvents();
					Project project = frame.ActiveProject;
					ProjectLayout projectLayout = project.Layouts[0];
					frame.ShowLayoutDesign(projectLayout);
					LayoutDesignWindow window = frame.GetLayoutDesignWindow(projectLayout);
					Application.DoEvents();

					// The text tool of the main frame, then a drag over the layout.
					frame.SetDesignMode(MdiMainFrame.LayoutObjectType.String);
					Point start = new Point(window.ClientSize.Width / 3, window.ClientSize.Height / 3);
					Point end = new Point(start.X + 60, start.Y + 30);
					Mouse(window, "OnMouseDown", MouseButtons.Left, 1, start);
					Mouse(window, "OnMouseMove", MouseButtons.Left, 0, end);
					Mouse(window, "OnMouseUp", MouseButtons.Left, 1, end);

					LayoutItemText placed = null;
					foreach (LayoutItem item in projectLayout.GetLayout().UserItems)
					{
						Assert.Null(placed);
						placed = item as LayoutItemText;
					}
					Assert.NotNull(placed);
					Assert.True(placed.WidthDot > 0 && placed.HeightDot > 0);

					// Saved as a new project file, as File > Save As does.
					Assert.False(project.SaveAllAs(savedPath, false, null).Cancel);
					window.CloseWithoutSave();
					project.Close();
				}

				Project reopened = Project.Open(savedPath, new Project.UserConfigurations(), null);
				int texts = 0;
				foreach (LayoutItem item in reopened.Layouts[0].GetLayout().UserItems)
				{
					if (item is LayoutItemText)
					{
						texts++;
					}
				}
				reopened.Close();
				Assert.Equal(1, texts);
			}
			finally
			{
				Directory.Delete(directory, true);
			}
		}
	}
}
