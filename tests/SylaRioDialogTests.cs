using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Projects;
using DalleTro.Transfer.Sas;
using SylaRio;
using Xunit;
using static Tests.TestProjects;

namespace Tests
{
	/// <summary>
	/// The table windows of SylaRio and dump printing: the preset-table data entry refuses a value
	/// its column rule rejects and keeps the cell in edit; string, graphic and condition tables
	/// edited in their windows are kept; the layout settings change the sheet; preset data exported
	/// to a comma file is imported again; dump printing sends each layout to the printer.
	/// </summary>
	public class SylaRioDialogTests
	{
		/// <summary>Types a value into the cell and ends the edit as the grid's Enter does.</summary>
		private static bool Enter(DataGridViewPreset grid, DataGridViewCell cell, string value)
		{
			grid.CurrentCell = cell;
			grid.BeginEdit(true);
			grid.EditingControl.Text = value;
			grid.NotifyCurrentCellDirty(true);
			return grid.EndEditWithValidating();
		}

		[Fact]
		public void PresetTableDataEntryRefusesAPresetNumberOutOfRange()
		{
			// A preset-table project: the shipped input device has a preset table (preset numbers 1 to 99).
			Project project = TestProjects.NewProject(null, true);
			using (PresetTableDataEntryDialog dialog = new PresetTableDataEntryDialog(project.PresetTable, null, null))
			// The refusal is reported in a message box, answered as the user would.
			using (ModalAnswer answer = new ModalAnswer())
			{
				dialog.Show();
				Application.DoEvents();

				DataGridViewPreset grid = Field<DataGridViewPreset>(dialog, "dataGridViewPresetTableData");
				PresetTable presetTable = project.PresetTable.GetPresetTable();
				string presetNoColumn = presetTable.GetDefinition(PresetTableDefinitionTypes.PresetNo).Name;
				DataGridViewCell cell = grid.Rows[grid.NewRowIndex].Cells[presetNoColumn];

				Assert.False(Enter(grid, cell, "100"));
				Assert.Single(answer.Answered);
				Assert.True(grid.IsCurrentCellInEditMode);

				// The refusal leaves the same cell current, in edit, for a new value.
				Assert.Equal(grid.Columns[presetNoColumn].Index, grid.CurrentCell.ColumnIndex);
				Assert.True(Enter(grid, grid.CurrentCell, "5"));
				Assert.Single(answer.Answered);
				Assert.Equal("5", Convert.ToString(grid.CurrentCell.Value));
				dialog.Hide();
			}
		}

		[Fact]
		public void PresetTableDefinitionImportCancelledAtTheFileKeepsTheData()
		{
			Project project = TestProjects.NewProject(null, true);
			PresetTable presetTable = project.PresetTable.GetPresetTable();
			DataRow row = presetTable.Data.NewRow();
			row[presetTable.GetDefinition(PresetTableDefinitionTypes.PresetNo).Name] = "1";
			row[presetTable.GetDefinition(PresetTableDefinitionTypes.PresetName).Name] = "A";
			presetTable.Data.Rows.Add(row);
			using (PresetTableDefinitionDialog dialog = new PresetTableDefinitionDialog(project.PresetTable, project.SearchBarcodeModeValue))
			{
				dialog.Show();
				Application.DoEvents();
				// Import asks whether the data may be cleared (OK), then the user cancels the file choice.
				Type messageBox = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
				Type fileDialog = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic);
				using (ModalAnswer confirm = new ModalAnswer(DialogResult.OK, fileDialog))
				using (ModalAnswer file = new ModalAnswer(DialogResult.Cancel, messageBox))
				{
					Call(dialog, "buttonImport_Click", dialog, EventArgs.Empty);
					Assert.Single(confirm.Answered);
					Assert.Single(file.Answered);
				}
				// Saving the definitions hands the edited table to the project (its file is written
				// once the project is saved, which the user declines here).
				using (ModalAnswer answer = new ModalAnswer())
				{
					Assert.False((bool)Call(dialog, "Save"));
					Assert.Single(answer.Answered);
				}
				dialog.Hide();
			}
			Assert.Equal(1, project.PresetTable.GetPresetTable().Data.Rows.Count);
		}

