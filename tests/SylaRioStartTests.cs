using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The start of SylaRio.exe: a project named on the command line, the first item of a new
	/// project, the start-up password file, and the licence check that runs before the main window
	/// (with the stand-in dongle, which always refuses).
	/// </summary>
	public class SylaRioStartTests
	{
		private static string ShippedPrinterList
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterFiles", "PrinterList.xml"); }
		}

		[Fact]
		public void ShippedDevicesNeedNoLicence()
		{
			TestProjects.ShippedDevice();

			Assert.Equal(License.State.Unnecessary, License.Check(true));
		}

		[Fact]
		public void ProjectGivenByNameWithoutFolderOpensFromTheCurrentFolder()
		{
			string folder = TestProjects.NewFolder("start");
			string path = TestProjects.SavedLayoutProject(folder, "Start");
			string current = Environment.CurrentDirectory;
			try
			{
				Environment.CurrentDirectory = folder;
				using (ModalAnswer answer = new ModalAnswer())
				using (MdiMainFrame frame = new MdiMainFrame(new string[] { Path.GetFileName(path) }))
				{
					frame.Show();
					Application.DoEvents();
					answer.AssertNone();
					Assert.Single(frame.ActiveProject.Layouts);
					frame.ActiveProject.Close();
				}
			}
			finally
			{
				Environment.CurrentDirectory = current;
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void NewProjectStartsWithTheItemChosenInTheWizard()
		{
			SylaRio.Properties.Settings settings = SylaRio.Properties.Settings.Default;
			int previous = settings.DefaultLayout;
			// The start's project selection is cancelled; the new project comes as File > New > Project makes it.
			using (ModalAnswer answer = new ModalAnswer(DialogResult.Cancel))
			using (MdiMainFrame frame = new MdiMainFrame(new string[0]))
			{
				frame.Show();
				Application.DoEvents();
				try
				{
					settings.DefaultLayout = (int)SylaRio.Properties.DefaultLayoutTypes.Layout;
					Project project = TestProjects.NewProject();
					frame.CreateProject(project);
					Assert.Single(Assert.Single(project.Groups).Layouts);
					Assert.Empty(project.Templates);
					project.Close();
				}
				finally
				{
					settings.DefaultLayout = previous;
				}
			}
		}

		[Fact]
		public void StartUpPasswordSetInTheShippedFileIsAskedAtTheNextStart()
		{
			// Program copies the shipped file into the shared data folder when it is missing there.
			string folder = TestProjects.NewFolder("password");
			string path = Path.Combine(folder, "pass.xml");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StartUpPassword.RelativeFilePath), path);
			string previous = StartUpPassword.FilePath;
			try
			{
				StartUpPassword.FilePath = path;
				Assert.False(StartUpPassword.IsUseStartUpPassword);
				Assert.Equal(string.Empty, StartUpPassword.Password);
				StartUpPassword.IsUseStartUpPassword = true;
				StartUpPassword.Password = "secret1";

				// The next start reads the file again.
				StartUpPassword.FilePath = path;
				Assert.True(StartUpPassword.IsUseStartUpPassword);
				Assert.Equal("secret1", StartUpPassword.Password);
			}
			finally
			{
				StartUpPassword.FilePath = previous;
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void LicensedDeviceWithoutDongleOrKeyFileStopsTheStart()
		{
			// The shipped device list with its input device turned into one that needs the licence.
			string source = Path.GetDirectoryName(ShippedPrinterList);
			string folder = TestProjects.NewFolder("printers");
			foreach (string file in Directory.GetFiles(source))
			{
				File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
			}
			string list = Path.Combine(folder, "PrinterList.xml");
			File.WriteAllText(list, File.ReadAllText(list).Replace("<Type>LorveVel</Type>", "<Type>TitanOne</Type>"));
			try
			{
				DeviceInfo.Load(list, Editions.Standard, false);

				Assert.True(double.IsNaN(License.GetProvisionalLicenseErapseDays(DateTime.UtcNow)));
				Assert.Equal(License.State.Invalid, License.Check(true));
				// An invalid start writes no key file that a later start could take as a trial.
				Assert.False(File.Exists(License.KeyFilePath));
			}
			finally
			{
				// Device definitions add up over loads: drop the licensed one before the shipped list is read again.
				((System.Collections.IList)typeof(InputDeviceInfo).GetField("mInputDeviceInfoList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
				TestProjects.ShippedDevice();
				Directory.Delete(folder, true);
			}
		}
	}
}
