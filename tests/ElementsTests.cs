using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Layouts and their items: a layout with a text field, a barcode and a line is written by the
	/// suite as a file of its own and opened again with the same items; the
	/// barcode is drawn as real bars; names and line patterns are checked.
	/// </summary>
	public class ElementsTests
	{
		private const string TextData = "HELLO";
		private const string BarcodeData = "4901234567894";

		/// <summary>A new project on the first enabled device, with one group holding one layout.</summary>
		private static Project NewProject(out ProjectLayout projectLayout)
		{
			projectLayout = TestProjects.NewLayout();
			return projectLayout.ProjectFinder.Project;
		}

		/// <summary>Puts a text field, a JAN-13 barcode and a horizontal line on the layout.</summary>
		private static void AddItems(Layout layout, out string textName, out string barcodeName, out string lineName)
		{
			LayoutItemText text = layout.CreateText(new Rectangle(10, 10, 200, 40), RotationTypes.Rotation0, false, false, 0);
			text.Text = TextData;
			LayoutItemBarcode barcode = layout.CreateBarcode(new Rectangle(10, 80, 300, 120), RotationTypes.Rotation0, false, false, 0);
			Assert.Equal(BarcodeTypes.JAN13, barcode.BarcodeType);
			barcode.Text = BarcodeData;
			LayoutItemLine line = layout.CreateLine(new Rectangle(10, 240, 300, 0), RotationTypes.Rotation0, false, false, 0);
			textName = text.Name;
			barcodeName = barcode.Name;
			lineName = line.Name;
		}

		private static T Find<T>(Layout layout, string name) where T : LayoutItem
		{
			List<T> found = new List<T>();
			foreach (LayoutItem item in layout.UserItems)
			{
				if (item is T && item.Name == name)
				{
					found.Add((T)item);
				}
			}
			return Assert.Single(found);
		}

		/// <summary>The items read back are the ones written: same kinds, names, data and line shape.</summary>
		private static void AssertItems(Layout opened, Layout written, string textName, string barcodeName, string lineName)
		{
			Assert.Equal(3, opened.UserItems.Count);
			LayoutItemText text = Find<LayoutItemText>(opened, textName);
			Assert.Equal(TextData, text.Text);
			LayoutItemBarcode barcode = Find<LayoutItemBarcode>(opened, barcodeName);
			Assert.Equal(BarcodeTypes.JAN13, barcode.BarcodeType);
			Assert.Equal(BarcodeData, barcode.Text);
			LayoutItemLine line = Find<LayoutItemLine>(opened, lineName);
			LayoutItemLine writtenLine = Find<LayoutItemLine>(written, lineName);
			Assert.Equal(LineDirectionTypes.Horizontal, line.Direction);
			Assert.Equal(writtenLine.LineLength, line.LineLength);
			Assert.Equal(writtenLine.Rectangle, line.Rectangle);
		}

		[Fact]
		public void LayoutWrittenToAFileOfItsOwnOpensWithItsTextBarcodeAndLine()
		{
			ProjectLayout projectLayout;
			Project project = NewProject(out projectLayout);
			try
			{
				Layout layout = projectLayout.GetLayout();
				string textName, barcodeName, lineName;
				AddItems(layout, out textName, out barcodeName, out lineName);
				string path = Path.Combine(TestProjects.NewFolder("elements"), "Label" + PathUtils.Default.LayoutExtension(false));
				File.WriteAllBytes(path, layout.GetFileData());

				Layout opened = Layout.OpenFile(path, projectLayout, new ProjectItemFinder(project), true);
				try
				{
					AssertItems(opened, layout, textName, barcodeName, lineName);
				}
				finally
				{
					opened.Close();
				}
			}
			finally
			{
				project.Close();
			}
		}

		[Fact]
		public void BarcodeIsDrawnAsBarsOfTheSymbol()
		{
			ProjectLayout projectLayout;
			Project project = NewProject(out projectLayout);
			try
			{
				Layout layout = projectLayout.GetLayout();
				string textName, barcodeName, lineName;
				AddItems(layout, out textName, out barcodeName, out lineName);
				LayoutItemBarcode barcode = Find<LayoutItemBarcode>(layout, barcodeName);
				Rectangle bounds = barcode.Rectangle;
				using (Bitmap bitmap = new Bitmap(bounds.Width * 2, bounds.Height))
				{
					using (Graphics g = Graphics.FromImage(bitmap))
					{
						g.Clear(Color.White);
						barcode.DrawItem(g, LayoutItem.EditMode.Preview, 0);
					}
					// An EAN-13 symbol has 30 bars (3 guard patterns of 2 + 12 digits of 2), each
					// a run of coloured columns on the white background along the upper rows (the
					// colour tells print, no-data or outside-the-sheet apart, so any colour counts).
					int y = bounds.Height / 3;
					int bars = 0;
					bool dark = false;
					for (int x = 0; x < bitmap.Width; x++)
					{
						bool isDark = bitmap.GetPixel(x, y).ToArgb() != Color.White.ToArgb();
						if (isDark && !dark)
						{
							bars++;
						}
						dark = isDark;
					}
					Assert.Equal(30, bars);

					// A reader finds the data again in the drawn symbol (with a quiet zone around it)
					using (Bitmap scan = new Bitmap(bitmap.Width + 80, bitmap.Height + 80))
					{
						using (Graphics g = Graphics.FromImage(scan))
						{
							g.Clear(Color.White);
							g.DrawImage(bitmap, 40, 40, bitmap.Width, bitmap.Height);
						}
						ZXing.BarcodeReader reader = new ZXing.BarcodeReader();
						reader.Options.PossibleFormats = new List<ZXing.BarcodeFormat> { ZXing.BarcodeFormat.EAN_13 };
						reader.Options.TryHarder = true;
						ZXing.Result result = reader.Decode(scan);
						Assert.NotNull(result);
						Assert.Equal(BarcodeData, result.Text);
					}
				}
			}
			finally
			{
				project.Close();
			}
		}

		[Fact]
		public void TextIsDrawnAcrossItsItemAndNotBeyond()
		{
			ProjectLayout projectLayout;
			Project project = NewProject(out projectLayout);
			try
			{
				LayoutItemText text = projectLayout.GetLayout().CreateText(new Rectangle(10, 10, 200, 40), RotationTypes.Rotation0, false, false, 0);
				text.Text = "HELLO 42";
				Rectangle bounds = text.Rectangle;
				using (Bitmap bitmap = new Bitmap(bounds.Width * 2, bounds.Height * 2))
				{
					using (Graphics g = Graphics.FromImage(bitmap))
					{
						g.Clear(Color.White);
						text.DrawItem(g, LayoutItem.EditMode.Preview, 0);
					}
					// The item draws its text through DCText at its own origin: the coloured pixels
					// (the colour tells print, no-data or outside-the-sheet apart) reach across most of
					// the item and none lie beyond it but for a pixel of smoothing.
					Rectangle ink = Rectangle.Empty;
					for (int y = 0; y < bitmap.Height; y++)
					{
						for (int x = 0; x < bitmap.Width; x++)
						{
							if (bitmap.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
							{
								ink = ink.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(ink, new Rectangle(x, y, 1, 1));
							}
						}
					}
					Assert.True(ink.Width >= bounds.Width * 3 / 4 && ink.Height >= bounds.Height / 2, "ink " + ink + " in item " + bounds.Size);
					Assert.True(ink.Right <= bounds.Width + 1 && ink.Bottom <= bounds.Height + 1, "ink " + ink + " beyond item " + bounds.Size);
				}
			}
			finally
			{
				project.Close();
			}
		}

		[Fact]
		public void DetailDialogFlagsSetUnchangedLeaveNoChangePending()
		{
			ProjectLayout projectLayout;
			Project project = NewProject(out projectLayout);
			try
			{
				LayoutItemText text = projectLayout.GetLayout().CreateText(new Rectangle(10, 10, 200, 40), RotationTypes.Rotation0, false, false, 0);
				text.PrinterFontBold = text.PrinterFontBold;
				Assert.False(text.IsChangedDetailDialogBold);
				text.UseRectangleAdjust = text.UseRectangleAdjust;
				Assert.False(text.IsChangedDetailDialogUseRectangleAdjust);
			}
			finally
			{
				project.Close();
			}
		}

		[Fact]
		public void ExCharJoinedIntoATextIsDrawnInItsCellOnTheShippedPrinter()
		{
			ProjectLayout projectLayout;
			Project project = NewProject(out projectLayout);
			try
			{
				// An ex char registered as the register dialog does it: a full block in the cell of
				// the shipped printer's ex-char font.
				PrinterFontInfo font = project.PrinterInfo.GetFont(project.PrinterInfo.ExCharInfo.FontNos[0]);
				ProjectExChar exChar = project.CreateExChar(false);
				bool[,] dots = new bool[font.Width, font.Height];
				for (int x = 0; x < font.Width; x++)
				{
					for (int y = 0; y < font.Height; y++)
					{
						dots[x, y] = true;
					}
				}
				exChar.GetExChar().CreateExChar(new Size(font.Width, font.Height)).Data = dots;
				project.AddExChar(exChar, false);

				// "HELLO ", the ex char and " 42" joined in a text in that font.
				LayoutItemText text = projectLayout.GetLayout().CreateText(new Rectangle(0, 0, 200, 40), RotationTypes.Rotation0, false, false, 0);
				text.PrinterFontNo = font.No;
				text.DataType = DataTypes.Joined;
				text.Join1Enabled = text.Join2Enabled = text.Join3Enabled = true;
				text.Join1JoinType = text.Join3JoinType = JoinTypes.Text;
				text.Join1Text = "HELLO ";
				text.Join3Text = " 42";
				text.Join2JoinType = JoinTypes.ExChar;
				text.Join2ExCharNo = exChar.No;
				Assert.Equal("HELLO \uE000 42", text.GetEditField(LayoutItem.EditMode.Preview, 0).Text.TrimEnd());

				using (Bitmap bitmap = new Bitmap(text.Rectangle.Width, text.Rectangle.Height))
				{
					using (Graphics g = Graphics.FromImage(bitmap))
					{
						g.Clear(Color.White);
						text.DrawItem(g, LayoutItem.EditMode.Preview, 0);
					}
					// The 7th cell of the fixed-pitch font holds the block, the space before it nothing.
					int inSpace = 0, inExChar = 0;
					for (int y = 1; y < font.Height - 1; y++)
					{
						for (int x = 1; x < font.Width - 1; x++)
						{
							inSpace += bitmap.GetPixel(5 * font.Width + x, y).ToArgb() != Color.White.ToArgb() ? 1 : 0;
							inExChar += bitmap.GetPixel(6 * font.Width + x, y).ToArgb() != Color.White.ToArgb() ? 1 : 0;
						}
					}
					Assert.Equal(0, inSpace);
					Assert.Equal((font.Width - 2) * (font.Height - 2), inExChar);
				}
			}
			finally
			{
				project.Close();
			}
		}

		[Fact]
		public void SequenceTakesTheSizeOfThePrintersDefaultOcrFont()
		{
			ProjectLayout projectLayout;
			Project project = NewProject(out projectLayout);
			try
			{
				LayoutItemSequence sequence = projectLayout.GetLayout().CreateSequence(new Rectangle(10, 10, 200, 40), RotationTypes.Rotation0, false, false, 0);
				Assert.True(sequence.WidthDot > 0 && sequence.HeightDot > 0);
			}
			finally
			{
				project.Close();
			}
		}

		[Fact]
		public void ItemCannotTakeTheNameOfAnotherItem()
		{
			ProjectLayout projectLayout;
			Project project = NewProject(out projectLayout);
			try
			{
				Layout layout = projectLayout.GetLayout();
				string textName, barcodeName, lineName;
				AddItems(layout, out textName, out barcodeName, out lineName);
				LayoutItemLine line = Find<LayoutItemLine>(layout, lineName);
				Assert.ThrowsAny<ArgumentException>(() => PropertyInputCheck.CheckInputName(textName, line, "Name"));
				Assert.ThrowsAny<ArgumentException>(() => PropertyInputCheck.CheckInputName(string.Empty, line, "Name"));
				PropertyInputCheck.CheckInputName(lineName, line, "Name");
				PropertyInputCheck.CheckInputName("Another", line, "Name");
			}
			finally
			{
				project.Close();
			}
		}

		[Fact]
		public void NumericInputRefusesANonDigitWithTheProgramsMessage()
		{
			ProjectLayout projectLayout;
			Project project = NewProject(out projectLayout);
			try
			{
				Layout layout = projectLayout.GetLayout();
				string textName, barcodeName, lineName;
				AddItems(layout, out textName, out barcodeName, out lineName);
				LayoutItemBarcode barcode = Find<LayoutItemBarcode>(layout, barcodeName);
				barcode.DataType = DataTypes.Input;
				// A JAN13 input takes digits: a letter at the right length is refused as the input grid shows it.
				ArgumentException error = Assert.ThrowsAny<ArgumentException>(() => barcode.SetInputValueWithCheck("49012345678A", false));
				Assert.StartsWith("InputNumericError", error.Message);
				barcode.SetInputValueWithCheck("490123456789", false);
			}
			finally
			{
				project.Close();
			}
		}

		[Fact]
		public void PriceInputIsCheckedWithoutInputDeviceInfo()
		{
			// A price that is on no layout has no settings, so no input device info.
			LayoutItemPrice price = new LayoutItemPrice(new LayoutFileItemPrice { Length = 6, VariableLength = false }, null);
			PropertyInputCheck.CheckInputEmulator("120", price, "Price", true);
			Assert.ThrowsAny<ArgumentException>(() => PropertyInputCheck.CheckInputEmulator("-120", price, "Price", true));
		}

		[Fact]
		public void MergedCellsStayInTheirRowsWhenAColumnIsAdded()
		{
			ProjectLayout projectLayout;
			Project project = NewProject(out projectLayout);
			try
			{
				LayoutItemTable table = projectLayout.GetLayout().CreateTable(new Rectangle(10, 10, 300, 150), RotationTypes.Rotation0, false, false, 0);
				table.RowCount = 3;
				table.ColCount = 2;
				// The second cell of row 1 merged with the one below it, the two cells of row 2 side by side.
				bool[] lower = new bool[2 * 2];
				lower[1 * 2 + 1] = true;
				table.LowerCombine = lower;
				bool[] right = new bool[3 * 1];
				right[2] = true;
				table.RightCombine = right;

				table.ColCount = 3;

				// The same cells stay merged, now three to a row.
				bool[] expectedLower = new bool[2 * 3];
				expectedLower[1 * 3 + 1] = true;
				Assert.Equal(expectedLower, table.LowerCombine);
				bool[] expectedRight = new bool[3 * 2];
				expectedRight[2 * 2] = true;
				Assert.Equal(expectedRight, table.RightCombine);
			}
			finally
			{
				project.Close();
			}
		}

		[Theory]
		[InlineData(CalculateFunctions.ROUND, "2.345", "2", "2.35")]
		[InlineData(CalculateFunctions.ROUNDUP, "1201", "-2", "1300")]
		[InlineData(CalculateFunctions.ROUNDDOWN, "-7.89", "1", "-7.8")]
		[InlineData(CalculateFunctions.MOD, "17", "5", "2")]
		public void CalculationFunctionsGiveTheirResult(CalculateFunctions function, string value, string second, string expected)
		{
			bool isInputFieldItem;
			Assert.Equal(expected, CalculateFunction.Run(function, new List<string> { value, second }, new List<bool> { false, false }, out isInputFieldItem));
			Assert.False(isInputFieldItem);
		}

		[Fact]
		public void CalculationFunctionsTellPendingInputFromErrors()
		{
			bool isInputFieldItem;
			Assert.Equal("1250", CalculateFunction.Run(CalculateFunctions.ROUND, new List<string> { "1234", "-1", "5" }, new List<bool> { false, false, false }, out isInputFieldItem));
			Assert.Equal("5", CalculateFunction.Run(CalculateFunctions.LEN, new List<string> { "AB CD" }, new List<bool> { true }, out isInputFieldItem));
			Assert.True(isInputFieldItem);
			Assert.Throws<DivideByZeroException>(() => CalculateFunction.Run(CalculateFunctions.MOD, new List<string> { "1", "0" }, new List<bool> { false, false }, out isInputFieldItem));
			// a divisor still awaiting input is not an error of the expression
			Assert.Throws<CalculateExceptionForInputField>(() => CalculateFunction.Run(CalculateFunctions.MOD, new List<string> { "1", "0" }, new List<bool> { false, true }, out isInputFieldItem));
			Assert.Throws<CalculateExceptionForInputField>(() => CalculateFunction.Run(CalculateFunctions.ROUND, new List<string> { "abc", "0" }, new List<bool> { true, false }, out isInputFieldItem));
			Assert.ThrowsAny<Exception>(() => CalculateFunction.Run(CalculateFunctions.ROUND, new List<string> { "abc", "0" }, new List<bool> { false, false }, out isInputFieldItem));
			Assert.ThrowsAny<ArgumentException>(() => CalculateFunction.Run(CalculateFunctions.MOD, new List<string> { "1" }, new List<bool> { false }, out isInputFieldItem));
		}

		[Fact]
		public void LinePatternIsReadFromHexAndFittedToThePrinter()
		{
			Assert.Equal(new byte[] { 0xF0, 0x0F }, LayoutItemLine.ConvertLinePatternHexStringToBytes("F0 0F", null));
			Assert.Throws<ArgumentException>(() => LayoutItemLine.ConvertLinePatternHexStringToBytes("F", null));
			Assert.Throws<ArgumentException>(() => LayoutItemLine.ConvertLinePatternHexStringToBytes("XY", null));
			Assert.Equal(new byte[] { 0xAA }, LayoutItemLine.AdjustLinePattern(new byte[] { 0xAA }, null));

			using (Bitmap bitmap = new Bitmap(16, 1))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.White);
					LayoutItemLine.DrawPattern(g, Brushes.Black, new byte[] { 0xF0 }, Point.Empty, new Rectangle(0, 0, 16, 1),
						LineDirectionTypes.Horizontal, RotationTypes.Rotation0, null);
				}
				// Pattern F0: four dots on, four off, repeated along the line.
				for (int x = 0; x < 16; x++)
				{
					Assert.Equal((x % 8) < 4, bitmap.GetPixel(x, 0).GetBrightness() < 0.5f);
				}
			}
		}

		[Fact]
		public void ConditionTableRecordsKeepTheirOrderWhenWrittenAndOpened()
		{
			ProjectLayout projectLayout;
			Project project = NewProject(out projectLayout);
			try
			{
				Layout layout = projectLayout.GetLayout();
				LayoutConditionTable table = layout.GetConditionTable();
				// Record 2 is made before record 1, as when a row is inserted above another.
				table.AddNewItem(2, null, null).FieldValue = "second";
				table.AddNewItem(1, null, null).FieldValue = "first";
				string path = Path.Combine(TestProjects.NewFolder("elements"), "Label" + PathUtils.Default.LayoutExtension(false));
				File.WriteAllBytes(path, layout.GetFileData());

				Layout opened = Layout.OpenFile(path, projectLayout, new ProjectItemFinder(project), true);
				try
				{
					IList<LayoutConditionTableItem> records = opened.GetConditionTable().Items;
					Assert.Equal(2, records.Count);
					Assert.Equal("first", records[0].FieldValue);
					Assert.Equal("second", records[1].FieldValue);
				}
				finally
				{
					opened.Close();
				}
			}
			finally
			{
				project.Close();
			}
		}

		[Fact]
		public void PrintQuantityPromptKeepsItsSettingsWhenTheInputIsRefreshed()
		{
			ProjectLayout projectLayout;
			Project project = NewProject(out projectLayout);
			try
			{
				Layout layout = projectLayout.GetLayout();
				LayoutInput input = layout.GetInput();
				input.Refresh(layout.AllItems, false);
				LayoutInputItem quantity = (LayoutInputItem)input.Items[input.Items.Count - 1];
				Assert.Same(layout.ItemPrintQuantity, quantity.Item);
				quantity.DisplayMode = DisplayModeTypes.NumberInput;
				input.IsChanged = false;

				// Every test print and command output refreshes the input again.
				input.Refresh(layout.AllItems, true);
				quantity = (LayoutInputItem)input.Items[input.Items.Count - 1];
				Assert.Same(layout.ItemPrintQuantity, quantity.Item);
				Assert.Equal(DisplayModeTypes.NumberInput, quantity.DisplayMode);
				Assert.False(input.IsChanged);
			}
			finally
			{
				project.Close();
			}
		}

		[Fact]
		public void InputScreensAreRemovedAndMovedWithoutAnUndoManager()
		{
			ProjectLayout projectLayout;
			Project project = NewProject(out projectLayout);
			try
			{
				LayoutInput input = projectLayout.GetLayout().GetInput();
				input.AddLayoutItemDisplay();
				input.AddLayoutItemDisplay();
				// A copy of the input, as a layout clone makes it, has no finder and so no undo manager.
				LayoutInput copy = (LayoutInput)input.Clone();
				object first = copy.Items[copy.Items.Count - 2];
				object second = copy.Items[copy.Items.Count - 1];
				copy.UpInputItem(second);
				Assert.Same(second, copy.Items[copy.Items.Count - 2]);
				copy.RemoveLayoutItemDisplay((LayoutInputDisplay)first);
				Assert.DoesNotContain(first, copy.Items);
			}
			finally
			{
				project.Close();
			}
		}

		[Fact]
		public void FrameIsDrawnWithinItsItem()
		{
			ProjectLayout projectLayout;
			Project project = NewProject(out projectLayout);
			try
			{
				LayoutItemFrame frame = projectLayout.GetLayout().CreateFrame(new Rectangle(10, 10, 200, 100), RotationTypes.Rotation0, false, false, 0);
				Rectangle bounds = frame.Rectangle;
				using (Bitmap bitmap = new Bitmap(bounds.Width * 3, bounds.Height * 2))
				{
					using (Graphics g = Graphics.FromImage(bitmap))
					{
						g.Clear(Color.White);
						frame.DrawItem(g, LayoutItem.EditMode.Preview, 0);
					}
					// A square-cornered frame draws its four edges as lines of its own width: the ink
					// spans the item and ends at its right and bottom edges.
					Rectangle ink = Rectangle.Empty;
					for (int y = 0; y < bitmap.Height; y++)
					{
						for (int x = 0; x < bitmap.Width; x++)
						{
							if (bitmap.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
							{
								ink = ink.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(ink, new Rectangle(x, y, 1, 1));
							}
						}
					}
					Assert.Equal(new Rectangle(Point.Empty, bounds.Size), ink);
				}
			}
			finally
			{
				project.Close();
			}
		}

		[Fact]
		public void SequenceOfTenDigitsHasAMaximumInsteadOfFailing()
		{
			ProjectLayout projectLayout;
			Project project = NewProject(out projectLayout);
			try
			{
				LayoutItemSequence sequence = projectLayout.GetLayout().CreateSequence(new Rectangle(10, 180, 200, 40), RotationTypes.Rotation0, false, false, 0);
				// On the shipped device the length follows the text, so ten nines are past an int.
				sequence.Text = "0000000001";
				Assert.False(sequence.IsEnabledLength);
				Assert.Equal(10, sequence.Length);
				Assert.Equal(int.MaxValue, sequence.MaximumSequenceValue);
			}
			finally
			{
				project.Close();
			}
		}
	}
}
