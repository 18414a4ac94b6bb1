using System;
using System.IO;
using System.Reflection;
using DalleTro;
using DalleTro.PrinterInfos;
using SylaRio;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The start of SylaRio.exe: the licence check that runs before the main window (with the
	/// stand-in dongle, which always refuses).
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
