/*
 * Builds printer command files and SD-card data for layouts, then checks the bytes that were
 * written. Three tests run the group output: they make a collection for the group, run
 * OutputFileGenerator.CreateCommand, and flatten the reported errors with GetErrors. The two that
 * expect success read the layout's command file back from the project archive and search it as
 * ASCII, and the third expects one reported error and no file. The other three tests call one
 * builder directly and save its result to a stream or a file. CreateLayout gives each layout a
 * text field "HELLO42" and a barcode "4912345678904" so that both strings can be searched for.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using DalleTro;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using Xunit;

namespace Tests
{
	public class CommandBuilderTests
	{
		private static byte[] ReadArchiveFile(ProjectArchive archive, string relativePath)
		{
			// The archive opens the file by its relative path, and CloseFile in the finally block
			// releases that path even when the copy throws.
			Stream stream = archive.OpenFile(relativePath, true);
			try
			{
				MemoryStream copy = new MemoryStream();
				stream.CopyTo(copy);
				return copy.ToArray();
			}
			finally
			{
				archive.CloseFile(relativePath);
			}
		}

		private static bool Contains(byte[] data, string text)
		{
			// Encoding.ASCII turns every byte above 0x7F into '?', but printable ASCII bytes map
			// one to one, so text can be found among escape sequences and binary data.
			string ascii = Encoding.ASCII.GetString(data);
			return ascii.Contains(text);
		}

		/// <summary>A layout with a fixed text field and a fixed JAN13 barcode.</summary>
		private static ProjectLayout CreateLayout(Project project, ProjectGroup group)
		{
			ProjectLayout projectLayout = project.CreateLayout(group);
			Layout layout = projectLayout.LayoutObjectForPreview;
			// The fields go on the layout object used for preview, and the caller keeps the
			// ProjectLayout for its number and its output.
			LayoutItemText text = layout.CreateText(new Rectangle(10, 10, 200, 40), RotationTypes.Rotation0, false, false, 1);
			text.Text = "HELLO42";
			LayoutItemBarcode barcode = layout.CreateBarcode(new Rectangle(10, 80, 200, 80), RotationTypes.Rotation0, false, false, 1);
			// Thirteen digits, the full JAN13 length, set as fixed data so it must appear in the
			// commands as it stands.
			barcode.Text = "4912345678904";
			return projectLayout;
		}

		private static List<string> GetErrors(IList<CommandOutputException> exceptions)
		{
			// Only the inner exceptions are formatted, as "code field: message"; an outer
			// exception whose inner list is empty adds no line.
			List<string> errors = new List<string>();
			foreach (CommandOutputException exception in exceptions)
			{
				foreach (CommandOutputException inner in exception.InnerCommandOutputExceptions)
				{
					errors.Add(inner.ErrorCode + " " + inner.FieldName + ": " + inner.Message);
				}
			}
			return errors;
		}

		[Fact]
		public void GroupOutputWritesTheLayoutCommandsWithTheFieldData()
		{
			Project project = TestProjects.NewProject();
			ProjectGroup group = project.CreateGroup();
			ProjectLayout projectLayout = CreateLayout(project, group);

			// The group output of the Output command: the collection, then the generator.
			string commandDirectory = Path.Combine(Project.GetProjectFolderName(project.Name), PathUtils.CommandFolder);
			CommandOutputCollection collection = CommandOutputCollection.CreateForSpecifiedGroupOutput(project, group, commandDirectory, CommandOutputTypes.SdCard);
			OutputFileGenerator generator = new OutputFileGenerator(project);
			IList<CommandOutputException> exceptions = generator.CreateCommand(collection, commandDirectory, false, true, null, 0, LayoutItem.EditMode.Command);

			List<string> errors = GetErrors(exceptions);
			// The joined errors become the failure message, so a failing run shows each field and
			// code.
			Assert.True(errors.Count == 0, string.Join(Environment.NewLine, errors));

			// One layout in the group gives exactly one output layout, and Assert.Single also
			// returns it.
			CommandOutputLayout outputLayout = Assert.Single(collection.OutputLayouts);
			Assert.True(outputLayout.IsOutputFileCreated);
			// The layout number is read back from the output file's name and must match the layout
			// that was built.
			Assert.Equal(projectLayout.No, CommandOutputLayout.GetLayoutNo(outputLayout.OutputFile));
			byte[] commands = ReadArchiveFile(project.ProjectArchive, outputLayout.OutputFile);
			Assert.True(Contains(commands, "HELLO42"));
			Assert.True(Contains(commands, "4912345678904"));
			// The printer escape sequences of the definition are in the file too.
			Assert.Contains((byte)0x1B, commands);
		}

		[Fact]
		public void PrintHistoryOfATextFieldNamesTheFieldInTheLayoutCommands()
		{
			Project project = TestProjects.NewProject();
			ProjectGroup group = project.CreateGroup();
			ProjectLayout projectLayout = CreateLayout(project, group);
			Layout layout = projectLayout.LayoutObjectForPreview;
			// The filter keeps only text items, so the barcode is left out and Assert.Single
			// checks that there is one text field.
			LayoutItemText text = Assert.Single(new List<LayoutItem>(layout.UserItems).FindAll(item => item is LayoutItemText)) as LayoutItemText;
			// The print history records the text field, as the print history settings window sets it.
			LayoutPrintHistory history = (LayoutPrintHistory)layout.GetPrintHistory().Clone();
			history.AddNewItem(text.Name);
			layout.SetPrintHistory(history);

			string commandDirectory = Path.Combine(Project.GetProjectFolderName(project.Name), PathUtils.CommandFolder);
			CommandOutputCollection collection = CommandOutputCollection.CreateForSpecifiedGroupOutput(project, group, commandDirectory, CommandOutputTypes.SdCard);
			IList<CommandOutputException> exceptions = new OutputFileGenerator(project).CreateCommand(collection, commandDirectory, false, true, null, 0, LayoutItem.EditMode.Command);
			List<string> errors = GetErrors(exceptions);
			Assert.True(errors.Count == 0, string.Join(Environment.NewLine, errors));

			// The history command lists the field by its number and its name, then length and start.
			byte[] commands = ReadArchiveFile(project.ProjectArchive, Assert.Single(collection.OutputLayouts).OutputFile);
			// The field name is followed by a comma, the separator before its length and start.
			Assert.Contains(text.Name + ",", Encoding.ASCII.GetString(commands));
		}

		[Fact]
		public void TestPrintCommandsCarryTheFieldDataForEachLabel()
		{
			Project project = TestProjects.NewProject();
			ProjectLayout projectLayout = CreateLayout(project, project.CreateGroup());
			Layout layout = projectLayout.LayoutObjectForPreview;
			LayoutItemSequence sequence = layout.CreateSequence(new Rectangle(10, 180, 200, 40), RotationTypes.Rotation0, false, false, 1);
			// A length of 3 starting at "998" with a print quantity of 3 gives the labels 998, 999
			// and then 000 once the value wraps at three digits.
			sequence.Length = 3;
			sequence.Text = "998";
			layout.ItemPrintQuantity.Text = "3";

			PrinterCommandBuilder builder = new PrinterCommandBuilder(projectLayout, null);
			Assert.True(builder.BuildTestPrintCommand());
			MemoryStream stream = new MemoryStream();
			builder.Save(stream);
			byte[] commands = stream.ToArray();

			// Without the input device, the barcode data goes to the printer itself; the
			// sequence counts on from label to label and wraps at its length.
			Assert.True(Contains(commands, "HELLO42"));
			Assert.True(Contains(commands, "4912345678904"));
			string ascii = Encoding.ASCII.GetString(commands);
			int first = ascii.IndexOf("998");
			// Math.Max keeps the start index at zero or above when an earlier search returned -1.
			// The order check then fails with the whole ASCII text as its message.
			int second = ascii.IndexOf("999", Math.Max(first, 0));
			int third = ascii.IndexOf("000", Math.Max(second, 0));
			Assert.True(first >= 0 && second > first && third > second, ascii);
		}

		[Fact]
		public void PresetTableWrittenForTheSdCardIsImportedBackWithItsValues()
		{
			Project project = TestProjects.NewProject(null, true);
			ProjectPresetLayout layout = project.CreatePresetLayout();
			PresetTable table = project.PresetTable.GetPresetTable();
			PresetTableDefinition origin = table.AddNewDefinition("Origin");
			origin.Length = 6;
			PresetTableDefinition presetNo = table.GetDefinition(PresetTableDefinitionTypes.PresetNo);
			PresetTableDefinition presetName = table.GetDefinition(PresetTableDefinitionTypes.PresetName);
			PresetTableDefinition layoutNo = table.GetDefinition(PresetTableDefinitionTypes.LayoutNo);
			DataRow record = table.Data.NewRow();
			// Each column is addressed by its definition's name. The layout number is stored as
			// text and parsed back when checked.
			record[presetNo.Name] = 12;
			record[presetName.Name] = "Apple";
			record[layoutNo.Name] = layout.No.ToString();
			record[origin.Name] = "Spain";
			table.Data.Rows.Add(record);
			// What the SD card output writes (PRE_TBL.DAT): fixed-length records padded with NULs.
			PresetTableDataBuilder builder = new PresetTableDataBuilder(presetNo, presetName, layoutNo, table.UserDefinitions, table.DeviceInfo, table.UseMultipleLayout);
			builder.AddPresetTableRecord(record);
			// The fixed-length format is the one the SD card output writes.
			builder.Build(OutputFormatTypes.FixedLength);
			string path = Path.Combine(TestProjects.NewFolder("sdcard"), "PRE_TBL.DAT");
			using (FileStream stream = File.Create(path))
			{
				builder.Save(stream);
			}

			// The file holds the single record written above, so the imported rows must contain
			// exactly one row.
			DataRow imported = Assert.Single(table.ImportData(null, path, null).Select());
			Assert.Equal(12, imported[presetNo.Name]);
			Assert.Equal("Apple", imported[presetName.Name]);
			Assert.Equal(layout.No, int.Parse((string)imported[layoutNo.Name]));
			Assert.Equal("Spain", imported[origin.Name]);
		}

		[Fact]
		public void ALayoutThatFailsToBuildIsReportedAndWritesNoFile()
		{
			Project project = TestProjects.NewProject();
			ProjectGroup group = project.CreateGroup();
			ProjectLayout projectLayout = CreateLayout(project, group);
			// A barcode ratio that the printer definition has no command for.
			LayoutItemBarcode barcode = projectLayout.LayoutObjectForPreview.CreateBarcode(new Rectangle(10, 180, 200, 80), RotationTypes.Rotation0, false, false, 1);
			barcode.BarcodeType = BarcodeTypes.CODE39;
			barcode.Text = "ABC";

			string commandDirectory = Path.Combine(Project.GetProjectFolderName(project.Name), PathUtils.CommandFolder);
			CommandOutputCollection collection = CommandOutputCollection.CreateForSpecifiedGroupOutput(project, group, commandDirectory, CommandOutputTypes.SdCard);
			IList<CommandOutputException> exceptions = new OutputFileGenerator(project).CreateCommand(collection, commandDirectory, false, true, null, 0, LayoutItem.EditMode.Command);

			CommandOutputException exception = Assert.Single(exceptions);
			CommandOutputException error = Assert.Single(exception.InnerCommandOutputExceptions);
			Assert.Equal(projectLayout.ToString(), error.LayoutName);
			// The expected code is the sum of three BuildStatus values, formatted with the
			// invariant culture to match the string form the error carries.
			Assert.Equal((BuildStatus.STANDARD_COMMAND + BuildStatus.BARCODE_STANDARD + BuildStatus.NOTHING_COMMAND_ERROR).ToString(CultureInfo.InvariantCulture), error.ErrorCode);
			Assert.Equal(barcode.Name, error.FieldName);
			CommandOutputLayout outputLayout = Assert.Single(collection.OutputLayouts);
			Assert.False(outputLayout.IsOutputFileCreated);
			// No command file exists in the archive for the failed layout, so asking for its file
			// info throws.
			Assert.Throws<FileNotFoundException>(() => project.ProjectArchive.GetFileInfo(outputLayout.OutputFile));
		}

		/// <summary>A layout with a search barcode, which the shipped device has no setting for.</summary>
		private class SearchBarcodeLayout : ProjectLayout
		{
			/// <summary>
			/// Copies the given layout; only the search barcode is changed.
			/// </summary>
			public SearchBarcodeLayout(ProjectLayout copySource) : base(copySource)
			{
			}

			/// <summary>
			/// Always returns "123" and ignores any set, so the builder always sees a three-byte
			/// barcode.
			/// </summary>
			public override string SearchBarcode
			{
				get { return "123"; }
				set { }
			}
		}

		[Fact]
		public void SearchBarcodeIndexIsBuiltWithoutDeviceInfo()
		{
			ProjectLayout projectLayout = new SearchBarcodeLayout(TestProjects.NewLayout());
			// Null device info is the case under test: the index must still be built without it.
			SearchBarcodeIndexBuilder builder = new SearchBarcodeIndexBuilder(null);
			builder.AddLayout(projectLayout);
			builder.Build(OutputFormatTypes.FixedLength, DateTime.Now);
			MemoryStream stream = new MemoryStream();
			// For a layout numbered 7, the searched text is "03", then "123" and 23 '0'
			// characters, then "0007".
			builder.Save(stream);
			// The byte count, the barcode filled with '0' to 26 bytes, then the layout No.
			Assert.Contains("03" + "123".PadRight(26, '0') + projectLayout.No.ToString("D4", CultureInfo.InvariantCulture), Encoding.ASCII.GetString(stream.ToArray()));
		}
	}
}
