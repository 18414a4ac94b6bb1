using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio;
using SylaRio.BarcodeWizard;
using SylaRio.PropertyDataDialog;
using Xunit;
using static Tests.TestProjects;

namespace Tests
{
	public class LayoutDesignTests
	{
		private static void Mouse(Control control, string method, MouseButtons buttons, int clicks, Point point)
		{
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, new object[] { new MouseEventArgs(buttons, clicks, point.X, point.Y, 0) });
		}

		/// <summary>
		/// Opens a saved project with one empty layout in the main frame, as SylaRio.exe started
		/// with the file does, picks the tool of the main frame, drags it over the layout and saves
		/// the project. What the user does next with the drawn item still selected is done by then.
		/// </summary>
		/// <returns>The items on the layout afterwards.</returns>
		private static List<LayoutItem> DragTool(MdiMainFrame.LayoutObjectType tool, Action<MdiMainFrame, LayoutDesignWindow> then = null)
		{
			ProjectLayout created = TestProjects.NewLayout();
			string directory = TestProjects.NewFolder("design");
			string path = Path.Combine(directory, "Designed" + PathUtils.Default.ProjectArchiveExtension(false));
			try
			{
				Project createdProject = created.ProjectFinder.Project;
				Assert.False(createdProject.SaveAllAs(path, false, null).Cancel);
				createdProject.Close();

				using (MdiMainFrame frame = new MdiMainFrame(new string[] { path }))
				{
					frame.Show();
					Application.DoEvents();
					Project project = frame.ActiveProject;
					ProjectLayout projectLayout = project.Layouts[0];
					frame.ShowLayoutDesign(projectLayout);
					LayoutDesignWindow window = frame.GetLayoutDesignWindow(projectLayout);
					Application.DoEvents();

					frame.SetDesignMode(tool);
					Point start = new Point(window.ClientSize.Width / 3, window.ClientSize.Height / 3);
					Point end = new Point(start.X + 60, start.Y + 30);
					Mouse(window, "OnMouseDown", MouseButtons.Left, 1, start);
					Mouse(window, "OnMouseMove", MouseButtons.Left, 0, end);
					Mouse(window, "OnMouseUp", MouseButtons.Left, 1, end);
					then?.Invoke(frame, window);

					List<LayoutItem> items = new List<LayoutItem>(projectLayout.GetLayout().UserItems);
					// Saved as a new project file, as File > Save As does.
					Assert.False(project.SaveAllAs(Path.Combine(directory, "Saved" + PathUtils.Default.ProjectArchiveExtension(false)), false, null).Cancel);
					window.CloseWithoutSave();
					project.Close();
					return items;
				}
			}
			finally
			{
				Directory.Delete(directory, true);
			}
		}

		[Fact]
		public void ExCharAddedFromTheProjectWindowIsRegisteredOnTheShippedDevice()
		{
			Project created = TestProjects.NewLayout().ProjectFinder.Project;
			string directory = TestProjects.NewFolder("exchar");
			string path = Path.Combine(directory, "ExChar" + PathUtils.Default.ProjectArchiveExtension(false));
			try
			{
				Assert.False(created.SaveAllAs(path, false, null).Cancel);
				created.Close();
				using (MdiMainFrame frame = new MdiMainFrame(new string[] { path }))
				using (ModalAnswer answer = new ModalAnswer(typeof(frmRegisterExChar)))
				using (Timer user = new Timer())
				{
					// The user confirms the register window with OK.
					user.Interval = 100;
					user.Tick += delegate
					{
						foreach (Form form in Application.OpenForms)
						{
							if (form is frmRegisterExChar && form.Modal)
							{
								user.Stop();
								form.BeginInvoke(new Action(() => Call(form, "buttonOK_Click", form, EventArgs.Empty)));
							}
						}
					};
					user.Start();
					frame.Show();
					Application.DoEvents();
					// The project window's menu item "new ex-char".
					Call(Field<ProjectWindow>(frame, "mProjectWindow"), "AddNewExChar_Click", frame, EventArgs.Empty);
					answer.AssertNone();
					Assert.Single(frame.ActiveProject.ExChars);
					frame.ActiveProject.Close();
				}
			}
			finally
			{
				Directory.Delete(directory, true);
			}
		}