		[Fact]
		public void PresetTableCsvImportChecksTheLayoutShownByName()
		{
			Project project = TestProjects.NewProject(null, true);
			ProjectPresetLayout layout = project.CreatePresetLayout();
			PresetTable presetTable = project.PresetTable.GetPresetTable();
			DataTable file = new DataTable();
			foreach (PresetTableDefinitionTypes type in new[] { PresetTableDefinitionTypes.PresetNo, PresetTableDefinitionTypes.PresetName, PresetTableDefinitionTypes.LayoutNo })
			{
				file.Columns.Add(presetTable.GetDefinition(type).DisplayName);
			}
			file.Rows.Add("1", "A", layout.No.ToString());
			string csv = Path.Combine(TestProjects.NewFolder("presettable"), "Table.csv");
			TextFileUtility.WriteDataTable(csv, file, DelimiterTypes.Comma, false, Encoding.Default, true);
			using (PresetTableDataEntryDialog dialog = new PresetTableDataEntryDialog(project.PresetTable, null, null))
			using (ModalAnswer answer = new ModalAnswer())
			{
				dialog.Show();
				Application.DoEvents();
				Call(dialog, "LoadImportFile", csv);
				// The grid shows the layout by its name, and the data check finds the layout.
				answer.AssertNone();
				DataGridViewPreset grid = Field<DataGridViewPreset>(dialog, "dataGridViewPresetTableData");
				Assert.Equal(layout.ToString(), Convert.ToString(grid.Rows[0].Cells[presetTable.GetDefinition(PresetTableDefinitionTypes.LayoutNo).Name].Value));
				dialog.Hide();
			}
		}

		/// <summary>A template whose layout has the given number of text fields that take their data from the preset data.</summary>
		private static ProjectTemplate DataSetTemplate(Project project, int fields)
		{
			ProjectTemplate template = project.CreateTemplate();
			for (int i = 0; i < fields; i++)
			{
				LayoutItemText text = template.GetLayout().CreateText(new Rectangle(0, i * 50, 100, 40), RotationTypes.Rotation0, false, false, 1);
				text.VariableLength = false;
				text.Length = 4;
				text.DataSet = true;
			}
			return template;
		}

		[Fact]
		public void DataSetOrderChangedInItsWindowIsSavedWithTheTemplate()
		{
			Project project = TestProjects.NewProject();
			ProjectTemplate template = DataSetTemplate(project, 3);
			IList<LayoutItem> fields = template.GetLayout().DataSetItems;
			string path = Path.Combine(TestProjects.NewFolder("order"), "Order" + PathUtils.Default.ProjectExtension(false));
			Assert.Empty(project.SaveAllAs(path, false, null));
			// The project counts as changed: with nothing changed, saving looks for the default parameter file in a
			// Files folder beside the running exe, which the test host does not have.
			project.IsChanged = true;
			// Closing the window asks whether to save the changed order; the user answers Yes.
			using (ModalAnswer answer = new ModalAnswer(DialogResult.Yes))
			using (DataSetOrderDialog dialog = new DataSetOrderDialog(project, template))
			{
				dialog.Show();
				Application.DoEvents();
				// The third field up twice, the last move undone and redone.
				Field<ListBox>(dialog, "listBoxDataSet").SelectedIndex = 2;
				Field<Button>(dialog, "buttonUp").PerformClick();
				Field<Button>(dialog, "buttonUp").PerformClick();
				Field<Button>(dialog, "buttonUndo").PerformClick();
				Field<Button>(dialog, "buttonRedo").PerformClick();
				dialog.Close();
				Assert.Single(answer.Answered);
			}
			project.Close();

			Project opened = Project.Open(path, new Project.UserConfigurations(), null);
			try
			{
				IList<LayoutTextMergeItem> order = Assert.Single(opened.Templates).GetLayout().GetTextMerge().DataSetItems;
				Assert.Equal(new[] { fields[2].Name, fields[0].Name, fields[1].Name }, new[] { order[0].ItemFieldName, order[1].ItemFieldName, order[2].ItemFieldName });
			}
			finally
			{
				opened.Close();
			}
		}

