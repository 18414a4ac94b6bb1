using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using LorveVelEmu;
using Xunit;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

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
			ProjectLayout projectLayout = project.CreateLayout(project.CreateGroup());
			LayoutItemText text = projectLayout.LayoutObjectForPreview.CreateText(new Rectangle(0, 0, 100, 40), RotationTypes.Rotation0, false, false, 1);
			// Fixed length first: making a variable-length field an input shows a modal notice box.
			text.VariableLength = false;
			text.DataType = DataTypes.Input;
			text.Length = 4;
			return projectLayout;
		}

		private static object Call(object target, string name, params object[] args)
		{
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
		}

		[Fact]
		public void GridKeepsEditingAValueTheFieldRefusesAndTakesAValidOne()
		{
			using (InputValueDialog dialog = new InputValueDialog(new[] { CreateLayoutWithTextInput() }, 0))
			{
				dialog.Show();
				DataGridView grid = (DataGridView)typeof(InputValueDialog).GetField("dataGridViewInput", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
				int row = -1;
				for (int i = 0; i < grid.Rows.Count && row < 0; i++)
				{
					if (grid.Rows[i].Tag is LayoutItemText)
					{
						row = i;
					}
				}
				LayoutItemText text = (LayoutItemText)grid.Rows[row].Tag;
				grid.CurrentCell = grid[2, row];
				Assert.True(grid.BeginEdit(true));
				IDataGridViewEditingControl editor = (IDataGridViewEditingControl)grid.EditingControl;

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
	}
}
