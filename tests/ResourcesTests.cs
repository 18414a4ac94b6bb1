using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.Sample;
using SylaRio;
using Util.Zip;
using Xunit;

namespace Tests
{
	public class ResourcesTests
	{
		[Fact]
		public void ShippedPrinterListGivesAnEnabledDeviceWithFontsAndBarcodes()
		{
			PrinterInfo printer = TestProjects.ShippedDevice().PrinterInfo;
			// Fonts without a family are dropped, so the font proves the family link.
			PrinterFontInfo font = Assert.Single(printer.Fonts);
			Assert.Same(Assert.Single(printer.FontFamilies), font.FontFamily);
			Assert.Collection(printer.Barcodes, b => Assert.Equal(BarcodeTypes.JAN13, b.Type), b => Assert.Equal(BarcodeTypes.CODE39, b.Type));
		}

		/// <summary>The shipped sample project, opened on the device as Import sample opens it.</summary>
		private static Project OpenSample(DeviceInfo device)
		{
			// As SylaRio's start sets it; the sample dialog opens the sample on the project's device.
			LibraryConfiguration.Default.SampleInfoFileName = @"Samples\SampleInfo.xml";
			// The sample list is read once, on first use; drop what an earlier test may have read.
			typeof(SampleInfo).GetField("mSampleInfo", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			SamplePathInfo pathInfo = SampleInfo.GetPathInfo(device.PrinterInfo.No);
			Assert.NotNull(pathInfo);
			return Project.OpenSample(pathInfo.ProjectFile(null, false), new Project.UserConfigurations(), device);
		}

		[Fact]
		public void ShippedSampleOpensOnTheShippedPrinterAndDrawsItsItems()
		{
			Project sample = OpenSample(TestProjects.ShippedDevice());
			try
			{
				// The designer and the preview draw the items of set print count 1, the barcode among them.
				Layout layout = Assert.Single(sample.Layouts).GetLayout();
				Rectangle bounds = Assert.Single(layout.UserItems, item => item is LayoutItemBarcode).Rectangle;
				using (Bitmap bitmap = new Bitmap(bounds.Right, bounds.Bottom))
				{
					layout.DrawItem(bitmap, LayoutItem.EditMode.Preview, 1, 1, false, false);
					int inked = 0;
					for (int x = bounds.Left; x < bounds.Right; x++)
					{
						for (int y = bounds.Top; y < bounds.Bottom; y++)
						{
							inked += bitmap.GetPixel(x, y).ToArgb() == Color.White.ToArgb() ? 0 : 1;
						}
					}
					Assert.True(inked > 0);
				}
			}
			finally
			{
				sample.Close();
			}
		}

		[Fact]
		public void SampleLayoutImportedIntoAProjectKeepsItsName()
		{
			string folder = TestProjects.NewFolder("import");
			string path = TestProjects.SavedLayoutProject(folder, "Target");
			Project sample = OpenSample(TestProjects.ShippedDevice());
			try
			{
				using (ModalAnswer answer = new ModalAnswer())
				using (MdiMainFrame frame = new MdiMainFrame(new string[] { path }))
				{
					frame.Show();
					Application.DoEvents();
					// File > Import sample, the sample's layout chosen in its dialog.
					ProjectLayout imported = (ProjectLayout)TestProjects.Call(frame, "ImportSampleLayout", sample.Layouts[0]);
					answer.AssertNone();
					Assert.Equal(2, frame.ActiveProject.Layouts.Count);
					// Named as in the sample, a copy name beside the project's own Layout1.
					Assert.Equal("Layout1(1)", imported.Name);
					frame.ActiveProject.Close();
				}
			}
			finally
			{
				sample.Close();
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void ShippedDeviceTakesAFirmwareArchiveWithItsVersion()
		{
			string folder = TestProjects.NewFolder("firmware");
			Project project = TestProjects.NewProject();
			try
			{
				// File > Add firmware is offered for a device that names its firmware files.
				InputDeviceInfo device = project.InputDeviceInfo;
				Assert.True(device.IsAvailableFirmware);
				Assert.False(project.SaveAllAs(Path.Combine(folder, "Firmware" + PathUtils.Default.ProjectArchiveExtension(false)), false, null).Cancel);
				// The main file ends with its version and its date.
				string zip = Path.Combine(folder, "Firmware.zip");
				byte[] main = Encoding.ASCII.GetBytes(new string('x', 100) + "\0" + "1.05A" + "\0" + "24/12/13" + "\0");
				using (ZipStream archive = new ZipStream(File.Create(zip), false))
				{
					archive.PutNextEntry(new ZipEntry(device.FirmwareDirectory + "/" + device.FirmwareMainFile));
					archive.Write(main, 0, main.Length);
				}
				Assert.Equal("1.05A", project.CreateLoadFirmware(zip).Version);
			}
			finally
			{
				project.Close();
				Directory.Delete(folder, true);
			}
		}

	}
}
