using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio;
using Xunit;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace Tests
{
	/// <summary>
	/// The table windows of SylaRio: the preset-table data entry refuses a value its column rule
	/// rejects and keeps the cell in edit, and takes a valid one.
	/// </summary>
	public class SylaRioDialogTests
	{
		/// <summary>
		/// A preset-table project on the shipped device list, whose input device has a
		/// preset table (preset numbers 1 to 99).
		/// </summary>
		private static Project CreatePresetTableProject()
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
			return new Project(settings, true, null, new Project.UserConfigurations(), null);
		}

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
			Project project = CreatePresetTableProject();
			using (PresetTableDataEntryDialog dialog = new PresetTableDataEntryDialog(project.PresetTable, null, null))
			// The refusal is reported in a message box; this timer answers it as the user would.
			using (Timer answer = new Timer())
			{
				int answered = 0;
				answer.Interval = 200;
				answer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms)
					{
						if (form != dialog && form.Modal)
						{
							form.DialogResult = DialogResult.Cancel;
							answered++;
							return;
						}
					}
				};
				answer.Start();
				dialog.Show();
				Application.DoEvents();

				DataGridViewPreset grid = (DataGridViewPreset)typeof(PresetTableDataEntryDialog)
					.GetField("dataGridViewPresetTableData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
				PresetTable presetTable = project.PresetTable.GetPresetTable();
				string presetNoColumn = presetTable.GetDefinition(PresetTableDefinitionTypes.PresetNo).Name;
				DataGridViewCell cell = grid.Rows[grid.NewRowIndex].Cells[presetNoColumn];

				Assert.False(Enter(grid, cell, "100"));
				Assert.Equal(1, answered);
				Assert.True(grid.IsCurrentCellInEditMode);

				// The refusal leaves the same cell current, in edit, for a new value.
				Assert.Equal(grid.Columns[presetNoColumn].Index, grid.CurrentCell.ColumnIndex);
				Assert.True(Enter(grid, grid.CurrentCell, "5"));
				Assert.Equal(1, answered);
				Assert.Equal("5", Convert.ToString(grid.CurrentCell.Value));
				dialog.Hide();
			}
		}
	}
}