		[Fact]
		public void SampleTablesImportedTogetherKeepEachFieldOnItsOwnTable()
		{
			// The sample: a layout whose two texts take their data from string tables 1 and 2.
			Project sample = TestProjects.NewProject();
			ProjectTable first = sample.CreateStringTable(true);
			ProjectTable second = sample.CreateStringTable(true);
			ProjectLayout sampleLayout = sample.CreateLayout(sample.CreateGroup());
			LayoutItemText firstText = sampleLayout.GetLayout().CreateText(new Rectangle(0, 0, 100, 40), RotationTypes.Rotation0, false, false, 1);
			LayoutItemText secondText = sampleLayout.GetLayout().CreateText(new Rectangle(0, 50, 100, 40), RotationTypes.Rotation0, false, false, 1);
			firstText.SetTableNo(first.No);
			secondText.SetTableNo(second.No);

			// The project already holds string table 1, so the sample tables get new numbers.
			Project created = TestProjects.NewLayout().ProjectFinder.Project;
			created.CreateStringTable(true);
			string directory = TestProjects.NewFolder("sampletables");
			string path = Path.Combine(directory, "Tables" + PathUtils.Default.ProjectArchiveExtension(false));
			try
			{
				Assert.False(created.SaveAllAs(path, false, null).Cancel);
				created.Close();
				using (MdiMainFrame frame = new MdiMainFrame(new string[] { path }))
				using (ModalAnswer answer = new ModalAnswer())
				{
					frame.Show();
					Application.DoEvents();
					Project project = frame.ActiveProject;
					Assert.True((bool)Call(frame, "ImportSampleTable", new List<ProjectTable> { first, second }, sampleLayout.GetLayout()));
					answer.AssertNone();
					// The project's own table stays first; the copies of the sample tables follow in order.
					Assert.Equal(new[] { project.Tables[1].No, project.Tables[2].No }, new[] { firstText.TableNo, secondText.TableNo });
					project.Close();
				}
			}
			finally
			{
				sample.Close();
				Directory.Delete(directory, true);
			}
		}

		[Fact]
		public void TextToolDragInTheDesignerPlacesATextField()
		{
			LayoutItemText placed = Assert.IsType<LayoutItemText>(Assert.Single(DragTool(MdiMainFrame.LayoutObjectType.String)));
			Assert.True(placed.WidthDot > 0 && placed.HeightDot > 0);
		}

		[Fact]
		public void EditMenuUndoesTheDrawingInTheDesignerClickedLast()
		{
			// The press on the designer focuses its first control, which makes it the Edit menu's window.
			Assert.Empty(DragTool(MdiMainFrame.LayoutObjectType.String, (frame, window) => Field<ToolStripMenuItem>(frame, "toolStripMenuItemUndo").PerformClick()));
		}

		[Fact]
		public void PasteIsNotOfferedWhileTheClipboardIsEmpty()
		{
			DragTool(MdiMainFrame.LayoutObjectType.String, (frame, window) =>
			{
				Clipboard.Clear();
				Assert.False(window.IsEnabledMenuPaste);
			});
		}

		[Fact]
		public void FontToolBarListsThePrinterFontsAndHeightsOfTheSelectedText()
		{
			DragTool(MdiMainFrame.LayoutObjectType.String, (frame, window) =>
			{
				Assert.NotEmpty(Field<ToolStripComboBox>(frame, "toolStripComboBoxFont").Items);
				Assert.NotEmpty(Field<ToolStripComboBox>(frame, "toolStripComboBoxFontHeight").Items);
			});
		}

		/// <summary>Shows the data window with a new item of the layout as its current object.</summary>
		private static void UseDataWindow<T>(Func<Layout, T> create, Action<PropertyDataWindow, T> use) where T : LayoutItem
		{
			ProjectLayout projectLayout = TestProjects.NewLayout();
			try
			{
				T item = create(projectLayout.GetLayout());
				using (PropertyDataWindow window = new PropertyDataWindow())
				{
					window.Show();
					window.CurrentObject = item;
					use(window, item);
				}
			}
			finally
			{
				projectLayout.ProjectFinder.Project.Close();
			}
		}