		[Fact]
		public void ExternalDataDefinedOnTheTemplateImportsAFileWithItsOwnHeader()
		{
			Project project = TestProjects.NewProject();
			ProjectTemplate template = DataSetTemplate(project, 1);
			LayoutTextMerge definition = template.GetLayout().GetTextMerge();
			using (ModalAnswer answer = new ModalAnswer())
			using (ImportSettingsDialog dialog = new ImportSettingsDialog(project, definition, template, ImportSettingsDialog.SettingType.PresetDataImport))
			{
				dialog.Show();
				Application.DoEvents();
				// Each item once: the seven fixed items and the field; the file's header names chosen.
				DataGridView items = Field<DataGridView>(dialog, "dataGridViewItems");
				Assert.Equal(8, items.Rows.Count);
				items.Rows[0].Cells[1].Value = "Code";
				items.Rows[1].Cells[1].Value = "Item";
				items.Rows[7].Cells[1].Value = "Label";
				Field<Button>(dialog, "buttonOK").PerformClick();
				answer.AssertNone();
				Assert.Equal(DialogResult.OK, dialog.DialogResult);
			}
			// A new preset data of the template imports with the definition.
			string csv = Path.Combine(TestProjects.NewFolder("external"), "External.csv");
			File.WriteAllText(csv, "Code,Item,Label\r\n1,Apple,A100\r\n2,Pear,P200\r\n", Encoding.Default);
			ProjectPreset preset = template.CreatePreset(false);
			LayoutTextMerge setting = preset.GetImportSetting();
			DataTable data = preset.GetLayoutPreset().ImportData(csv, false, Encoding.Default, setting, 1);
			Assert.Equal(2, data.Rows.Count);
			Assert.Equal(2, data.Rows[1][setting.LayoutNo.DataName]);
			Assert.Equal("Pear", data.Rows[1][setting.LayoutName.DataName]);
			Assert.Equal("P200", data.Rows[1][setting.DataSetItems[0].DataName]);
		}

		/// <summary>Types a value into a cell (a combo box cell takes the item) and ends the edit.</summary>
		private static void Type(DataGridView grid, int column, int row, object value)
		{
			grid.CurrentCell = grid[column, row];
			Assert.True(grid.IsCurrentCellInEditMode || grid.BeginEdit(true));
			ComboBox combo = grid.EditingControl as ComboBox;
			if (combo != null)
			{
				combo.SelectedItem = value;
			}
			else
			{
				grid.EditingControl.Text = (string)value;
			}
			grid.NotifyCurrentCellDirty(true);
			Assert.True(grid.EndEdit());
		}

		[Fact]
		public void StringTableEditedInItsWindowIsSavedWithTheProject()
		{
			Project project = TestProjects.NewProject();
			string path = Path.Combine(TestProjects.NewFolder("table"), "Tables" + PathUtils.Default.ProjectExtension(false));
			Assert.Empty(project.SaveAllAs(path, false, null));
			// Project > New string table: a table not yet in the project, edited in its window.
			ProjectTable table = project.CreateStringTable(false);
			// Closing the window asks whether to save the changes; the user answers Yes.
			using (ModalAnswer answer = new ModalAnswer(DialogResult.Yes))
			using (StringTableEntryDialog dialog = new StringTableEntryDialog(table))
			{
				dialog.Show();
				Application.DoEvents();
				DataGridView grid = Field<DataGridView>(dialog, "dataGridViewTable");
				Type(grid, 0, 0, "7");
				Type(grid, 1, 0, "ABC");
				dialog.Close();
				Assert.Single(answer.Answered);
			}
			project.Close();

			Project opened = Project.Open(path, new Project.UserConfigurations(), null);
			try
			{
				StringTable saved = (StringTable)Assert.Single(opened.Tables).GetTable();
				StringTableRecord record = saved.GetRecord(1);
				Assert.Equal(7, record.RegistrationNo);
				Assert.Equal("ABC", record.Data[0]);
			}
			finally
			{
				opened.Close();
			}
		}

