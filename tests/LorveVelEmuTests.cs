using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using LorveVelEmu;
using Xunit;
using static Tests.TestProjects;

namespace Tests
{
	public class LorveVelEmuTests
	{
		/// <summary>
		/// A new project on the shipped device, with one layout holding one text field that takes
		/// an input of at most 4 characters.
		/// </summary>
		private static ProjectLayout CreateLayoutWithTextInput()
		{
			ProjectLayout projectLayout = TestProjects.NewLayout();
			LayoutItemText text = projectLayout.LayoutObjectForPreview.CreateText(new Rectangle(0, 0, 100, 40), RotationTypes.Rotation0, false, false, 1);
			// Fixed length first: making a variable-length field an input shows a modal notice box.
			text.VariableLength = false;
			text.DataType = DataTypes.Input;
			text.Length = 4;
			return projectLayout;
		}

		/// <summary>Starts editing the input value of the text field in the dialog's grid.</summary>
		private static IDataGridViewEditingControl EditInput(InputValueDialog dialog, out DataGridView grid)
		{
			grid = Field<DataGridView>(dialog, "dataGridViewInput");
			int row = -1;
			for (int i = 0; i < grid.Rows.Count && row < 0; i++)
			{
				if (grid.Rows[i].Tag is LayoutItemText)
				{
					row = i;
				}
			}
			grid.CurrentCell = grid[2, row];
			Assert.True(grid.BeginEdit(true));
			return (IDataGridViewEditingControl)grid.EditingControl;
		}

		[Fact]
		public void GridKeepsEditingAValueTheFieldRefusesAndTakesAValidOne()
		{
			using (InputValueDialog dialog = new InputValueDialog(new[] { CreateLayoutWithTextInput() }, 0))
			{
				dialog.Show();
				DataGridView grid;
				IDataGridViewEditingControl editor = EditInput(dialog, out grid);
				LayoutItemText text = (LayoutItemText)grid.CurrentRow.Tag;

				// Tab out of the cell checks the typed text against the field first.
				editor.EditingControlFormattedValue = "12345";
				Call(dialog, "EditingControl_PreviewKeyDown", grid.EditingControl, new PreviewKeyDownEventArgs(Keys.Tab));
				Assert.True(grid.IsCurrentCellInEditMode);
				Assert.NotEqual("12345", text.InputValue);

				editor.EditingControlFormattedValue = "1234";
				Call(dialog, "EditingControl_PreviewKeyDown", grid.EditingControl, new PreviewKeyDownEventArgs(Keys.Tab));
				Assert.False(grid.IsCurrentCellInEditMode);
				Assert.Equal("1234", text.InputValue);
				dialog.Close();
			}
		}

		[Fact]
		public void SetUnitDialogTestPrintsALayoutOnTheDevicesEtkDSheet()
		{
			string folder;
			TestProjects.NewPrinter("Telrivia Set", out folder);
			ProjectLayout layout = CreateLayoutWithTextInput();
			// Preview/test print opens the set-unit dialog for a layout on the EtkD sheet, which the shipped device offers.
			layout.LayoutObjectForPreview.Settings.SheetType = SheetTypes.EtkD;
			using (ModalAnswer answer = new ModalAnswer())
			using (MultiLayoutInputValueDialog dialog = new MultiLayoutInputValueDialog(null))
			{
				dialog.AddLayout(layout);
				dialog.Show();
				Application.DoEvents();
				DataGridView grid;
				EditInput(dialog, out grid).EditingControlFormattedValue = "SET1";
				Call(dialog, "EditingControl_PreviewKeyDown", grid.EditingControl, new PreviewKeyDownEventArgs(Keys.Tab));
				Call(dialog, "buttonTestPrint_Click", dialog, EventArgs.Empty);
				answer.AssertNone();
				dialog.Close();
			}
			Assert.Contains("SET1", File.ReadAllText(Assert.Single(Directory.GetFiles(folder, "*.prn")), Encoding.ASCII));
		}

		[Fact]
		public void PreviewTakesAnotherLayoutPickedOnALaterPage()
		{
			Project project = TestProjects.NewProject();
			ProjectGroup group = project.CreateGroup();
			ProjectLayout first = project.CreateLayout(group);
			ProjectLayout second = project.CreateLayout(group);
			first.LayoutObjectForPreview.ItemPrintQuantity.Text = "3";
			second.LayoutObjectForPreview.ItemPrintQuantity.Text = "3";
			// One entry offering two layouts, as the preset data dialogs preview a record.
			PreviewLayout previewLayout = new PreviewLayout(0, new[] { first, second });
			using (ModalAnswer answer = new ModalAnswer())
			using (PreviewWindow window = new PreviewWindow(new[] { previewLayout }, LayoutItem.EditMode.Preview, false))
			{
				window.Show();
				Application.DoEvents();
				Call(window, "toolStripButtonGoToNext_Click", window, EventArgs.Empty);
				Assert.Equal(2, window.CurrentPage);

				Field<ToolStripComboBox>(window, "toolStripComboBoxLayout").SelectedIndex = 1;
				Assert.Same(second, previewLayout.SelectedLayout);
				answer.AssertNone();
				window.Close();
			}
		}

		[Fact]
		public void TestPrintSendsTheLabelWithItsInputToTheChosenPrinter()
		{
			string folder;
			string printer = TestProjects.NewPrinter("Telrivia Test", out folder);
			using (ModalAnswer answer = new ModalAnswer())
			using (InputValueDialog dialog = new InputValueDialog(new[] { CreateLayoutWithTextInput() }, 0))
			{
				dialog.Show();
				Application.DoEvents();
				// The printers of the spooler whose driver is the vendor's are offered, the first chosen.
				Assert.Equal(printer, Field<ComboBox>(dialog, "comboBoxPrinters").Text);
				DataGridView grid;
				EditInput(dialog, out grid).EditingControlFormattedValue = "AB12";
				Call(dialog, "EditingControl_PreviewKeyDown", grid.EditingControl, new PreviewKeyDownEventArgs(Keys.Tab));

				Call(dialog, "buttonTestPrint_Click", dialog, EventArgs.Empty);
				answer.AssertNone();
				dialog.Close();
			}
			string job = Assert.Single(Directory.GetFiles(folder, "*.prn"));
			Assert.Contains("AB12", File.ReadAllText(job, Encoding.ASCII));
		}
	}
}