		[Fact]
		public void BringForwardKeepsTheOrderOfTheTwoTopmostItemsSelected()
		{
			LayoutItem upper = null;
			List<LayoutItem> items = DragTool(MdiMainFrame.LayoutObjectType.String, (frame, window) =>
			{
				// A second text drawn below the first, so it stacks above it.
				frame.SetDesignMode(MdiMainFrame.LayoutObjectType.String);
				Point start = new Point(window.ClientSize.Width / 3, window.ClientSize.Height / 3 + 60);
				Point end = new Point(start.X + 60, start.Y + 30);
				Mouse(window, "OnMouseDown", MouseButtons.Left, 1, start);
				Mouse(window, "OnMouseMove", MouseButtons.Left, 0, end);
				Mouse(window, "OnMouseUp", MouseButtons.Left, 1, end);
				IList<LayoutItem> placed = window.LayoutObject.UserItems;
				Assert.Equal(2, placed.Count);
				upper = placed[1];
				// Both selected, then Bring forward from the main frame.
				window.SelectLayoutObject(new List<ILayoutLocatedItem>(placed));
				Call(frame, "BringToForward_Click", frame, EventArgs.Empty);
			});
			Assert.Equal(2, items.Count);
			Assert.Same(upper, items[1]);
		}

		[Fact]
		public void DataTypedWithEnterIsKeptWithoutALineBreak()
		{
			UseDataWindow(layout => layout.CreateText(new Rectangle(10, 10, 200, 40), RotationTypes.Rotation0, false, false, 0), (window, text) =>
			{
				RichTextBox data = Field<RichTextBox>(window, "richTextBoxData");
				data.Text = "HELLO 42";
				// Enter as the keyboard sends it: the key, then its character; then the box is left.
				MethodInfo wndProc = data.GetType().GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
				wndProc.Invoke(data, new object[] { Message.Create(data.Handle, 0x0100, (IntPtr)Keys.Return, IntPtr.Zero) });
				wndProc.Invoke(data, new object[] { Message.Create(data.Handle, 0x0102, (IntPtr)'\r', IntPtr.Zero) });
				Call(window, "richTextBoxData_Validating", data, new System.ComponentModel.CancelEventArgs());
				Assert.Equal("HELLO 42", text.Text);
			});
		}

		[Fact]
		public void BarcodeTypeChosenInTheDataWindowChangesTheBarcode()
		{
			UseDataWindow(layout => layout.CreateBarcode(new Rectangle(10, 80, 300, 120), RotationTypes.Rotation0, false, false, 0), (window, barcode) =>
			{
				ComboBox types = Field<ComboBox>(window, "cmbBarcodeType");
				types.SelectedItem = BarcodeTypes.CODE39;
				Call(window, "cmbBarcodeType_SelectionChangeCommitted", types, EventArgs.Empty);
				Assert.Equal(BarcodeTypes.CODE39, barcode.BarcodeType);
			});
		}

		[Fact]
		public void TextJoinedInTheDataWindowTakesTheTextTypedInTheJoinDialog()
		{
			UseDataWindow(layout => layout.CreateText(new Rectangle(10, 10, 200, 40), RotationTypes.Rotation0, false, false, 0), (window, text) =>
			{
				RadioButton join = Field<RadioButton>(window, "radioButtonReference");
				join.Checked = true;
				Call(window, "RadioButtonInputMethod_Click", join, EventArgs.Empty);
				Assert.Equal(DataTypes.Joined, text.DataType);
				// The detail button's dialog: row 1 made fixed text, "HELLO " typed into its data cell.
				using (ModalAnswer answer = new ModalAnswer())
				using (JoinDetailDialog dialog = new JoinDetailDialog(text, window))
				{
					dialog.Show();
					DataGridView grid = Field<DataGridView>(dialog, "dataGridViewJoinDetail");
					grid.CurrentCell = grid[0, 0];
					((ComboBox)grid.EditingControl).SelectedIndex = 0;
					grid.CurrentCell = grid[1, 0];
					grid.EditingControl.Text = "HELLO ";
					grid.CurrentCell = grid[2, 0];
					answer.AssertNone();
					Assert.Equal("HELLO ", text.GetEditField(LayoutItem.EditMode.Design, 0).Text);
				}
			});
		}