		[Fact]
		public void GraphicTableEditedInItsWindowKeepsTheUndoneGraphicWhenSaved()
		{
			Project project = TestProjects.NewProject();
			string folder = TestProjects.NewFolder("graphictable");
			string path = Path.Combine(folder, "Graphics" + PathUtils.Default.ProjectExtension(false));
			Assert.Empty(project.SaveAllAs(path, false, null));
			string[] pictures = { Path.Combine(folder, "a.bmp"), Path.Combine(folder, "b.bmp") };
			for (int i = 0; i < pictures.Length; i++)
			{
				using (Bitmap bitmap = new Bitmap(40 + 24 * i, 24))
				{
					bitmap.Save(pictures[i], System.Drawing.Imaging.ImageFormat.Bmp);
				}
			}
			// File > Add new > Graphic table: a record's graphic from a file, replaced, the replacement undone.
			ProjectTable table = project.CreateGraphicTable(false);
			using (ModalAnswer answer = new ModalAnswer(DialogResult.Yes))
			using (GraphicTableEntryDialog dialog = new GraphicTableEntryDialog(table))
			{
				dialog.Show();
				Application.DoEvents();
				Type(Field<DataGridView>(dialog, "dataGridViewTable"), 0, 0, "7");
				Call(dialog, "SetGraphic", 0, pictures[0]);
				Call(dialog, "SetGraphic", 0, pictures[1]);
				Call(dialog, "Undo");
				dialog.Close();
				Assert.Single(answer.Answered);
			}
			project.Close();

			Project opened = Project.Open(path, new Project.UserConfigurations(), null);
			try
			{
				GraphicTableRecord record = ((GraphicTable)Assert.Single(opened.Tables).GetTable()).GetRecord(1);
				Assert.Equal(7, record.RegistrationNo);
				Assert.Equal(new Size(40, 24), record.Graphic.Size);
			}
			finally
			{
				opened.Close();
			}
		}

		[Fact]
		public void StringTableSearchFindsAValueAndReplaceAllReplacesEach()
		{
			Project project = TestProjects.NewProject();
			using (ModalAnswer answer = new ModalAnswer(DialogResult.No))
			using (StringTableEntryDialog dialog = new StringTableEntryDialog(project.CreateStringTable(false)))
			{
				dialog.Show();
				Application.DoEvents();
				DataGridView grid = Field<DataGridView>(dialog, "dataGridViewTable");
				Type(grid, 1, 0, "apple pie");
				Type(grid, 1, 1, "Banana");
				Type(grid, 1, 2, "APPLE juice");
				grid.CurrentCell = grid[1, 0];
				// The search button opens the search window over the table.
				Call(dialog, "buttonSearch_Click", dialog, EventArgs.Empty);
				SearchWindow search = Field<SearchWindow>(dialog, "mSearchWindow");
				Field<TextBox>(search, "textBoxSearch").Text = "apple";
				Call(search, "buttonSearchNext_Click", search, EventArgs.Empty);
				Assert.Equal("APPLE juice", grid.CurrentCell.Value);
				Field<TextBox>(search, "textBoxReplace").Text = "pear";
				Call(search, "buttonReplaceAll_Click", search, EventArgs.Empty);
				Assert.Equal(new object[] { "pear pie", "Banana", "pear juice" }, new[] { grid[1, 0].Value, grid[1, 1].Value, grid[1, 2].Value });
				search.Close();
				dialog.Close();
			}
			project.Close();
		}

		[Fact]
		public void GraphicEditingRunsPaintAndClosesWhenItExits()
		{
			string file = Path.Combine(TestProjects.NewFolder("graphic"), "logo.png");
			using (Bitmap bitmap = new Bitmap(40, 24))
			{
				bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
			}
			byte[] before = File.ReadAllBytes(file);
			// File > Add new > Graphic opens the image in Paint (beside the program, as the build puts it) and goes on when it exits.
			using (GraphicEditingDialog dialog = new GraphicEditingDialog(file))
			{
				Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
			}
			Assert.Equal(before, File.ReadAllBytes(file));
		}

