using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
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
		public void ShippedPrinterListGivesOneEnabledDeviceWithFontsAndBarcodes()
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterFiles", "PrinterList.xml");
			DeviceInfo.Load(path, Editions.Standard, false);

			DeviceInfo device = DeviceInfo.DeviceInfos.Single(d => d.Enabled);
			PrinterInfo printer = device.PrinterInfo;
			Assert.Equal(8f, printer.BasicInfo.HeadDensity);
			Assert.True(printer.AreaInfo.Width > 0 && printer.AreaInfo.Height > 0);
			Assert.Equal(SheetTypes.GapLabel, printer.SheetInfo.TypeDefault);
			Assert.NotEmpty(printer.OperationInfo.Speeds);
			Assert.NotEmpty(printer.OperationInfo.Depths);
			// Fonts without a family are dropped, so the font proves the family link.
			PrinterFontInfo font = Assert.Single(printer.Fonts);
			Assert.Same(Assert.Single(printer.FontFamilies), font.FontFamily);
			Assert.Collection(printer.Barcodes, b => Assert.Equal(BarcodeTypes.JAN13, b.Type), b => Assert.Equal(BarcodeTypes.CODE39, b.Type));
			Assert.NotNull(printer.BarcodeWizardInfo);

			InputDeviceInfo input = device.InputDeviceInfo;
			Assert.True(input.FormatInfo.PrintFormatNoMax >= 1 && input.FormatInfo.FieldCountMax >= 1);
			Assert.True(input.TextItemInfo.IsAvailableDataTypeInput);
			Assert.NotEmpty(input.LcdInfo.LcdRows);
		}

		[Fact]
		public void ShippedSampleOpensOnTheShippedPrinterForImportSample()
		{
			DeviceInfo.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterFiles", "PrinterList.xml"), Editions.Standard, false);
			DeviceInfo device = DeviceInfo.DeviceInfos.Single(d => d.Enabled);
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

		[Fact]
		public void EveryResourceClassAndFormFindsItsResources()
		{
			List<string> failures = new List<string>();
			foreach (string name in new[] { "DalleTro", "LorveVelEmu", "SylaRio" })
			{
				Assembly assembly = Assembly.Load(name);
				List<string> resourceClasses = new List<string>();
				foreach (Type type in assembly.GetTypes())
				{
					PropertyInfo manager = type.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
					if (manager == null || manager.PropertyType != typeof(ResourceManager))
					{
						continue;
					}
					resourceClasses.Add(type.FullName);
					foreach (PropertyInfo property in type.GetProperties(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
					{
						if (property.PropertyType == typeof(ResourceManager) || property.Name == "Culture")
						{
							continue;
						}
						if (property.GetValue(null) == null)
						{
							failures.Add(type.FullName + "." + property.Name);
						}
					}
				}
				Assert.NotEmpty(resourceClasses);
				// Every other embedded resource set belongs to a form of the same full name.
				foreach (string resource in assembly.GetManifestResourceNames())
				{
					string baseName = resource.Substring(0, resource.Length - ".resources".Length);
					if (!resourceClasses.Contains(baseName) && assembly.GetType(baseName) == null)
					{
						failures.Add(resource);
					}
				}
			}
			Assert.Empty(failures);
		}
	}
}