		[Fact]
		public void BarcodeWizardNamePageShowsTheNameInItsGrid()
		{
			ProjectLayout projectLayout = TestProjects.NewLayout();
			try
			{
				LayoutItemBarcode barcode = projectLayout.GetLayout().CreateBarcode(new Rectangle(10, 80, 300, 120), RotationTypes.Rotation0, false, false, 0);
				using (Form form = new Form())
				{
					ItemNamePage page = new ItemNamePage(barcode);
					form.Controls.Add(page);
					form.Show();
					GridItem shown = ((PropertyGrid)page.Controls["propertyGrid"]).SelectedGridItem;
					Assert.Equal("Name", shown.PropertyDescriptor.Name);
					Assert.Equal(barcode.Name, shown.Value);
				}
			}
			finally
			{
				projectLayout.ProjectFinder.Project.Close();
			}
		}

		/// <summary>
		/// What the user does in the barcode wizard: with no format to choose, registers one (a
		/// 12-digit code); then goes through the pages with Next and ends with Finish. Each click
		/// is posted, so that a window it opens gets its own turn.
		/// </summary>
		private static void UseBarcodeWizard(ref int pages)
		{
			foreach (Form form in Application.OpenForms)
			{
				DataGridView items = form is FormatRegistrationDialog ? Field<DataGridView>(form, "dataGridViewItems") : null;
				if (items != null && items.Rows.Count == 1)
				{
					items.Rows.Add("Code", "12");
					form.BeginInvoke(new Action(() => Call(form, "buttonOK_Click", form, EventArgs.Empty)));
					return;
				}
			}
			foreach (Form form in Application.OpenForms)
			{
				if (form is WizardFrame && form.Modal)
				{
					foreach (Control page in Field<Panel>(form, "panelPage").Controls)
					{
						if (page.Visible && page is FormatSelectionPage && Field<ListBox>(page, "listBoxFormat").Items.Count == 0)
						{
							form.BeginInvoke(new Action(() => Call(page, "buttonNew_Click", page, EventArgs.Empty)));
							return;
						}
					}
					pages++;
					string button = Field<Button>(form, "buttonNext").Enabled ? "buttonNext_Click" : "buttonFinish_Click";
					form.BeginInvoke(new Action(() => Call(form, button, form, EventArgs.Empty)));
					return;
				}
			}
		}

		[Fact]
		public void BarcodeWizardDragPlacesTheBarcodeOfTheFormatChosen()
		{
			SylaRio.Properties.Settings settings = SylaRio.Properties.Settings.Default;
			PrinterBarcodeWizardInfo formats = settings.BarcodeWizardInfo;
			int pages = 0;
			using (ModalAnswer answer = new ModalAnswer(typeof(WizardFrame), typeof(FormatRegistrationDialog)))
			using (Timer user = new Timer())
			{
				user.Interval = 100;
				user.Tick += delegate
				{
					if (answer.Answered.Count == 0 && pages < 10)
					{
						UseBarcodeWizard(ref pages);
					}
					else
					{
						// a page that keeps refusing: the wizard is closed, so that the test fails instead of waiting
						foreach (Form form in Application.OpenForms)
						{
							if (form.Modal)
							{
								form.DialogResult = DialogResult.OK;
							}
						}
					}
				};
				user.Start();
				try
				{
					LayoutItemBarcode placed = Assert.IsType<LayoutItemBarcode>(Assert.Single(DragTool(MdiMainFrame.LayoutObjectType.BarcodeWizard)));
					answer.AssertNone();
					Assert.Equal(5, pages);
					Assert.Equal(DataTypes.Joined, placed.DataType);
					Assert.Equal(12, placed.Length);
				}
				finally
				{
					settings.BarcodeWizardInfo = formats;
				}
			}
		}
	}
}