		[Fact]
		public void ConditionTableEditedInItsWindowIsSetOnTheLayout()
		{
			ProjectLayout projectLayout = TestProjects.NewLayout();
			Layout layout = projectLayout.GetLayout();
			LayoutItemText text = layout.CreateText(new Rectangle(10, 10, 200, 40), RotationTypes.Rotation0, false, false, 0);
			text.Text = "HELLO";
			// As the main frame opens it: a copy of the layout's table, set back on the layout when closed.
			LayoutConditionTable conditionTable = (LayoutConditionTable)layout.GetConditionTable().Clone();
			using (ModalAnswer answer = new ModalAnswer())
			using (ConditionTableDialog dialog = new ConditionTableDialog(conditionTable))
			{
				dialog.Save = delegate (LayoutConditionTable edited)
				{
					layout.SetConditionTable(edited);
					return true;
				};
				dialog.Show();
				Application.DoEvents();
				Type(Field<DataGridView>(dialog, "dataGridViewConditionTable"), 0, 0, text.Name);
				dialog.Close();
				answer.AssertNone();
			}
			LayoutConditionTableItem item = layout.GetConditionTable().GetRecord(1);
			Assert.Equal(text.Name, item.FieldName);
		}

		[Fact]
		public void ConditionTableTextValueOfOneQuoteIsSetOnTheLayout()
		{
			ProjectLayout projectLayout = TestProjects.NewLayout();
			Layout layout = projectLayout.GetLayout();
			LayoutItemText text = layout.CreateText(new Rectangle(10, 10, 200, 40), RotationTypes.Rotation0, false, false, 0);
			text.Text = "HELLO";
			LayoutConditionTable conditionTable = (LayoutConditionTable)layout.GetConditionTable().Clone();
			using (ModalAnswer answer = new ModalAnswer())
			using (ConditionTableDialog dialog = new ConditionTableDialog(conditionTable))
			{
				dialog.Save = delegate (LayoutConditionTable edited)
				{
					layout.SetConditionTable(edited);
					return true;
				};
				dialog.Show();
				Application.DoEvents();
				DataGridView grid = Field<DataGridView>(dialog, "dataGridViewConditionTable");
				Type(grid, 0, 0, text.Name);
				// A text judgment whose value is one double quote.
				Assert.Equal(ConditionTableJudgmentFormatTypes.CharacterString, conditionTable.GetRecord(1).JudgmentFormatType);
				Type(grid, 4, 0, "\"");
				dialog.Close();
				answer.AssertNone();
			}
			LayoutConditionTableItem item = layout.GetConditionTable().GetRecord(1);
			Assert.Equal(text.Name, item.FieldName);
			Assert.Equal("\"", item.JudgmentValue1);
		}

