using System.Reflection;
using DalleTro;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.Sample;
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

		[Fact]
		public void ShippedSampleOpensOnTheShippedPrinterForImportSample()
		{
			DeviceInfo device = TestProjects.ShippedDevice();
			// As SylaRio's start sets it; the sample dialog opens the sample on the project's device.
			LibraryConfiguration.Default.SampleInfoFileName = @"Samples\SampleInfo.xml";
			// The sample list is read once, on first use; drop what an earlier test may have read.
			typeof(SampleInfo).GetField("mSampleInfo", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			SamplePathInfo pathInfo = SampleInfo.GetPathInfo(device.PrinterInfo.No);
			Assert.NotNull(pathInfo);
			Project sample = Project.OpenSample(pathInfo.ProjectFile(null, false), new Project.UserConfigurations(), device);
			try
			{
				Assert.NotEmpty(Assert.Single(sample.Layouts).GetLayout().UserItems);
			}
			finally
			{
				sample.Close();
			}
		}
	}
}