		[Fact]
		public void LayoutSettingsChangeTheSheetOfTheLayout()
		{
			string folder = NewFolder("settings");
			string path = SavedLayoutProject(folder, "Settings");
			try
			{
				using (ModalAnswer answer = new ModalAnswer(typeof(BasicSettingsDialog)))
				using (MdiMainFrame frame = new MdiMainFrame(new string[] { path }))
				using (Timer user = new Timer())
				{
					// The user gives the sheet a width of 70 and the tax rate 3, and confirms with OK (a dialog that stays is cancelled).
					user.Interval = 300;
					bool confirmed = false;
					user.Tick += delegate
					{
						foreach (Form form in Application.OpenForms)
						{
							if (form is BasicSettingsDialog && form.Modal)
							{
								if (confirmed)
								{
									form.DialogResult = DialogResult.Cancel;
									return;
								}
								confirmed = true;
								Field<NumericUpDown>(form, "numericUpDownWidth").Value = 70;
								Field<NumericUpDown>(form, "numericUpDownTaxRate").Value = 3;
								Field<Button>(form, "buttonOK").PerformClick();
								return;
							}
						}
					};
					user.Start();
					frame.Show();
					Application.DoEvents();
					ProjectLayout layout = frame.ActiveProject.Layouts[0];
					// The layout starts on the application's tax rate.
					layout.GetLayout().Settings.TaxRate = SylaRio.Properties.Settings.Default.TaxRate;
					// File > Layout settings.
					frame.ShowLayoutSettings(layout);
					answer.AssertNone();
					Assert.Equal(70m, layout.GetLayout().Settings.SheetWidth);
					Assert.Equal(3m, layout.GetLayout().Settings.TaxRate);
					frame.ActiveProject.Close();
				}
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void DumpPrintingSendsEachLayoutToTheChosenPrinter()
		{
			string folder;
			string printer = TestProjects.NewPrinter("Telrivia Dump", out folder);
			Project project = TestProjects.NewProject();
			ProjectGroup group = project.CreateGroup();
			foreach (string data in new[] { "FIRST1", "SECOND2" })
			{
				LayoutItemText text = project.CreateLayout(group).LayoutObjectForPreview.CreateText(new Rectangle(10, 10, 200, 40), RotationTypes.Rotation0, false, false, 1);
				text.Text = data;
			}
			// Data > Dump with the project window hidden: every layout, none selected.
			using (ModalAnswer answer = new ModalAnswer(typeof(DumpPrintingDialog)))
			using (DumpDialog dialog = new DumpDialog(project, new List<ProjectLayout>(project.Layouts), new List<ProjectLayout>()))
			{
				dialog.Show();
				Application.DoEvents();
				Assert.Equal(printer, Field<ComboBox>(dialog, "comboBoxPrinters").Text);
				Call(dialog, "buttonPrint_Click", dialog, EventArgs.Empty);
				answer.AssertNone();
				dialog.Close();
			}
			project.Close();
			string[] jobs = Directory.GetFiles(folder, "*.prn");
			Array.Sort(jobs);
			Assert.Equal(2, jobs.Length);
			Assert.Contains("FIRST1", File.ReadAllText(jobs[0], Encoding.ASCII));
			Assert.Contains("SECOND2", File.ReadAllText(jobs[1], Encoding.ASCII));
		}

		/// <summary>
		/// Types the path into the file dialog that a job opens and presses its Save button, as a user
		/// does (Mono's file dialog is a form of its own, which ModalAnswer leaves alone).
		/// </summary>
		private static Timer AnswerFileDialog(string path)
		{
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					FileDialog owner = form.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form) as FileDialog;
					if (owner != null && form.Visible)
					{
						timer.Stop();
						((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).Text = path;
						((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).PerformClick();
						return;
					}
				}
			};
			timer.Start();
			return timer;
		}

		private static DataTable PresetData(PresetDataEntryDialog dialog)
		{
			return (DataTable)typeof(PresetDataEntryDialog).GetProperty("PresetDataTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
		}

		[Fact]
		public void PresetDataExportedAsCsvIsImportedAgain()
		{
			Project project = TestProjects.NewProject();
			ProjectTemplate template = project.CreateTemplate();
			LayoutItemText text = template.GetLayout().CreateText(new Rectangle(0, 0, 100, 40), RotationTypes.Rotation0, false, false, 1);
			// A field of four characters that takes its data from the preset data.
			text.VariableLength = false;
			text.Length = 4;
			text.DataSet = true;
			project.SaveLayout(template, true);
			string csv = Path.Combine(TestProjects.NewFolder("preset"), "Presets.csv");
			// Mono's file dialog form is answered with the file below.
			using (ModalAnswer answer = new ModalAnswer(typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic)))
			{
				using (PresetDataEntryDialog dialog = new PresetDataEntryDialog(project, template, null))
				{
					dialog.Show();
					Application.DoEvents();
					DataTable data = PresetData(dialog);
					DataRow row = data.NewRow();
					// the first column holds the layout number
					row[0] = 1;
					foreach (DataColumn column in data.Columns)
					{
						if (column.Caption == text.Name)
						{
							row[column] = "AB12";
						}
					}
					data.Rows.Add(row);
					// Export, with the comma file typed into the save dialog; one message tells its end.
					using (Timer fileDialog = AnswerFileDialog(csv))
					{
						Call(dialog, "buttonExport_Click", dialog, EventArgs.Empty);
					}
					Assert.Single(answer.Answered);
					answer.Answered.Clear();
					dialog.Hide();
				}
				// Import with the file chosen, into a data entry without data.
				using (PresetDataEntryDialog dialog = new PresetDataEntryDialog(project, template, null))
				{
					dialog.Show();
					Application.DoEvents();
					Call(dialog, "LoadImportFile", csv);
					// A file that the import does not read as written would ask for the import settings.
					answer.AssertNone();
					DataRow imported = Assert.Single(PresetData(dialog).Select());
					Assert.Contains("AB12", imported.ItemArray);
					dialog.Hide();
				}
			}
		}

		[Fact]
		public void PresetDataCutInTheListIsOnTheClipboard()
		{
			Project project = TestProjects.NewProject();
			ProjectTemplate template = project.CreateTemplate();
			template.GetLayout().CreateText(new Rectangle(0, 0, 100, 40), RotationTypes.Rotation0, false, false, 1).DataSet = true;
			using (ModalAnswer answer = new ModalAnswer())
			using (PresetDataEntryDialog dialog = new PresetDataEntryDialog(project, template, null))
			{
				dialog.InputMode = PresetInputModes.List;
				dialog.Show();
				Application.DoEvents();
				// Two records pasted, the first one selected and cut with Edit > Cut.
				Clipboard.SetText("1\tApple\tA1\r\n2\tPear\tP2\r\n");
				Call(dialog, "toolStripMenuItemPaste_Click", dialog, EventArgs.Empty);
				DataGridViewPreset grid = Field<DataGridViewPreset>(dialog, "dataGridViewPresetData");
				grid.ClearSelection();
				grid.Rows[0].Selected = true;
				Clipboard.Clear();
				Call(dialog, "toolStripMenuItemCut_Click", dialog, EventArgs.Empty);
				answer.AssertNone();
				Assert.Contains("Apple", Clipboard.GetText());
				dialog.Hide();
			}
		}

		[Fact]
		public void SasUploadWithTheReceiveDateTurnedOffKeepsNoDate()
		{
			// The stored settings of an earlier upload: notifications on, with a receive date.
			TransferSettings settings = new TransferSettings
			{
				SasFolder = "labels",
				SasFileName = "label.zip",
				IsUseReceiveFileNotifications = true,
				IsUseReservation = true,
				ReservationTimeString = "23:00:00",
				FileNotificationSelectTiming = DateTime.UtcNow.AddDays(2),
			};
			// The user turns the receive date off and presses OK.
			using (ModalAnswer answer = new ModalAnswer())
			using (SasConfirmDialog dialog = new SasConfirmDialog(false, false))
			{
				dialog.TransferSettings = settings;
				dialog.Show();
				Application.DoEvents();
				Field<CheckBox>(dialog, "checkBoxIsEnablePushTimingDate").Checked = false;
				Field<Button>(dialog, "buttonOK").PerformClick();
				answer.AssertNone();
				Assert.Equal(DialogResult.OK, dialog.DialogResult);
			}
			// The upload sends this date as the time the terminals receive the file.
			Assert.Null(settings.FileNotificationSelectTiming);
		}

		[Fact]
		public void PresetDataIsKeptWhenAFileWithOtherColumnsIsImported()
		{
			Project project = TestProjects.NewProject();
			ProjectTemplate template = DataSetTemplate(project, 1);
			LayoutPreset preset = template.CreatePreset(false).GetLayoutPreset();
			DataTable data = preset.GetPresetData();
			DataRow row = data.NewRow();
			// the first column holds the layout number, the last one the field
			row[0] = 1;
			row[data.Columns.Count - 1] = "AB12";
			data.Rows.Add(row);
			preset.SetPresetData(data, true);
			// A file whose columns are not the preset's is refused ...
			string csv = Path.Combine(TestProjects.NewFolder("preset"), "Other.csv");
			File.WriteAllText(csv, "Code,Item\r\n1,Apple\r\n", Encoding.Default);
			Assert.Throws<PresetHeaderMismatchException>(() => preset.ImportData(csv, DelimiterTypes.Comma, false, Encoding.Default));
			// ... and the preset data stays as it was.
			DataRow kept = Assert.Single(preset.GetPresetData().Select());
			Assert.Equal(1, kept[0]);
			Assert.Equal("AB12", kept[data.Columns.Count - 1]);
		}
	}
}
