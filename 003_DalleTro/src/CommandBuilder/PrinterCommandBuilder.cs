/*
 * Builds printer command output from a layout. Each public Build method clears the status list and
 * placeholder table, then runs section builders that fill string lists: extended headers, field
 * definitions, headers, external fonts, body items, footers, extended footers and Before/After
 * command fields. ConvertBinary then walks those lists in a fixed order, expands
 * BinaryCommandTable tokens and appends encoded chunks to mCommands, which Save writes out. Output
 * is raw bytes in the printer encoding, or UTF-8 XML for extended commands on an XML input device.
 * Failures become BuildStatus entries plus a false return. Field definitions must be built before
 * the body pass, which reads them back by item name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Globalization;
using System.Text;
using System.Drawing;
using System.IO;
using System.Xml;
using DalleTro.Language;
using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterCommands;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.CommandBuilder
{
	#region PrinterCommandBuilder class

	/// <summary>
	/// One instance holds all section buffers and the placeholder table, so a build must finish
	/// before another starts on the same object. Nested formatting steps create separate temporary
	/// instances for this reason.
	/// </summary>
	public class PrinterCommandBuilder
	{
		#region Members

		/// <summary>
		/// Holds the object returned by Clone on the caller's layout. The test and dump print paths
		/// write SheetHeight on this object and restore it. Condition-table values and width
		/// reduction also write into it.
		/// </summary>
		private ProjectLayout mProjectLayout;
		/// <summary>
		/// Encoded output chunks in send order. The AddCommand helpers append to it. Only the
		/// public Build methods clear it, and BuildTestPrintCommandForSetPrint clears it only on
		/// its first call, so pages built in sequence accumulate here until Save.
		/// </summary>
		private List<byte[]> mCommands;
		/// <summary>
		/// Strings from the input device's main header. They are filled only when extended commands
		/// are built, and ConvertBinary emits them before everything else.
		/// </summary>
		protected List<string> mlistCommandExtendedHeaders;
		/// <summary>
		/// Command fields whose SendTiming is Before. ConvertBinary emits them after the field
		/// definitions and before the main headers.
		/// </summary>
		private List<CommandItemPair> mlistBeforeHeaderCommandFields;
		/// <summary>
		/// Command fields whose SendTiming is After. ConvertBinary emits them after the footers and
		/// before the extended footers.
		/// </summary>
		private List<CommandItemPair> mlistAfterFooterCommandFields;
		/// <summary>
		/// Header strings from BuildCommandHeaders, in the order printer main header, optional
		/// input-device sub header, then printer sub header.
		/// </summary>
		protected List<string> mlistCommandHeaders;
		/// <summary>
		/// Strings from the input device's main footer, emitted last by ConvertBinary. The list
		/// stays empty for non-extended builds.
		/// </summary>
		protected List<string> mlistCommandExtendedFooters;
		/// <summary>
		/// Footer strings from BuildCommandFooters, emitted after the body and before the After
		/// command fields.
		/// </summary>
		protected List<string> mlistCommandFooters;
		/// <summary>
		/// One external-character download command per character referenced by the layout, emitted
		/// between the headers and the body.
		/// </summary>
		protected List<string> mlistCommandExFonts;
		/// <summary>
		/// Body commands paired with the item that produced them, so the XML conversion can add
		/// item attributes. With non-XML extended output, each item's raw field-value command is
		/// also queued here just ahead of the item's own command.
		/// </summary>
		private List<CommandItemPair>mPrintCommands;
		/// <summary>
		/// Field definitions keyed by item name and FieldNode, sized from the input device's
		/// FieldCountMax. The Build*Extended* methods fill it, BuildExtendedCommandFieldValue sets
		/// the values on existing entries, and the body builders read them back through Search.
		/// </summary>
		protected ExtendedFieldList mlistCommandExtends;
		/// <summary>
		/// Shared token table. Formatters and BuildCommandCommand register binary, string, XML or
		/// command data in it and get back a token string to embed. The AddCommand helpers later
		/// locate those tokens in a command and replace them. It is cleared at the start of every
		/// public build.
		/// </summary>
		protected BinaryCommandTable mBinaryCommandTable;
		/// <summary>
		/// Embedded font data handed to the input device's field formatter when value commands are
		/// built, and passed on to the temporary builders this class creates.
		/// </summary>
		private EmbeddedFontCollection mEmbeddedFonts;
		/// <summary>
		/// Errors collected during the current build and exposed through Status. The body pass and
		/// the send-timing pass also read it, to skip any item already named in a status entry.
		/// </summary>
		protected List<BuildStatus> mlistBuildStatus;

		#endregion


		#region Constructor

		/// <summary>
		/// The InputDeviceInfo property is read during construction to size the field list. A
		/// layout whose preview object, settings or input device info is null therefore makes the
		/// constructor throw NullReferenceException.
		/// </summary>
		public PrinterCommandBuilder(ProjectLayout projectLayout, EmbeddedFontCollection embeddedFonts)
		{
			this.mProjectLayout = (ProjectLayout)projectLayout.Clone();
			this.mCommands = new List<byte[]>();
			this.mlistCommandExtendedHeaders = new List<string>();
			this.mlistCommandHeaders = new List<string>();
			this.mlistCommandFooters = new List<string>();
			this.mlistCommandExtendedFooters = new List<string>();
			this.mlistCommandExFonts = new List<string>();
			this.mPrintCommands = new List<CommandItemPair>();
			this.mlistBeforeHeaderCommandFields = new List<CommandItemPair>();
			this.mlistAfterFooterCommandFields = new List<CommandItemPair>();
			// FieldCountMax comes from the input device format, so the number of field definitions
			// that can be added is fixed for this builder's lifetime.
			this.mlistCommandExtends = new ExtendedFieldList(this.InputDeviceInfo.FormatInfo.FieldCountMax);
			this.mBinaryCommandTable = new BinaryCommandTable();
			this.mEmbeddedFonts = embeddedFonts;
			this.mlistBuildStatus = new List<BuildStatus>();
		}

		#endregion


		#region Public methods

		public ProjectLayout ProjectLayout
		{
			get { return this.mProjectLayout; }
		}

		/// <summary>
		/// The ?. chain returns null when the preview layout or its settings are missing. Most
		/// callers dereference the result directly, so a printer must be configured before any
		/// build method runs.
		/// </summary>
		protected PrinterInfo PrinterInfo
		{
			get { return mProjectLayout.LayoutObjectForPreview?.Settings?.PrinterInfo; }
		}

		/// <summary>
		/// Returns null on the same conditions as PrinterInfo. Most users call members on it
		/// without a null check.
		/// </summary>
		protected InputDeviceInfo InputDeviceInfo
		{
			get { return mProjectLayout.LayoutObjectForPreview?.Settings?.InputDeviceInfo; }
		}

		/// <summary>
		/// This is the live list, not a copy. It is cleared at the start of each public build, so
		/// callers should read it before starting the next one.
		/// </summary>
		public List<BuildStatus> Status
		{
			get { return this.mlistBuildStatus; }
		}

		/// <summary>
		/// Builds the full extended command set in one pass: field definitions, extended headers,
		/// headers, external fonts, every body item, footers and extended footers, then converts
		/// with extendedCommand true. Every section runs even after an earlier one fails, so all
		/// errors are collected. Conversion happens only if all sections succeeded.
		/// </summary>
		public bool BuildExtendedCommand(bool nonCommercialUse, LayoutItem.EditMode editMode)
		{
			bool result = true;
			bool isBuildCommandAll = true;
			// When the condition table has at least one row, isBuildCommandAll stays true and the
			// body pass builds every user item regardless of IsPrintableItem. With no rows, only
			// printable items are built.
			if (this.mProjectLayout.LayoutObjectForPreview.GetConditionTable().Items.Count < 1)
			{
				isBuildCommandAll = false;
			}

			// Status is cleared before the field pass, so the lookup of items with earlier errors
			// in BuildCommandLayoutItems sees only errors raised during this build.
			this.mlistBuildStatus.Clear();

			// 各コマンドバッファのクリアを行う
			this.mBinaryCommandTable.Clear();
			this.mCommands.Clear();

			// Commandの構築を行う
			bool ok;
			// This must come first. BuildCommandHeaders passes mlistCommandExtends to the
			// input-device sub header, and the body builders pop commands from it by item name.
			ok = this.BuildCommandExtends(); result &= ok;
			ok = this.BuildCommandExtendedHeaders(true); result &= ok;
			ok = this.BuildCommandHeaders(true, nonCommercialUse, false, false, editMode); result &= ok;
			ok = this.BuildCommandExFonts(); result &= ok;
			// The body pass always uses EditMode.Command, page 0, no head or tail label and set
			// count 1. The editMode argument only reaches the header and footer formatters.
			ok = this.BuildCommandLayoutItems(true, LayoutItem.EditMode.Command, 0, isBuildCommandAll, true, false, false, 1); result &= ok;
			ok = this.BuildCommandFooters(true, nonCommercialUse, 0, 0, false, false, false, editMode); result &= ok;
			ok = this.BuildCommandExtendedFooters(true, 0); result &= ok;

			// After a failed section nothing is converted, and mCommands stays empty because it
			// was cleared above.
			if (result == true)
			{
				result = this.ConvertBinary(true);
			}

			return result;
		}

		/// <summary>
		/// Builds only the Before or After command fields for one page, as plain binary. For the
		/// Data timing it returns true immediately without clearing anything, so mCommands keeps
		/// the previous build's output.
		/// </summary>
		public bool BuildCommandFieldCommand(int page, CommandFieldSendTimings sendTiming)
		{
			bool result = true;

			if (sendTiming == CommandFieldSendTimings.Data)
			{
				return result;
			}

			// Every section list is cleared below, so ConvertBinary emits only the list filled for
			// this timing.
			this.mlistBuildStatus.Clear();

			// 各コマンドバッファのクリアを行う
			this.mBinaryCommandTable.Clear();
			this.mCommands.Clear();
			this.mlistCommandExtendedHeaders.Clear();
			this.mlistCommandExtends.Clear();
			this.mlistCommandHeaders.Clear();
			this.mlistCommandExFonts.Clear();
			this.mPrintCommands.Clear();
			this.mlistCommandFooters.Clear();
			this.mlistCommandExtendedFooters.Clear();
			this.mlistBeforeHeaderCommandFields.Clear();
			this.mlistAfterFooterCommandFields.Clear();

			// Commandの構築を行う
			bool ok;
			// The status list was cleared just above, so the filter for items with earlier errors
			// inside this call has no entries to exclude.
			ok = this.BuildEachSendTimingCommandFieldCommand(false, LayoutItem.EditMode.TestPrint, page, sendTiming); result &= ok;

			if (result == true)
			{
				result = this.ConvertBinary(false);
			}

			return result;
		}

		/// <summary>
		/// Test-prints the whole job by calling BuildPrintCommand once per piece: an optional head
		/// label, then the body pages, then an optional tail label. Each call appends its converted
		/// bytes to mCommands. The builds are chained with &amp;=, so a later piece is still
		/// attempted after an earlier failure, except inside the page loop.
		/// </summary>
		public bool BuildTestPrintCommand()
		{
			bool result = true;

			this.mlistBuildStatus.Clear();

			// 各コマンドバッファのクリアを行う
			this.mBinaryCommandTable.Clear();
			this.mCommands.Clear();

			// Commandの構築を行う
			Layout layout = this.mProjectLayout.LayoutObjectForPreview;
			// The clone keeps the original heights. The live settings object is then edited before
			// each piece and restored at the end.
			LayoutSettings settings = (LayoutSettings)layout.Settings.Clone();
			if (layout.Settings.IsHeadLabel == true)
			{
				// On variable-label layouts the head label is sized by HeadLabelHeight. Otherwise
				// it uses the normal sheet height.
				layout.Settings.SheetHeight = settings.IsEnabledVariableLabel ? settings.HeadLabelHeight : settings.SheetHeight;
				// Arguments: page 1 of 1, header and footer, all command fields, head-label pass,
				// set 1, not a set-print end label.
				result &= this.BuildPrintCommand(LayoutItem.EditMode.TestPrint, 1, 1, true, true, true, true, false, 1, false);
			}

			// With no sequence items a single body page is built, with page 0 and page count 0.
			if (layout.SequenceItems.Count <= 0)
			{
				layout.Settings.SheetHeight = settings.SheetHeight;
				result &= this.BuildPrintCommand(LayoutItem.EditMode.TestPrint, 0, 0, true, true, true, false, false, 1, false);
			}
			else
			{
				// The page count is parsed from the print-quantity item text with the invariant
				// culture; int.Parse throws on non-numeric text. The loop body only resets
				// SheetHeight, and the build runs in the iterator section. For "3" the loop builds
				// pages 1, 2 and 3, each with pageCount 3. Once result turns false the condition
				// stops the loop, and "0" builds nothing.
				for (int page = int.Parse(layout.ItemPrintQuantity.Text, CultureInfo.InvariantCulture), pos = 0; pos < page && result != false; result &= this.BuildPrintCommand(LayoutItem.EditMode.TestPrint, pos + 1, page, true, true, true, false, false, 1, false), pos++)
				{
					layout.Settings.SheetHeight = settings.SheetHeight;
				}
			}

			// The tail label is built after the body and sized by TailLabelHeight when variable
			// labels are enabled.
			if (layout.Settings.IsTailLabel == true)
			{
				layout.Settings.SheetHeight = settings.IsEnabledVariableLabel ? settings.TailLabelHeight : settings.SheetHeight;
				result &= this.BuildPrintCommand(LayoutItem.EditMode.TestPrint, 1, 1, true, true, true, false, true, 1, false);
			}

			// Restores the height taken from the clone, because the earlier branches left the live
			// settings at the value for the last piece built.
			layout.Settings.SheetHeight = settings.SheetHeight;
			return result;
		}

		/// <summary>
		/// The caller drives set printing one piece per call. isFirst clears the buffers, and every
		/// later call appends to mCommands. Exactly one branch runs. If isHeadLabel is true but the
		/// layout has no head label, the third branch builds nothing and true is returned.
		/// </summary>
		public bool BuildTestPrintCommandForSetPrint(bool isFirst,bool isHeadLabel,bool isTailLabel,int page,int pageCount,int setCount)
		{
			bool result = true;

			if (isFirst)
			{
				this.mlistBuildStatus.Clear();

				// 各コマンドバッファのクリアを行う
				this.mBinaryCommandTable.Clear();
				this.mCommands.Clear();
			}

			// Commandの構築を行う
			Layout layout = this.mProjectLayout.LayoutObjectForPreview;
			// The clone supplies the heights, including the per-set height from SelectSheetHeight,
			// while the live settings are edited.
			LayoutSettings settings = (LayoutSettings)layout.Settings.Clone();

			result = true;
			// The head label is built only when the layout has one and the caller asks for it.
			if (layout.Settings.IsHeadLabel == true && isHeadLabel != false)
			{
				layout.Settings.SheetHeight = settings.IsEnabledVariableLabel ? settings.HeadLabelHeight : settings.SheetHeight;
				result &= this.BuildPrintCommand(LayoutItem.EditMode.TestPrint, 1, 1, true, true, true, true, false, 1, false);
			}
			else if (isHeadLabel == false && isTailLabel == false)
			{
				// SelectSheetHeight picks the height for this set number. It is only applied on
				// variable-label layouts; otherwise the ordinary sheet height is used.
				decimal sheetHeight = settings.SelectSheetHeight(false, false, setCount);
				layout.Settings.SheetHeight = settings.IsEnabledVariableLabel ? sheetHeight : settings.SheetHeight;
				// The last argument marks the final set, for example setCount 3 when SetPrintCount
				// is 3. The footer formatter receives it as isSetPrintEndLabel.
				result &= this.BuildPrintCommand(LayoutItem.EditMode.TestPrint, page, pageCount, true, true, true, false, false, setCount, (setCount == layout.Settings.SetPrintCount));
			}
			else if (layout.Settings.IsTailLabel == true)
			{
				// The tail label is built only when the caller passed isTailLabel. The outer
				// condition only checks that the layout has one.
				if (isTailLabel == true)
				{
					layout.Settings.SheetHeight = settings.IsEnabledVariableLabel ? settings.TailLabelHeight : settings.SheetHeight;
					result &= this.BuildPrintCommand(LayoutItem.EditMode.TestPrint, 1, 1, true, true, true, false, true, 1, false);
				}
			}

			layout.Settings.SheetHeight = settings.SheetHeight;
			return result;
		}

		/// <summary>
		/// Builds a single body page with the header and footer chosen by the caller.
		/// allCommandFields is false, so Before and After command fields are skipped in the body
		/// pass. Head and tail labels are not involved.
		/// </summary>
		public bool BuildTestPrintCommand(int page, int pageCount, bool header, bool footer)
		{
			this.mlistBuildStatus.Clear();

			// 各コマンドバッファのクリアを行う
			this.mBinaryCommandTable.Clear();
			this.mCommands.Clear();

			// Commandの構築を行う
			bool result = this.BuildPrintCommand(LayoutItem.EditMode.TestPrint, page, pageCount, header, footer, false, false, false, 1, false);

			return result;
		}

		/// <summary>
		/// Dump print follows the same head, body, tail pattern as the test print, with
		/// EditMode.DumpPrint and always page 1 of 1. For set printing, one body piece is built per
		/// set, from 1 to SetPrintCount.
		/// </summary>
		public bool BuildDumpPrintCommand()
		{
			bool result = true;

			this.mlistBuildStatus.Clear();

			// 各コマンドバッファのクリアを行う
			this.mBinaryCommandTable.Clear();
			this.mCommands.Clear();

			// Commandの構築を行う
			Layout layout = this.mProjectLayout.LayoutObjectForPreview;
			LayoutSettings settings = (LayoutSettings)layout.Settings.Clone();
			if (layout.Settings.IsHeadLabel == true)
			{
				layout.Settings.SheetHeight = settings.IsEnabledVariableLabel ? settings.HeadLabelHeight : settings.SheetHeight;
				result &= this.BuildPrintCommand(LayoutItem.EditMode.DumpPrint, 1, 1, true, true, true, true, false, 1,false);
			}

			// Each set gets its own height on variable-label layouts, and only the last set is
			// flagged as the end label.
			if (layout.Settings.IsSetPrint == true)
			{
				for (int setCount = 1;setCount <= layout.Settings.SetPrintCount; setCount++)
				{
					decimal sheetHeight = settings.SelectSheetHeight(false, false, setCount);
					layout.Settings.SheetHeight = settings.IsEnabledVariableLabel ? sheetHeight : settings.SheetHeight;
					result &= this.BuildPrintCommand(LayoutItem.EditMode.DumpPrint, 1, 1, true, true, true, false, false, setCount,(setCount == layout.Settings.SetPrintCount));			
				}
			}
			else
			{
				layout.Settings.SheetHeight = settings.SheetHeight;
				result &= this.BuildPrintCommand(LayoutItem.EditMode.DumpPrint, 1, 1, true, true, true, false, false, 1, false);
			}

			if (layout.Settings.IsTailLabel == true)
			{
				layout.Settings.SheetHeight = settings.IsEnabledVariableLabel ? settings.TailLabelHeight : settings.SheetHeight;
				// Unlike the head label and body calls, the tail label here passes
				// allCommandFields false. Its Before and After command fields are therefore not
				// built.
				result &= this.BuildPrintCommand(LayoutItem.EditMode.DumpPrint, 1, 1, true, true, false, false, true, 1, false);
			}

			// Puts back the original height, as in BuildTestPrintCommand.
			layout.Settings.SheetHeight = settings.SheetHeight;
			return result;
		}

		#endregion


		#region Protected methods

		#region Build methods

		/// <summary>
		/// Builds and converts one non-extended page. The header sections are rebuilt only when
		/// header is true, external fonts and body items are always rebuilt, and the footer
		/// sections only when footer is true. Section lists that are not rebuilt keep their
		/// previous contents and are emitted again by ConvertBinary. The result is appended to
		/// mCommands, which is not cleared here.
		/// </summary>
		private bool BuildPrintCommand(LayoutItem.EditMode editMode, int page, int pageCount, bool header, bool footer, bool allCommandFields, bool isHeadLabelItem, bool isTailLabelItem, int setPrintCount, bool isSetPrintEndLabel)
		{
			bool result = true;

			if (header == true)
			{
				bool ok;
				// Called with false, so this only empties the extended header list.
				ok = this.BuildCommandExtendedHeaders(false); result &= ok;
				ok = this.BuildCommandHeaders(false, false,isHeadLabelItem, isTailLabelItem,editMode); result &= ok;
			}

			// External font commands are rebuilt for every page because BuildCommandExFonts starts
			// from an empty list.
			bool okExFont = this.BuildCommandExFonts(); result &= okExFont;

			bool okItem = this.BuildCommandLayoutItems(false, editMode, page, false, allCommandFields,isHeadLabelItem, isTailLabelItem , setPrintCount); result &= okItem;

			// Page and pageCount reach the footer formatter so page-dependent footer data can be
			// produced.
			if (footer == true)
			{
				bool ok;
				ok = this.BuildCommandFooters(false, false, page, pageCount, isHeadLabelItem, isTailLabelItem, isSetPrintEndLabel, editMode); result &= ok;
				ok = this.BuildCommandExtendedFooters(false, page); result &= ok;
			}

			// Converting with false forces binary output and the printer encoding, even for an XML
			// input device.
			if (result == true)
			{
				result = this.ConvertBinary(false);
			}
			return result;
		}

		/// <summary>
		/// Composes the header section from up to three formatters: the printer main header, the
		/// input-device sub header (extended only) and the printer sub header. Results go into a
		/// local list first, so a failure in any formatter leaves mlistCommandHeaders empty rather
		/// than partly filled.
		/// </summary>
		protected bool BuildCommandHeaders(bool extendedCommand, bool nonCommercialUse, bool isHeadLabel, bool isTailLabel, LayoutItem.EditMode editMode)
		{
			this.mlistCommandHeaders.Clear();

			PrinterInfo printerInfo = this.PrinterInfo;
			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			Layout layout = this.mProjectLayout.LayoutObjectForPreview;
			LayoutSettings settings = layout.Settings;
			// The sensor and I-mark flags are set when the layout carries a non-empty command
			// string for them.
			bool isAvailableSensor = (string.IsNullOrEmpty(settings.SensorCommand) == false);
			bool isAvailableImarkBehavior = (string.IsNullOrEmpty(settings.ImarkBehaviorCommand) == false);
			// Sorting marks are requested only when the layout asks for them and the printer's
			// operation info supports them.
			bool isSortingMark = (settings.IsSortingMark && printerInfo.OperationInfo.IsAvailableSortMark);

			PrinterCommandHeader printerHeader = printerInfo.CommandMainHeader;
			InputDeviceCommandHeader inputDeviceHeader = inputDeviceInfo.CommandSubHeader;
			PrinterCommandHeader printerSubHeader = printerInfo.CommandSubHeader;
		
			List<string> headers = new List<string>();
			try
			{
				// The formatters receive mBinaryCommandTable so they can register data and embed
				// tokens in the strings they return.
				string[] print = printerHeader.FormatCommand(extendedCommand, isAvailableSensor, isAvailableImarkBehavior, isSortingMark, nonCommercialUse, this.mProjectLayout, layout, this.mBinaryCommandTable, isHeadLabel,isTailLabel,editMode);
				headers.AddRange(print);

				if (extendedCommand == true)
				{
					// The input-device sub header sits between the printer main header and the
					// printer sub header. It also receives the field list built earlier.
					string[] extended = inputDeviceHeader.FormatCommand(this.mProjectLayout, layout, this.mBinaryCommandTable, this.mlistCommandExtends);
					headers.AddRange(extended);
				}

				string[] printSubHeader = printerSubHeader.FormatCommand(extendedCommand, isAvailableSensor, isAvailableImarkBehavior, isSortingMark, nonCommercialUse, this.mProjectLayout, layout, this.mBinaryCommandTable, isHeadLabel, isTailLabel,editMode);
				headers.AddRange(printSubHeader);
			}
			catch (CommandFormatException error)
			{
				// A CommandFormatException carries a ready-made status. Any other exception is
				// wrapped with the header error message and code 10099.
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorHeader + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(10099, string.Empty, message));
				return false;
			}

			// Strings are copied only after all formatters have succeeded.
			foreach (string item in headers)
			{
				this.mlistCommandHeaders.Add(item);
			}

			return true;
		}

		/// <summary>
		/// Fills the extended header list from the input device's main header. For non-extended
		/// builds it only clears the list and returns true.
		/// </summary>
		protected bool BuildCommandExtendedHeaders(bool extendedCommand)
		{
			this.mlistCommandExtendedHeaders.Clear();

			if (extendedCommand == false)
			{
				return true;
			}

			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			Layout layout = this.mProjectLayout.LayoutObjectForPreview;
			InputDeviceCommandHeader inputDeviceHeader = inputDeviceInfo.CommandMainHeader;
			List<string> headers = new List<string>();
			try
			{
				string[] print = inputDeviceHeader.FormatCommand(this.mProjectLayout, layout, this.mBinaryCommandTable, this.mlistCommandExtends);
				headers.AddRange(print);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorHeader + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(10099, string.Empty, message));
				return false;
			}

			foreach (string item in headers)
			{
				this.mlistCommandExtendedHeaders.Add(item);
			}

			return true;
		}

		/// <summary>
		/// Builds the command fields of one send timing. The fields are grouped by section exactly
		/// as in BuildCommandLayoutItems, but no intermediate I-mark commands are inserted and no
		/// positions are moved. Only Before and After are handled; any other timing returns true
		/// with nothing cleared.
		/// </summary>
		protected bool BuildEachSendTimingCommandFieldCommand(bool extendedCommand, LayoutItem.EditMode editMode, int page, CommandFieldSendTimings sendTiming)
		{
			bool result = true;

			switch (sendTiming)
			{
			case CommandFieldSendTimings.Before:
				this.mlistBeforeHeaderCommandFields.Clear();
				break;
			case CommandFieldSendTimings.After:
				this.mlistAfterFooterCommandFields.Clear();
				break;
			default:
				return result;
			}

			List<LayoutItem> items = new List<LayoutItem>();
			// Any item already named in a status entry is left out below, so an item that failed
			// earlier is not built again.
			foreach (BuildStatus buildStatus in this.mlistBuildStatus)
			{
				LayoutItem item = buildStatus.Item;
				if (item != null)
				{
					items.Add(item);
				}
			}

			Layout layout = this.mProjectLayout.LayoutObjectForPreview;
			LayoutSettings settings = layout.Settings;
			List<LayoutItem>[] parsedItems;
			// Divided I-mark sheets get 2, 3 or 4 section lists. Every other sheet type gets one.
			switch (settings.SheetType)
			{
			case SheetTypes.IntermediateImarkDivided2:
				parsedItems = new List<LayoutItem>[2];
				break;
			case SheetTypes.IntermediateImarkDivided3:
				parsedItems = new List<LayoutItem>[3];
				break;
			case SheetTypes.IntermediateImarkDivided4:
				parsedItems = new List<LayoutItem>[4];
				break;
			default:
				parsedItems = new List<LayoutItem>[1];
				break;
			}
			for (int pos = 0; pos < parsedItems.Length; pos++)
			{
				parsedItems[pos] = new List<LayoutItem>();
			}

			// Iterates over a copy of UserItems.
			List<LayoutItem> userItems = new List<LayoutItem>(layout.UserItems);
			foreach (LayoutItem commandItem in userItems)
			{
				if (!(commandItem is LayoutItemCommandField command))
				{
					continue;
				}
				if (command.SendTiming != sendTiming)
				{
					continue;
				}
				// Out-of-range sections are clamped. A negative section goes to list 0, and a
				// section past the end goes to the last list, so Section 5 on a three-section
				// sheet lands in list 2.
				int section = commandItem.Section;
				if (section < 0)
				{
					parsedItems[0].Add(commandItem);
				}
				else if (section >= parsedItems.Length)
				{
					parsedItems[parsedItems.Length - 1].Add(commandItem);
				}
				else
				{
					parsedItems[section].Add(commandItem);
				}
			}

			for (int section = 0;section < parsedItems.Length; section++)
			{
				List<LayoutItem> sectionItems = parsedItems[section];
				foreach (LayoutItem layoutItem in sectionItems)
				{
					// Fields that are not printable in this edit mode are skipped silently and do
					// not affect the result.
					bool isPrintableItem = layoutItem.IsPrintableItem(editMode);
					bool isReferencedBuildError = items.Contains(layoutItem);
					if (isPrintableItem && !isReferencedBuildError)
					{
						bool ok = true;
						// Only command fields were grouped above, so this test always succeeds and
						// serves to give the typed variable.
						if (layoutItem is LayoutItemCommandField layoutItemCommandField)
						{
							ok = this.BuildCommandLayoutItemCommandField(layoutItemCommandField, extendedCommand, editMode, page);
						}
						result &= ok;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Composes the footer section in this order: the printer's CommandSubFooter, then the
		/// input device's CommandSubFooter (extended only), then the printer's CommandMainFooter.
		/// As with the headers, results are collected locally and copied only after all formatters
		/// succeed.
		/// </summary>
		protected bool BuildCommandFooters(bool extendedCommand, bool nonCommercialUse, int page, int pageCount, bool isHeadLabel, bool isTailLabel, bool isSetPrintEndLabel, LayoutItem.EditMode editMode)
		{
			this.mlistCommandFooters.Clear();

			bool isAvailableNoFeed;
			// No-feed is offered only for the journal-feed, journal-variable and not-sensor sheet
			// types listed here.
			switch (this.mProjectLayout.LayoutObjectForPreview.Settings.SheetType)
			{
			case SheetTypes.JournalFeedBySize:
			case SheetTypes.JournalVariableSize:
			case SheetTypes.VariableSizeJournalFeedBySize:
			case SheetTypes.NotSensorSize:
			case SheetTypes.VariableSizeNotSensorSize:
				isAvailableNoFeed = true;
				break;
			default:
				isAvailableNoFeed = false;
				break;
			}

			// Non-extended builds always allow the print-quantity value command. Extended builds
			// allow it only when the input device says it needs one.
			bool isAvailablePrintQuantityValueCommand = (extendedCommand == false) || (this.InputDeviceInfo.ExtendedCommandInfo.IsNecessaryPrintQuantityValueCommand == true);
			// Only for extended XML output: reads the quantity command stored on the
			// print-quantity item's owner entry. It is null when the entry is missing or the
			// format is not XML.
			string extendedPrintQuantity = (extendedCommand == true) && (this.InputDeviceInfo.FormatInfo.OutputFormat == CommandOutputFormatTypes.Xml) ? this.mlistCommandExtends.Search(this.mProjectLayout.LayoutObjectForPreview.ItemPrintQuantity.Name, FieldNode.Owner)?.PopCommandQuantity : null;

			PrinterInfo printerInfo = this.PrinterInfo;

			PrinterCommandFooter printerHeader = printerInfo.CommandSubFooter;
			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			InputDeviceCommandFooter inputDeviceHeader = inputDeviceInfo.CommandSubFooter;
			Layout layout = this.mProjectLayout.LayoutObjectForPreview;

			PrinterCommandFooter printerSubFooter = printerInfo.CommandMainFooter;

			List<string> headers = new List<string>();
			try
			{

				// Both printer footers receive the page, page count and label flags, so one page's
				// footer can differ from the next.
				string[] print = printerHeader.FormatCommand(extendedCommand, isAvailableNoFeed, isAvailablePrintQuantityValueCommand, nonCommercialUse, layout, page, pageCount,isHeadLabel,isTailLabel,isSetPrintEndLabel, extendedPrintQuantity, this.mBinaryCommandTable,editMode);
				headers.AddRange(print);

				if (extendedCommand == true)
				{
					// The input-device sub footer only takes the layout, page and quantity
					// command.
					string[] extended = inputDeviceHeader.FormatCommand(layout, page, extendedPrintQuantity, this.mBinaryCommandTable);
					headers.AddRange(extended);
				}

				string[] subPrint = printerSubFooter.FormatCommand(extendedCommand, isAvailableNoFeed, isAvailablePrintQuantityValueCommand, nonCommercialUse, layout, page, pageCount, isHeadLabel, isTailLabel, isSetPrintEndLabel, extendedPrintQuantity, this.mBinaryCommandTable,editMode);
				headers.AddRange(subPrint);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				// Errors other than CommandFormatException are recorded with the footer message
				// and code 20099.
				string message = ErrorMessage.CommandBuildErrorFooter + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(20099, string.Empty, message));
				return false;
			}

			foreach (string item in headers)
			{
				this.mlistCommandFooters.Add(item);
			}

			return true;
		}

		/// <summary>
		/// Fills the extended footer list from the input device's main footer. For non-extended
		/// builds it just clears the list and returns true.
		/// </summary>
		protected bool BuildCommandExtendedFooters(bool extendedCommand, int page)
		{
			this.mlistCommandExtendedFooters.Clear();

			if (extendedCommand == false)
			{
				return true;
			}

			// Reads the same quantity command as BuildCommandFooters, again only for XML output.
			string extendedPrintQuantity = (this.InputDeviceInfo.FormatInfo.OutputFormat == CommandOutputFormatTypes.Xml) ? this.mlistCommandExtends.Search(this.mProjectLayout.LayoutObjectForPreview.ItemPrintQuantity.Name, FieldNode.Owner)?.PopCommandQuantity : null;

			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			Layout layout = this.mProjectLayout.LayoutObjectForPreview;
			InputDeviceCommandFooter inputDeviceHeader = inputDeviceInfo.CommandMainFooter;
			List<string> headers = new List<string>();
			try
			{
				string[] print = inputDeviceHeader.FormatCommand(layout, page, extendedPrintQuantity, this.mBinaryCommandTable);
				headers.AddRange(print);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorFooter + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(20099, string.Empty, message));
				return false;
			}

			foreach (string item in headers)
			{
				this.mlistCommandExtendedFooters.Add(item);
			}

			return true;
		}

		/// <summary>
		/// Rebuilds the external-font list, one command per referenced character. It stops at the
		/// first failure, leaving the commands built up to that point in the list.
		/// </summary>
		protected bool BuildCommandExFonts()
		{
			this.mlistCommandExFonts.Clear();

			Layout layout = this.mProjectLayout.LayoutObjectForPreview;
			foreach (EditExCharInfo editExChar in layout.ReferencedExCharInfos)
			{
				bool ok = this.BuildCommandExFont(editExChar);
				if (ok == false)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Maps the character bitmap height to a font size and formats one download command with
		/// the printer's external-font formatter. The command is added to the list only when
		/// formatting succeeded.
		/// </summary>
		protected bool BuildCommandExFont(EditExCharInfo editExChar)
		{
			PrinterCommandExFont.ExFontType exFontType;
			// Only the heights 22, 24, 32 and 40 have their own types. Any other height, such as
			// 16 or 48, falls through to Dot16.
			if (editExChar.Size.Height == 22)
			{
				exFontType = PrinterCommandExFont.ExFontType.Dot22;
			}
			else if (editExChar.Size.Height == 24)
			{
				exFontType = PrinterCommandExFont.ExFontType.Dot24;
			}
			else if (editExChar.Size.Height == 32)
			{
				exFontType = PrinterCommandExFont.ExFontType.Dot32;
			}
			else if (editExChar.Size.Height == 40)
			{
				exFontType = PrinterCommandExFont.ExFontType.Dot40;
			}
			else
			{
				exFontType = PrinterCommandExFont.ExFontType.Dot16;
			}

			string command;
			try
			{
				PrinterCommandExFont printerHeader = this.PrinterInfo.CommandExFont;
				command = printerHeader.FormatCommand(editExChar, exFontType, this.PrinterInfo, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExFont + "(" + error.Message + ")";
				// Errors other than CommandFormatException are recorded with the external-font
				// message and code 30099.
				this.mlistBuildStatus.Add(new BuildStatus(30099, string.Empty, message));
				return false;
			}

			this.mlistCommandExFonts.Add(command);
			return true;
		}

		/// <summary>
		/// Rebuilds every field definition in mlistCommandExtends. The order of its Add calls fixes
		/// the order in which ConvertBinary later sends the definitions. Each input display item is
		/// dispatched by kind; a failure is recorded and the loop moves on, so all errors are
		/// collected. Print history, condition table and layout groups are then always appended at
		/// the end.
		/// </summary>
		protected bool BuildCommandExtends()
		{
			bool result = true;

			this.mlistCommandExtends.Clear();
			Layout layout = this.mProjectLayout.LayoutObjectForPreview;
			LayoutInput layoutInput = layout.GetInput();
			// The layout input is refreshed for printing from all items before the display list is
			// read, so the list matches the current items.
			layoutInput.Refresh(layout.AllItems, true/*print*/);
			IList<object> inputItems = layoutInput.GetAllInputDisplayItems(false);
			foreach (object item in inputItems)
			{
				// Display and smart-display entries become LCD definitions. Input items are
				// dispatched below by the FieldType of the item they wrap.
				if (item is LayoutInputDisplay)
				{
					// LCD用の入力項目
					bool ok = this.BuildExtendedCommandDisplay(item as LayoutInputDisplay);
					result &= ok;
				}
				else if (item is LayoutInputSmartDisplay)
				{
					// LCD用の入力項目
					bool ok = this.BuildExtendedCommandSmartDisplay(item as LayoutInputSmartDisplay);
					result &= ok;
				}
				else if (item is LayoutInputItem inputItem)
				{
					// 印刷項目の入力項目
					LayoutItem layoutItem = inputItem.Item;
					bool ok;
					// The as casts assume the FieldType matches the item class. A mismatched pair
					// would pass null to the builder.
					switch (layoutItem.FieldType)
					{
						case FieldTypes.Standard:
							ok = this.BuildExtendedCommandStandard(layoutItem as LayoutItemField, inputItem.DisplayMode, true);
							break;
						case FieldTypes.Barcode:
							ok = this.BuildExtendedCommandBarcode(layoutItem as LayoutItemBarcode, inputItem.DisplayMode, true);
							break;
						case FieldTypes.Price:
							ok = this.BuildExtendedCommandPrice(layoutItem as LayoutItemPrice);
							break;
						case FieldTypes.DateTime:
							ok = this.BuildExtendedCommandDateTime(layoutItem as LayoutItemDateTime, inputItem.DisplayMode);
							break;
						case FieldTypes.Table:
							ok = this.BuildExtendedCommandTable(layoutItem as LayoutItemField, inputItem.DisplayMode);
							break;
						case FieldTypes.Sequence:
							ok = this.BuildExtendedCommandSequence(layoutItem as LayoutItemSequence);
							break;
						case FieldTypes.Preset:
							ok = this.BuildExtendedCommandPreset(layoutItem as LayoutItemField);
							break;
						case FieldTypes.Graphic:
							ok = this.BuildExtendedCommandGraphic(layoutItem as LayoutItemGraphic);
							break;
						case FieldTypes.BinaryData:
							ok = this.BuildExtendedCommandBinaryData(layoutItem as LayoutItemField, inputItem.DisplayMode, true);
							break;
						case FieldTypes.Quantity:
							ok = this.BuildExtendedCommandPrintQuantity(layoutItem as LayoutItemPrintQuantity);
							break;
						case FieldTypes.ScanDataSet:
							ok = this.BuildExtendedCommandScanDataSetField(layoutItem as LayoutItemScanDataSetField);
							break;
						case FieldTypes.Reference:
							ok = this.BuildExtendedCommandReference(layoutItem as LayoutItemField);
							break;
						// A FieldType with no builder is recorded with code 40021 and fails this
						// item only.
						default:
							this.mlistBuildStatus.Add(new BuildStatus(40021, String.Empty, ErrorMessage.CommandBuildErrorExCommand));
							ok = false;
							break;
					}
					result &= ok;
				}
				else
				{
					// An input entry of any other kind is likewise recorded with code 40021.
					this.mlistBuildStatus.Add(new BuildStatus(40021, String.Empty, ErrorMessage.CommandBuildErrorExCommand));
					result = false;
				}
			}
			{
				// Each of these three blocks returns true without adding anything when its feature
				// is switched off.
				bool ok = this.BuildExtendedCommandPrintHistory();
				result &= ok;
			}
			{
				bool ok = this.BuildExtendedCommandConditionTable();
				result &= ok;
			}

			{
				bool ok = this.BuildExtendedCommandLayoutGroup();
				result &= ok;
			}

			return result;
		}

		/// <summary>
		/// Chooses an input mode from the data type, the preset table and the default text, formats
		/// the definition and adds it under the field's name. Joined fields with join set hand off
		/// to BuildExtendedCommandJoinFields instead. An empty formatted command adds nothing and
		/// still returns true.
		/// </summary>
		protected bool BuildExtendedCommandStandard(LayoutItemField field, DisplayModeTypes displayMode, bool join)
		{
			InputDeviceCommandStandard.InputMode inputMode;
			switch (field.DataType)
			{
			case DataTypes.Text:
				if (field.PresetTableDefinition == null)
				{
					inputMode = InputDeviceCommandStandard.InputMode.Fix;
				}
				else
				{
					inputMode = InputDeviceCommandStandard.InputMode.FixPreset;
				}
				break;
			case DataTypes.ExChar:
				inputMode = InputDeviceCommandStandard.InputMode.Fix;
				break;
			case DataTypes.Input:
				// For input fields, the choice depends on the default text as seen in ExCommand
				// edit mode.
				EditField editField = field.GetEditField(LayoutItem.EditMode.ExCommand);
				if (string.IsNullOrEmpty(editField.Text))
				{
					if (field.PresetTableDefinition == null)
					{
						inputMode = InputDeviceCommandStandard.InputMode.Input;
					}
					else
					{
						inputMode = InputDeviceCommandStandard.InputMode.InputPreset;
					}
				}
				else
				{
					// TextUseage decides between a default value and a fixed value; usage types
					// not listed behave like Default.
					switch (field.TextUseage)
					{
					case TextUseageTypes.Default:
						if (field.PresetTableDefinition == null)
						{
							inputMode = InputDeviceCommandStandard.InputMode.InputDefault;
						}
						else
						{
							inputMode = InputDeviceCommandStandard.InputMode.InputPreset;
						}
						break;
					case TextUseageTypes.Fixed:
						// Compares the byte length of the default text in the printer encoding
						// with the field Length. With Length 5, a 3-byte text chooses InputFix,
						// while 5 or more bytes means the text fills the field and Fix is chosen.
						int s = this.PrinterInfo.Encoding.GetByteCount(editField.Text);
						if (s < field.Length)
						{
							if (field.PresetTableDefinition == null)
							{
								inputMode = InputDeviceCommandStandard.InputMode.InputFix;
							}
							else
							{
								inputMode = InputDeviceCommandStandard.InputMode.InputFixPreset;
							}
						}
						else
						{
							if (field.PresetTableDefinition == null)
							{
								inputMode = InputDeviceCommandStandard.InputMode.Fix;
							}
							else
							{
								inputMode = InputDeviceCommandStandard.InputMode.FixPreset;
							}
						}
						break;
					default:
						if (field.PresetTableDefinition == null)
						{
							inputMode = InputDeviceCommandStandard.InputMode.InputDefault;
						}
						else
						{
							inputMode = InputDeviceCommandStandard.InputMode.InputPreset;
						}
						break;
					}
				}
				break;
			// With join set (the top-level call), the whole join is built by
			// BuildExtendedCommandJoinFields. With join false (a component inside a join), a copy
			// mode is chosen from the enabled joins.
			case DataTypes.Joined:
				if (join)
				{
					bool r = this.BuildExtendedCommandJoinFields(field, displayMode);
					return r;
				}
				else
				{
					// The most specific combination wins: all three gives Copy123, then the pairs,
					// then the singles. For example, joins 1 and 3 give Copy13. With no join
					// enabled, code 40122 is recorded.
					if (field.Join1Enabled && field.Join2Enabled && field.Join3Enabled)
					{
						inputMode = InputDeviceCommandStandard.InputMode.Copy123;
					}
					else if (field.Join1Enabled && field.Join2Enabled)
					{
						inputMode = InputDeviceCommandStandard.InputMode.Copy12;
					}
					else if (field.Join1Enabled && field.Join3Enabled)
					{
						inputMode = InputDeviceCommandStandard.InputMode.Copy13;
					}
					else if (field.Join2Enabled && field.Join3Enabled)
					{
						inputMode = InputDeviceCommandStandard.InputMode.Copy23;
					}
					else if (field.Join1Enabled)
					{
						inputMode = InputDeviceCommandStandard.InputMode.Copy1;
					}
					else if (field.Join2Enabled)
					{
						inputMode = InputDeviceCommandStandard.InputMode.Copy2;
					}
					else if (field.Join3Enabled)
					{
						inputMode = InputDeviceCommandStandard.InputMode.Copy3;
					}
					else
					{
						this.mlistBuildStatus.Add(new BuildStatus(40122, field, ErrorMessage.CommandBuildErrorExCommand));
						return false;
					}
				}
				break;
			default:
				this.mlistBuildStatus.Add(new BuildStatus(40121, field, ErrorMessage.CommandBuildErrorExCommand));
				return false;
			}

			// The value is built during formatting only for a Fix-mode text item that allows
			// line-feed editing on the device.
			bool isLineFeedEditingOnDevice = (field as LayoutItemText)?.IsLineFeedEditingOnDevice == true;
			bool isAvailableBuildFieldValue = ((inputMode == InputDeviceCommandStandard.InputMode.Fix) && isLineFeedEditingOnDevice);

			string command;
			try
			{
				InputDeviceCommandStandard inputDeviceCommandStandard = this.InputDeviceInfo.CommandStandard;
				command = inputDeviceCommandStandard.FormatCommand(field, inputMode, isAvailableBuildFieldValue, this.mlistCommandExtends, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(40199, field, message));
				return false;
			}

			if (string.IsNullOrEmpty(command) == false)
			{
				// The InputFix modes reserve two empty owner entries just before the field's own
				// entry. A failed reservation is recorded as 40111, but the field entry is still
				// attempted.
				if (inputMode == InputDeviceCommandStandard.InputMode.InputFix || inputMode == InputDeviceCommandStandard.InputMode.InputFixPreset)
				{
					bool add = true;
					if (this.mlistCommandExtends.Add(string.Empty, FieldNode.Owner, string.Empty) == false) add = false;
					if (this.mlistCommandExtends.Add(string.Empty, FieldNode.Owner, string.Empty) == false) add = false;
					if (add == false)
					{
						this.mlistBuildStatus.Add(new BuildStatus(40111, field, ErrorMessage.CommandBuildErrorExCommand));
					}
				}
				// When Add returns false the field has no definition, so code 40111 is recorded
				// and the method fails.
				if (this.mlistCommandExtends.Add(field.Name, FieldNode.Owner, command) == false)
				{
					this.mlistBuildStatus.Add(new BuildStatus(40111, field, ErrorMessage.CommandBuildErrorExCommand));
					return false;
				}
				// A value command is set on the new entry for reference items, and also for fixed
				// Text fields on variable-label layouts that do not use a Windows font.
				if (field.IsReferenceFieldItem ||
					((field.DataType == DataTypes.Text) &&
					field.LayoutFinder.Settings.IsEnabledVariableLabel &&
					(field.FontType != FontTypes.WindowsFont)))
				{
					try
					{
						this.BuildExtendedCommandFieldValue(field, isAvailableBuildFieldValue);
					}
					catch (CommandFormatException error)
					{
						this.mlistBuildStatus.Add(error.BuildStatus);
						return false;
					}
					catch (Exception error)
					{
						string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
						this.mlistBuildStatus.Add(new BuildStatus(42199, field, message));
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Chooses a barcode input mode from the data type, table conversion, preset table, default
		/// text, fixed-length usage and whether scanner input is allowed. It then adds the
		/// definition plus any table-input child entry and reserved owner entry.
		/// </summary>
		protected bool BuildExtendedCommandBarcode(LayoutItemBarcode barcode, DisplayModeTypes displayMode, bool join)
		{
			InputDeviceCommandBarcode.InputMode inputMode;
			// Text and Input each split on TableConversion first. Reference is accepted only with
			// table conversion, and every other type records 40521.
			switch (barcode.DataType)
			{
			case DataTypes.Text:
				if (barcode.TableConversion)
				{
					if (barcode.PresetTableDefinition == null)
					{
						inputMode = InputDeviceCommandBarcode.InputMode.TableFix;
					}
					else
					{
						inputMode = InputDeviceCommandBarcode.InputMode.TableFixPreset;
					}
				}
				else
				{
					if (barcode.PresetTableDefinition == null)
					{
						inputMode = InputDeviceCommandBarcode.InputMode.Fix;
					}
					else
					{
						inputMode = InputDeviceCommandBarcode.InputMode.FixPreset;
					}
				}
				break;
			case DataTypes.Input:
				if (barcode.TableConversion)
				{
					if (barcode.PresetTableDefinition == null)
					{
						if (string.IsNullOrEmpty(barcode.Text))
						{
							inputMode = InputDeviceCommandBarcode.InputMode.TableInput;
						}
						else
						{
							inputMode = InputDeviceCommandBarcode.InputMode.TableInputDefault;
						}
					}
					else
					{
						inputMode = InputDeviceCommandBarcode.InputMode.TableInputPreset;
					}
				}
				else
				{
					// Uses the barcode's own Text, not an edit field. With Length 8, a fixed text
					// of 8 bytes or more chooses Fix; a shorter one falls through to an input
					// mode.
					int size = this.PrinterInfo.Encoding.GetByteCount(barcode.Text);
					if (barcode.TextUseage == TextUseageTypes.Fixed && size >= barcode.Length)
					{
						if (barcode.PresetTableDefinition == null)
						{
							inputMode = InputDeviceCommandBarcode.InputMode.Fix;
						}
						else
						{
							inputMode = InputDeviceCommandBarcode.InputMode.FixPreset;
						}
					}
					else
					{
						// Without scanner input, the keyboard-only modes are used.
						if (barcode.AllowScannerInput)
						{
							if (barcode.PresetTableDefinition == null)
							{
								inputMode = InputDeviceCommandBarcode.InputMode.Input;
							}
							else
							{
								inputMode = InputDeviceCommandBarcode.InputMode.InputPreset;
							}
						}
						else
						{
							if (barcode.PresetTableDefinition == null)
							{
								inputMode = InputDeviceCommandBarcode.InputMode.InputKeybordOnly;
							}
							else
							{
								inputMode = InputDeviceCommandBarcode.InputMode.InputPresetKeybordOnly;
							}
						}
					}
				}
				break;
			case DataTypes.Joined:
				if (join)
				{
					bool r = this.BuildExtendedCommandJoinFields(barcode, displayMode);
					return r;
				}
				else
				{
					if (barcode.Join1Enabled && barcode.Join2Enabled && barcode.Join3Enabled)
					{
						inputMode = InputDeviceCommandBarcode.InputMode.Copy123;
					}
					else if (barcode.Join1Enabled && barcode.Join2Enabled)
					{
						inputMode = InputDeviceCommandBarcode.InputMode.Copy12;
					}
					else if (barcode.Join1Enabled && barcode.Join3Enabled)
					{
						inputMode = InputDeviceCommandBarcode.InputMode.Copy13;
					}
					else if (barcode.Join2Enabled && barcode.Join3Enabled)
					{
						inputMode = InputDeviceCommandBarcode.InputMode.Copy23;
					}
					else if (barcode.Join1Enabled)
					{
						inputMode = InputDeviceCommandBarcode.InputMode.Copy1;
					}
					else if (barcode.Join2Enabled)
					{
						inputMode = InputDeviceCommandBarcode.InputMode.Copy2;
					}
					else if (barcode.Join3Enabled)
					{
						inputMode = InputDeviceCommandBarcode.InputMode.Copy3;
					}
					else
					{
						this.mlistBuildStatus.Add(new BuildStatus(40522, barcode, ErrorMessage.CommandBuildErrorExCommand));
						return false;
					}
				}
				break;
			case DataTypes.Reference:
				if (barcode.TableConversion)
				{
					inputMode = InputDeviceCommandBarcode.InputMode.TableCopy;
				}
				else
				{
					this.mlistBuildStatus.Add(new BuildStatus(40521, barcode, ErrorMessage.CommandBuildErrorExCommand));
					return false;
				}
				break;
			default:
				this.mlistBuildStatus.Add(new BuildStatus(40521, barcode, ErrorMessage.CommandBuildErrorExCommand));
				return false;
			}

			string command;
			try
			{
				InputDeviceCommandBarcode inputDeviceCommandBarcode = this.InputDeviceInfo.CommandBarcode;
				command = inputDeviceCommandBarcode.FormatCommand(barcode, inputMode, this.mlistCommandExtends, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(40599, barcode, message));
				return false;
			}

			// For Text barcodes the table-input child entry is added before the owner entry, and
			// even when the command is empty. For Input barcodes it is added after the owner entry
			// and only when a command exists.
			LayoutItemTableInput tableInput = barcode.SubItemTableInput;
			if (tableInput != null && barcode.DataType == DataTypes.Text)
			{
				if (this.mlistCommandExtends.Add(tableInput.Name, FieldNode.Child, string.Empty) == false)
				{
					this.mlistBuildStatus.Add(new BuildStatus(40511, barcode, ErrorMessage.CommandBuildErrorExCommand));
					return false;
				}
			}

			// Table-converted barcodes reserve an empty owner entry ahead of their own definition.
			if (barcode.TableConversion)
			{
				if (this.mlistCommandExtends.Add(string.Empty, FieldNode.Owner, string.Empty) == false)
				{
					this.mlistBuildStatus.Add(new BuildStatus(40511, barcode, ErrorMessage.CommandBuildErrorExCommand));
					return false;
				}
			}

			{
				// The owner entry exists only when the formatter returned text; SetCommand in
				// BuildExtendedCommandFieldValue needs it to be there.
				if (string.IsNullOrEmpty(command) == false)
				{
					if (this.mlistCommandExtends.Add(barcode.Name, FieldNode.Owner, command) == false)
					{
						this.mlistBuildStatus.Add(new BuildStatus(40511, barcode, ErrorMessage.CommandBuildErrorExCommand));
						return false;
					}
					if (barcode.IsReferenceFieldItem)
					{
						try
						{
							this.BuildExtendedCommandFieldValue(barcode, false);
						}
						catch (CommandFormatException error)
						{
							this.mlistBuildStatus.Add(error.BuildStatus);
							return false;
						}
						catch (Exception error)
						{
							string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
							this.mlistBuildStatus.Add(new BuildStatus(42199, barcode, message));
							return false;
						}
					}
					if (tableInput != null)
					{
						if (barcode.DataType == DataTypes.Input)
						{
							if (this.mlistCommandExtends.Add(tableInput.Name, FieldNode.Child, string.Empty) == false)
							{
								this.mlistBuildStatus.Add(new BuildStatus(40511, barcode, ErrorMessage.CommandBuildErrorExCommand));
								return false;
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Chooses a price input mode, adds the definition and, for reference items, its value. It
		/// then adds a child entry for each of the up to four calculation-result sub items, in
		/// order 1 to 4. Reference data always maps to Copy1.
		/// </summary>
		protected bool BuildExtendedCommandPrice(LayoutItemPrice price)
		{
			InputDeviceCommandPrice.InputMode inputMode;
			// Input prices without a preset use the ExCommand edit text to choose between Input
			// and InputDefault.
			switch (price.DataType)
			{
			case DataTypes.Text:
				if (price.PresetTableDefinition == null)
				{
					inputMode = InputDeviceCommandPrice.InputMode.Fix;
				}
				else
				{
					inputMode = InputDeviceCommandPrice.InputMode.FixPreset;
				}
				break;
			case DataTypes.Input:
				if (price.PresetTableDefinition == null)
				{
					EditField editField = price.GetEditField(LayoutItem.EditMode.ExCommand);
					if (string.IsNullOrEmpty(editField.Text))
					{
						inputMode = InputDeviceCommandPrice.InputMode.Input;
					}
					else
					{
						inputMode = InputDeviceCommandPrice.InputMode.InputDefault;
					}
				}
				else
				{
					inputMode = InputDeviceCommandPrice.InputMode.InputPreset;
				}
				break;
			case DataTypes.Reference:
				inputMode = InputDeviceCommandPrice.InputMode.Copy1;
				break;
			default:
				this.mlistBuildStatus.Add(new BuildStatus(40421, price, ErrorMessage.CommandBuildErrorExCommand));
				return false;
			}

			string command;
			try
			{
				InputDeviceCommandPrice inputDeviceCommandPrice = this.InputDeviceInfo.CommandPrice;
				command = inputDeviceCommandPrice.FormatCommand(price, inputMode, this.mlistCommandExtends, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(40499, price, message));
				return false;
			}

			{
				if (string.IsNullOrEmpty(command) == false)
				{
					if (this.mlistCommandExtends.Add(price.Name, FieldNode.Owner, command) == false)
					{
						this.mlistBuildStatus.Add(new BuildStatus(40411, price, ErrorMessage.CommandBuildErrorExCommand));
						return false;
					}
					if (price.IsReferenceFieldItem)
					{
						try
						{
							this.BuildExtendedCommandFieldValue(price, false);
						}
						catch (CommandFormatException error)
						{
							this.mlistBuildStatus.Add(error.BuildStatus);
							return false;
						}
						catch (Exception error)
						{
							string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
							this.mlistBuildStatus.Add(new BuildStatus(42199, price, message));
							return false;
						}
					}

					{
						// A calculation result that other items refer to is validated first with
						// CheckCalcSettings. A failure is recorded against the sub item itself
						// with code 40499.
						LayoutItemPriceCalcResult calcItem = price.SubItemPriceCalcResult1;
						if (calcItem != null)
						{
							if (calcItem.IsReferredTo)
							{
								try
								{
									EditPriceCalcResult.CheckCalcSettings(calcItem);
								}
								catch (Exception error)
								{
									string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
									this.mlistBuildStatus.Add(new BuildStatus(40499, calcItem, message));
									return false;
								}
							}
							// The child entry is added whether or not the result is referred to.
							if (this.mlistCommandExtends.Add(calcItem.Name, FieldNode.Child, string.Empty) == false)
							{
								this.mlistBuildStatus.Add(new BuildStatus(40411, price, ErrorMessage.CommandBuildErrorExCommand));
								return false;
							}
						}
					}
					{
						LayoutItemPriceCalcResult calcItem = price.SubItemPriceCalcResult2;
						if (calcItem != null)
						{
							if (calcItem.IsReferredTo)
							{
								try
								{
									EditPriceCalcResult.CheckCalcSettings(calcItem);
								}
								catch (Exception error)
								{
									string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
									this.mlistBuildStatus.Add(new BuildStatus(40499, calcItem, message));
									return false;
								}
							}
							if (this.mlistCommandExtends.Add(calcItem.Name, FieldNode.Child, string.Empty) == false)
							{
								this.mlistBuildStatus.Add(new BuildStatus(40411, price, ErrorMessage.CommandBuildErrorExCommand));
								return false;
							}
						}
					}
					{
						LayoutItemPriceCalcResult calcItem = price.SubItemPriceCalcResult3;
						if (calcItem != null)
						{
							if (calcItem.IsReferredTo)
							{
								try
								{
									EditPriceCalcResult.CheckCalcSettings(calcItem);
								}
								catch (Exception error)
								{
									string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
									this.mlistBuildStatus.Add(new BuildStatus(40499, calcItem, message));
									return false;
								}
							}
							if (this.mlistCommandExtends.Add(calcItem.Name, FieldNode.Child, string.Empty) == false)
							{
								this.mlistBuildStatus.Add(new BuildStatus(40411, price, ErrorMessage.CommandBuildErrorExCommand));
								return false;
							}
						}
					}
					{
						LayoutItemPriceCalcResult calcItem = price.SubItemPriceCalcResult4;
						if (calcItem != null)
						{
							if (calcItem.IsReferredTo)
							{
								try
								{
									EditPriceCalcResult.CheckCalcSettings(calcItem);
								}
								catch (Exception error)
								{
									string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
									this.mlistBuildStatus.Add(new BuildStatus(40499, calcItem, message));
									return false;
								}
							}
							if (this.mlistCommandExtends.Add(calcItem.Name, FieldNode.Child, string.Empty) == false)
							{
								this.mlistBuildStatus.Add(new BuildStatus(40411, price, ErrorMessage.CommandBuildErrorExCommand));
								return false;
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Chooses a date-time mode, formats the definition and receives from the formatter whether
		/// an add-value reference exists. It then adds the owner entry, any part-name entries and
		/// the add-value child entry. A preset table always means FixPreset, whatever the reference
		/// settings.
		/// </summary>
		protected bool BuildExtendedCommandDateTime(LayoutItemDateTime dateTime, DisplayModeTypes displayMode)
		{
			InputDeviceCommandDateTime.InputMode inputMode;
			if (dateTime.PresetTableDefinition == null)
			{
				// With an add-value field reference, Part gives CopyPart, while All and any other
				// value give CopyAll. Without one the mode is Fix.
				if (dateTime.AddValueFieldReference)
				{
					switch (dateTime.AddValueReferenceType)
					{
					case DateTimeAddValueReferenceTypes.All:
						inputMode = InputDeviceCommandDateTime.InputMode.CopyAll;
						break;
					case DateTimeAddValueReferenceTypes.Part:
						inputMode = InputDeviceCommandDateTime.InputMode.CopyPart;
						break;
					default:
						inputMode = InputDeviceCommandDateTime.InputMode.CopyAll;
						break;
					}
				}
				else
				{
					inputMode = InputDeviceCommandDateTime.InputMode.Fix;
				}
			}
			else
			{
				inputMode = InputDeviceCommandDateTime.InputMode.FixPreset;
			}

			string command;
			bool isAddValueReference;
			
			try
			{
				InputDeviceCommandDateTime inputDeviceCommandDateTime = this.InputDeviceInfo.CommandDateTime;
				// isAddValueReference is an out value from the formatter and decides the child
				// entry added at the end.
				command = inputDeviceCommandDateTime.FormatCommand(dateTime, inputMode, this.mlistCommandExtends, this.mBinaryCommandTable, displayMode, out isAddValueReference);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(40399, dateTime, message));
				return false;
			}

			// CopyPart reserves an empty owner entry ahead of the date-time's definition.
			if (inputMode == InputDeviceCommandDateTime.InputMode.CopyPart)
			{
				if (this.mlistCommandExtends.Add(string.Empty, FieldNode.Owner, string.Empty) == false)
				{
					this.mlistBuildStatus.Add(new BuildStatus(40511, dateTime, ErrorMessage.CommandBuildErrorExCommand));
					return false;
				}
			}
			{
				if (string.IsNullOrEmpty(command) == false)
				{
					if (this.mlistCommandExtends.Add(dateTime.Name, FieldNode.Owner, command) == false)
					{
						this.mlistBuildStatus.Add(new BuildStatus(40311, dateTime, ErrorMessage.CommandBuildErrorExCommand));
						return false;
					}
					if (dateTime.IsReferenceFieldItem)
					{
						try
						{
							this.BuildExtendedCommandFieldValue(dateTime, false);
						}
						catch (CommandFormatException error)
						{
							this.mlistBuildStatus.Add(error.BuildStatus);
							return false;
						}
						catch (Exception error)
						{
							string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
							this.mlistBuildStatus.Add(new BuildStatus(42199, dateTime, message));
							return false;
						}
					}
					// When other items may refer to date parts, all part names are added in one
					// AddArray call. Nothing is added when there are no parts.
					if (dateTime.AllowToRefer)
					{
						LayoutItemDateTimePart[] parts = dateTime.SubItemDateTimeParts;
						if (parts.Length > 0)
						{
							string[] partNames = new string[parts.Length];
							for (int pos = 0; pos < parts.Length; pos++)
							{
								partNames[pos] = parts[pos].Name;
							}
							if (this.mlistCommandExtends.AddArray(partNames) == false)
							{
								this.mlistBuildStatus.Add(new BuildStatus(40311, dateTime, ErrorMessage.CommandBuildErrorExCommand));
								return false;
							}
						}
					}
					// The child entry uses the additional-value sub item's name when there is one,
					// and otherwise the date-time's own name.
					if (isAddValueReference)
					{
						LayoutItemDateTimeAdditionalValue additionalValue = dateTime.SubItemDateTimeAdditionalValue;
						if (additionalValue != null)
						{
							if (this.mlistCommandExtends.Add(additionalValue.Name, FieldNode.Child, string.Empty) == false)
							{
								this.mlistBuildStatus.Add(new BuildStatus(40611, dateTime, ErrorMessage.CommandBuildErrorExCommand));
								return false;
							}
						}
						else
						{
							if (this.mlistCommandExtends.Add(dateTime.Name, FieldNode.Child, string.Empty) == false)
							{
								this.mlistBuildStatus.Add(new BuildStatus(40311, dateTime, ErrorMessage.CommandBuildErrorExCommand));
								return false;
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Works like the barcode builder for items that use table conversion, with separate modes
		/// for graphic tables. The table-input child entry follows the same ordering rule: before
		/// the owner entry for Text, after it for Input.
		/// </summary>
		protected bool BuildExtendedCommandTable(LayoutItemField field, DisplayModeTypes displayMode)
		{
			// A missing project finder or table counts as a non-graphic table.
			ProjectTable projectTable = field.ProjectFinder?.GetProjectTable(field.TableNo);
			bool isGraphicTable = (projectTable == null) ? false : (projectTable.TableType == TableTypes.Graphic);

			InputDeviceCommandTable.InputMode inputMode;
			// Presets override the graphic-table choice for Text and Input. Reference always
			// copies field 1, in the graphic or the plain variant.
			switch (field.DataType)
			{
			case DataTypes.Text:
				if (field.PresetTableDefinition == null)
				{
					if (isGraphicTable)
					{
						inputMode = InputDeviceCommandTable.InputMode.FixGraphicTable;
					}
					else
					{
						inputMode = InputDeviceCommandTable.InputMode.Fix;
					}
				}
				else
				{
					inputMode = InputDeviceCommandTable.InputMode.FixPreset;
				}
				break;
			case DataTypes.Input:
				if (field.PresetTableDefinition == null)
				{
					// The empty-text test uses the field's own Text, not an edit field.
					if (string.IsNullOrEmpty(field.Text))
					{
						if (isGraphicTable)
						{
							inputMode = InputDeviceCommandTable.InputMode.InputGraphicTable;
						}
						else
						{
							inputMode = InputDeviceCommandTable.InputMode.Input;
						}
					}
					else
					{
						if (isGraphicTable)
						{
							inputMode = InputDeviceCommandTable.InputMode.InputDefaultGraphicTable;
						}
						else
						{
							inputMode = InputDeviceCommandTable.InputMode.InputDefault;
						}
					}
				}
				else
				{
					inputMode = InputDeviceCommandTable.InputMode.InputPreset;
				}
				break;
			case DataTypes.Reference:
				if (isGraphicTable)
				{
					inputMode = InputDeviceCommandTable.InputMode.Copy1GraphicTable;
				}
				else
				{
					inputMode = InputDeviceCommandTable.InputMode.Copy1;
				}
				break;
			default:
				this.mlistBuildStatus.Add(new BuildStatus(40621, field, ErrorMessage.CommandBuildErrorExCommand));
				return false;
			}

			string command;
			try
			{
				InputDeviceCommandTable inputDeviceCommandTable = this.InputDeviceInfo.CommandTable;
				command = inputDeviceCommandTable.FormatCommand(field, inputMode, displayMode, this.mlistCommandExtends, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(40699, field, message));
				return false;
			}

			// As in the barcode builder, Text items get the child entry before the owner entry
			// even when no command was produced.
			LayoutItemTableInput tableInput = field.SubItemTableInput;
			if (tableInput != null && field.DataType == DataTypes.Text)
			{
				if (this.mlistCommandExtends.Add(tableInput.Name, FieldNode.Child, string.Empty) == false)
				{
					this.mlistBuildStatus.Add(new BuildStatus(40611, field, ErrorMessage.CommandBuildErrorExCommand));
					return false;
				}
			}

			{
				if (string.IsNullOrEmpty(command) == false)
				{
					if (this.mlistCommandExtends.Add(field.Name, FieldNode.Owner, command) == false)
					{
						this.mlistBuildStatus.Add(new BuildStatus(40611, field, ErrorMessage.CommandBuildErrorExCommand));
						return false;
					}
					if (field.IsReferenceFieldItem)
					{
						try
						{
							this.BuildExtendedCommandFieldValue(field, false);
						}
						catch (CommandFormatException error)
						{
							this.mlistBuildStatus.Add(error.BuildStatus);
							return false;
						}
						catch (Exception error)
						{
							string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
							this.mlistBuildStatus.Add(new BuildStatus(42199, field, message));
							return false;
						}
					}
					if (tableInput != null)
					{
						if (field.DataType == DataTypes.Input)
						{
							if (this.mlistCommandExtends.Add(tableInput.Name, FieldNode.Child, string.Empty) == false)
							{
								this.mlistBuildStatus.Add(new BuildStatus(40611, field, ErrorMessage.CommandBuildErrorExCommand));
								return false;
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Sequence items support Text, Input and one kind of join: join 1 set to a field copy. Any
		/// other join records 40922, and any other type 40921.
		/// </summary>
		protected bool BuildExtendedCommandSequence(LayoutItemSequence sequence)
		{
			InputDeviceCommandSequence.InputMode inputMode;
			switch (sequence.DataType)
			{
			case DataTypes.Text:
				if (sequence.PresetTableDefinition == null)
				{
					inputMode = InputDeviceCommandSequence.InputMode.Fix;
				}
				else
				{
					inputMode = InputDeviceCommandSequence.InputMode.FixPreset;
				}
				break;
			case DataTypes.Input:
				if (sequence.PresetTableDefinition == null)
				{
					EditField editField = sequence.GetEditField(LayoutItem.EditMode.ExCommand);
					if (string.IsNullOrEmpty(editField.Text))
					{
						inputMode = InputDeviceCommandSequence.InputMode.Input;
					}
					else
					{
						inputMode = InputDeviceCommandSequence.InputMode.InputDefault;
					}
				}
				else
				{
					inputMode = InputDeviceCommandSequence.InputMode.InputPreset;
				}
				break;
			case DataTypes.Joined:
				// Only join 1 with FieldCopy or FieldCopyUserDefinition is accepted; joins 2 and 3
				// are ignored.
				if (sequence.Join1Enabled && (sequence.Join1JoinType == JoinTypes.FieldCopy || sequence.Join1JoinType == JoinTypes.FieldCopyUserDefinition))
				{
					inputMode = InputDeviceCommandSequence.InputMode.Copy1;
				}
				else
				{
					this.mlistBuildStatus.Add(new BuildStatus(40922, sequence, ErrorMessage.CommandBuildErrorExCommand));
					return false;
				}
				break;
			default:
				this.mlistBuildStatus.Add(new BuildStatus(40921, sequence, ErrorMessage.CommandBuildErrorExCommand));
				return false;
			}

			string command;
			try
			{
				InputDeviceCommandSequence inputDeviceCommandSequence = this.InputDeviceInfo.CommandSequence;
				command = inputDeviceCommandSequence.FormatCommand(sequence, inputMode, this.mlistCommandExtends, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(40999, sequence, message));
				return false;
			}

			{
				if (string.IsNullOrEmpty(command) == false)
				{
					if (this.mlistCommandExtends.Add(sequence.Name, FieldNode.Owner, command) == false)
					{
						this.mlistBuildStatus.Add(new BuildStatus(40911, sequence, ErrorMessage.CommandBuildErrorExCommand));
						return false;
					}
					if (sequence.IsReferenceFieldItem)
					{
						try
						{
							this.BuildExtendedCommandFieldValue(sequence, false);
						}
						catch (CommandFormatException error)
						{
							this.mlistBuildStatus.Add(error.BuildStatus);
							return false;
						}
						catch (Exception error)
						{
							string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
							this.mlistBuildStatus.Add(new BuildStatus(42199, sequence, message));
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Preset-number, preset-name and printer-number items are told apart by their class, not
		/// by a data type. Any other class records 41221.
		/// </summary>
		protected bool BuildExtendedCommandPreset(LayoutItemField field)
		{
			InputDeviceCommandPreset.InputMode inputMode;
			if (field is LayoutItemPresetNo)
			{
				inputMode = InputDeviceCommandPreset.InputMode.PresetNo;
			}
			else if (field is LayoutItemPresetName)
			{
				inputMode = InputDeviceCommandPreset.InputMode.PresetName;
			}
			else if (field is LayoutItemPrinterNo)
			{
				inputMode = InputDeviceCommandPreset.InputMode.PrinterNo;
			}
			else
			{
				this.mlistBuildStatus.Add(new BuildStatus(41221, field, ErrorMessage.CommandBuildErrorExCommand));
				return false;
			}

			string command;
			try
			{
				InputDeviceCommandPreset inputDeviceCommandPreset = this.InputDeviceInfo.CommandPreset;
				command = inputDeviceCommandPreset.FormatCommand(field, inputMode, this.mlistCommandExtends, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(41299, field, message));
				return false;
			}

			{
				if (string.IsNullOrEmpty(command) == false)
				{
					if (this.mlistCommandExtends.Add(field.Name, FieldNode.Owner, command) == false)
					{
						this.mlistBuildStatus.Add(new BuildStatus(41211, field, ErrorMessage.CommandBuildErrorExCommand));
						return false;
					}
					if (field.IsReferenceFieldItem)
					{
						try
						{
							this.BuildExtendedCommandFieldValue(field, false);
						}
						catch (CommandFormatException error)
						{
							this.mlistBuildStatus.Add(error.BuildStatus);
							return false;
						}
						catch (Exception error)
						{
							string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
							this.mlistBuildStatus.Add(new BuildStatus(42199, field, message));
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// The graphic mode follows the precision priority: Size gives FixedSize and Zoom gives
		/// VariableSize. Other values record 41321.
		/// </summary>
		protected bool BuildExtendedCommandGraphic(LayoutItemGraphic graphic)
		{
			InputDeviceCommandGraphic.GraphicMode graphicMode;
			switch (graphic.PrecisionPriority)
			{
			case PrecisionPriorityTypes.Size:
				graphicMode = InputDeviceCommandGraphic.GraphicMode.FixedSize;
				break;
			case PrecisionPriorityTypes.Zoom:
				graphicMode = InputDeviceCommandGraphic.GraphicMode.VariableSize;
				break;
			default:
				this.mlistBuildStatus.Add(new BuildStatus(41321, graphic, ErrorMessage.CommandBuildErrorExCommand));
				return false;
			}

			string command;
			try
			{
				InputDeviceCommandGraphic inputDeviceCommandGraphic = this.InputDeviceInfo.CommandGraphic;
				command = inputDeviceCommandGraphic.FormatCommand(graphic, graphicMode, this.mlistCommandExtends, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(41399, graphic, message));
				return false;
			}

			{
				if (string.IsNullOrEmpty(command) == false)
				{
					if (this.mlistCommandExtends.Add(graphic.Name, FieldNode.Owner, command) == false)
					{
						this.mlistBuildStatus.Add(new BuildStatus(41311, graphic, ErrorMessage.CommandBuildErrorExCommand));
						return false;
					}
					if (graphic.IsReferenceFieldItem)
					{
						try
						{
							this.BuildExtendedCommandFieldValue(graphic, false);
						}
						catch (CommandFormatException error)
						{
							this.mlistBuildStatus.Add(error.BuildStatus);
							return false;
						}
						catch (Exception error)
						{
							string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
							this.mlistBuildStatus.Add(new BuildStatus(42199, graphic, message));
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Binary data items are always fixed unless joined; the join handling is the same as in
		/// BuildExtendedCommandStandard.
		/// </summary>
		protected bool BuildExtendedCommandBinaryData(LayoutItemField field, DisplayModeTypes displayMode, bool join)
		{
			InputDeviceCommandBinary.InputMode inputMode;
			switch (field.DataType)
			{
			case DataTypes.Text:
			case DataTypes.BinaryData:
				inputMode = InputDeviceCommandBinary.InputMode.Fix;
				break;
			case DataTypes.Joined:
				if (join)
				{
					bool r = this.BuildExtendedCommandJoinFields(field, displayMode);
					return r;
				}
				else
				{
					if (field.Join1Enabled && field.Join2Enabled && field.Join3Enabled)
					{
						inputMode = InputDeviceCommandBinary.InputMode.Copy123;
					}
					else if (field.Join1Enabled && field.Join2Enabled)
					{
						inputMode = InputDeviceCommandBinary.InputMode.Copy12;
					}
					else if (field.Join1Enabled && field.Join3Enabled)
					{
						inputMode = InputDeviceCommandBinary.InputMode.Copy13;
					}
					else if (field.Join2Enabled && field.Join3Enabled)
					{
						inputMode = InputDeviceCommandBinary.InputMode.Copy23;
					}
					else if (field.Join1Enabled)
					{
						inputMode = InputDeviceCommandBinary.InputMode.Copy1;
					}
					else if (field.Join2Enabled)
					{
						inputMode = InputDeviceCommandBinary.InputMode.Copy2;
					}
					else if (field.Join3Enabled)
					{
						inputMode = InputDeviceCommandBinary.InputMode.Copy3;
					}
					else
					{
						this.mlistBuildStatus.Add(new BuildStatus(41422, field, ErrorMessage.CommandBuildErrorExCommand));
						return false;
					}
				}
				break;
			default:
				this.mlistBuildStatus.Add(new BuildStatus(41421, field, ErrorMessage.CommandBuildErrorExCommand));
				return false;
			}

			string command;
			try
			{
				InputDeviceCommandBinary inputDeviceCommandBinary = this.InputDeviceInfo.CommandBinary;
				command = inputDeviceCommandBinary.FormatCommand(field, inputMode, this.mlistCommandExtends, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(41499, field, message));
				return false;
			}

			{
				if (string.IsNullOrEmpty(command) == false)
				{
					if (this.mlistCommandExtends.Add(field.Name, FieldNode.Owner, command) == false)
					{
						this.mlistBuildStatus.Add(new BuildStatus(41411, field, ErrorMessage.CommandBuildErrorExCommand));
						return false;
					}
					if (field.IsReferenceFieldItem)
					{
						try
						{
							this.BuildExtendedCommandFieldValue(field, false);
						}
						catch (CommandFormatException error)
						{
							this.mlistBuildStatus.Add(error.BuildStatus);
							return false;
						}
						catch (Exception error)
						{
							string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
							this.mlistBuildStatus.Add(new BuildStatus(42199, field, message));
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Print quantity defaults to Input. Only when the item's input device enables the quantity
		/// edit menu is the mode taken from the data type, and the expansion formatter used instead
		/// of the plain one.
		/// </summary>
		protected bool BuildExtendedCommandPrintQuantity(LayoutItemPrintQuantity printQuantity)
		{
			InputDeviceCommandQuantity.InputMode inputMode = InputDeviceCommandQuantity.InputMode.Input;
			// The flag is read from the item's own InputDeviceInfo, while the formatters below
			// come from this builder's InputDeviceInfo.
			bool extension = printQuantity.InputDeviceInfo.FormatInfo.EnablePrintQuantityEditMenu;
			if (extension)
			{
				PresetTableDefinition presetTableDefinition = printQuantity.PresetTableDefinition;
				switch (printQuantity.DataType)
				{
					case DataTypes.Text:
						if (presetTableDefinition == null)
						{
							inputMode = InputDeviceCommandQuantity.InputMode.Fix;
						}
						else
						{
							inputMode = InputDeviceCommandQuantity.InputMode.FixPreset;
						}
						break;
					case DataTypes.Input:
						if (presetTableDefinition == null)
						{
							inputMode = InputDeviceCommandQuantity.InputMode.Input;
						}
						else
						{
							inputMode = InputDeviceCommandQuantity.InputMode.InputPreset;
						}
						break;
					case DataTypes.Joined:
						inputMode = InputDeviceCommandQuantity.InputMode.Copy1;
						break;
					default:
						this.mlistBuildStatus.Add(new BuildStatus(40121, printQuantity, ErrorMessage.CommandBuildErrorExCommand));
						return false;
				}
			}

			string command;
			try
			{
				InputDeviceCommandQuantity quantity;
				// The same flag is passed to the formatter as its last argument.
				if (extension)
				{
					quantity = InputDeviceInfo.CommandExpansionQuantity;
				}
				else
				{
					quantity = InputDeviceInfo.CommandQuantity;
				}
				command = quantity.FormatCommand(printQuantity, this.mlistCommandExtends, this.mBinaryCommandTable, inputMode, extension);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(40899, printQuantity, message));
				return false;
			}

			{
				if (string.IsNullOrEmpty(command) == false)
				{
					if (this.mlistCommandExtends.Add(printQuantity.Name, FieldNode.Owner, command) == false)
					{
						this.mlistBuildStatus.Add(new BuildStatus(40811, printQuantity, ErrorMessage.CommandBuildErrorExCommand));
						return false;
					}
					if (printQuantity.IsReferenceFieldItem)
					{
						try
						{
							this.BuildExtendedCommandFieldValue(printQuantity, false);
						}
						catch (CommandFormatException error)
						{
							this.mlistBuildStatus.Add(error.BuildStatus);
							return false;
						}
						catch (Exception error)
						{
							string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
							this.mlistBuildStatus.Add(new BuildStatus(42199, printQuantity, message));
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Scan-data-set fields have no mode choice; the formatter receives the item directly.
		/// </summary>
		protected bool BuildExtendedCommandScanDataSetField(LayoutItemScanDataSetField scanDataSetField)
		{
			string command;
			try
			{
				InputDeviceCommandScanDataSetField inputDeviceScanDataSetField = this.InputDeviceInfo.CommandScanDataSetField;
				command = inputDeviceScanDataSetField.FormatCommand(scanDataSetField, this.mlistCommandExtends, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(42299, scanDataSetField, message));
				return false;
			}

			{
				if (string.IsNullOrEmpty(command) == false)
				{
					if (this.mlistCommandExtends.Add(scanDataSetField.Name, FieldNode.Owner, command) == false)
					{
						this.mlistBuildStatus.Add(new BuildStatus(42211, scanDataSetField, ErrorMessage.CommandBuildErrorExCommand));
						return false;
					}
					if (scanDataSetField.IsReferenceFieldItem)
					{
						try
						{
							this.BuildExtendedCommandFieldValue(scanDataSetField, false);
						}
						catch (CommandFormatException error)
						{
							this.mlistBuildStatus.Add(error.BuildStatus);
							return false;
						}
						catch (Exception error)
						{
							string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
							this.mlistBuildStatus.Add(new BuildStatus(42199, scanDataSetField, message));
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Only reference items get an entry, with FieldNode.Reference and an empty command, whose
		/// value is then set by BuildExtendedCommandFieldValue. Any other item returns true without
		/// adding anything.
		/// </summary>
		protected bool BuildExtendedCommandReference(LayoutItemField field)
		{
			try
			{
				if (field.IsReferenceFieldItem)
				{
					this.mlistCommandExtends.Add(field.Name, FieldNode.Reference, String.Empty);
					this.BuildExtendedCommandFieldValue(field, false);
				}
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(42199, field, message));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Validates the join, rebuilds its component list and builds each component with join
		/// false, so a component never re-enters this method. It stops at the first failing
		/// component.
		/// </summary>
		protected bool BuildExtendedCommandJoinFields(LayoutItemField field, DisplayModeTypes displayMode)
		{
			IList<LayoutItemField> items;

			try
			{
				// A validation or rebuild exception is recorded with its own message and code
				// 40222, without the usual prefix.
				EditField.CheckJoinItem(field);
				items = LayoutItemJoinField.RemakeJoinFields(field);
			}
			catch (Exception error)
			{
				mlistBuildStatus.Add(new BuildStatus(40222, field, error.Message));
				return false;
			}

			// A null component list is also a join error.
			if (items == null)
			{
				mlistBuildStatus.Add(new BuildStatus(40222, field, ErrorMessage.CommandBuildErrorExCommand));
				return false;
			}

			// The components are registered as additional items in the layout finder while they
			// are built, so that name lookups during formatting can see them.
			LayoutItemFinder layoutItemFinder = field.LayoutFinder;
			IList<LayoutItem> additionalItems = layoutItemFinder?.AddAdditionalItem(items.Cast<LayoutItem>().ToList());

			try
			{
				// The dispatch order matters: barcodes first, then command fields and joins
				// holding binary data as binary, then table-converted fields, and everything else
				// as standard fields.
				foreach (LayoutItemField item in items)
				{
					bool ok;

					if (item is LayoutItemBarcode)
					{
						ok = BuildExtendedCommandBarcode((LayoutItemBarcode)item, displayMode, false);
					}
					else if (item is LayoutItemCommandField)
					{
						ok = BuildExtendedCommandBinaryData(item, displayMode, false);
					}
					else if ((item is LayoutItemJoinField) && (item.DataType == DataTypes.BinaryData))
					{
						ok = BuildExtendedCommandBinaryData(item, displayMode, false);
					}
					else if (item.TableConversion)
					{
						ok = BuildExtendedCommandTable(item, displayMode);
					}
					else
					{
						ok = BuildExtendedCommandStandard(item, displayMode, false);
					}

					if (ok == false)
					{
						return false;
					}
				}
			}
			finally
			{
				// Runs on every exit path, including the early return and exceptions, so the
				// temporary items never stay in the finder.
				if (layoutItemFinder != null && additionalItems != null)
				{
					layoutItemFinder.RemoveAdditionalItem(additionalItems);
				}
			}

			return true;
		}



		/// <summary>
		/// Adds the print-history definition when the project asks for history output. Unavailable
		/// history items are removed from the layout's history object before validation, so the
		/// change persists on the cloned layout.
		/// </summary>
		protected bool BuildExtendedCommandPrintHistory()
		{
			if (this.mProjectLayout.ProjectFinder.PrintHistoryOutput == false)
			{
				return true;
			}

			string command;
			Layout layout = this.mProjectLayout.LayoutObjectForPreview;
			LayoutPrintHistory layoutPrintHistory = layout.GetPrintHistory();
			// Validation failures record code 41098 under the history name. Formatter failures
			// record 41099.
			layoutPrintHistory.RemoveAllUnavailableItems();
			try
			{
				layoutPrintHistory.Validate();
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(41098, layoutPrintHistory.Name, message));
				return false;
			}

			InputDeviceCommandHistories printHistory = this.InputDeviceInfo.CommandHistories;
			try
			{
				command = printHistory.FormatCommand(layoutPrintHistory, this.mlistCommandExtends, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(41099, layoutPrintHistory.Name, message));
				return false;
			}

			if (string.IsNullOrEmpty(command) == false)
			{
				// History has no item name, so it is added as an owner entry with an empty name.
				if (this.mlistCommandExtends.Add(String.Empty, FieldNode.Owner, command) == false)
				{
					this.mlistBuildStatus.Add(new BuildStatus(41011, layoutPrintHistory.Name, ErrorMessage.CommandBuildErrorExCommand));
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Adds the condition-table definition when the project asks for it. Unavailable rows are
		/// removed, the table is validated, and each row receives the current value of its field
		/// before formatting.
		/// </summary>
		protected bool BuildExtendedCommandConditionTable()
		{
			if (this.mProjectLayout.ProjectFinder.ConditionTableOutput == false)
			{
				return true;
			}

			string command;
			Layout layout = this.mProjectLayout.LayoutObjectForPreview;
			LayoutConditionTable table = layout.GetConditionTable();
			table.RemoveAllUnavailableItems();
			try
			{
				table.Validate();
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(41598, Language.DisplayString.ItemConditionTable, message));
				return false;
			}

			InputDeviceCommandConditionTable commandConditionTable = this.InputDeviceInfo.CommandConditionTable;
			// Each row takes the value of every layout item whose Name equals the row's field
			// name. With duplicate names, the last match in AllItems wins.
			foreach (LayoutConditionTableItem tableItem in table.Items)
			{
				foreach (LayoutItem item in layout.AllItems)
				{
					if (tableItem.FieldName.Equals(item.Name) == true)
					{
						tableItem.FieldValue = layout.GetFieldValue(item, (LayoutItemField)item, item.InputValue);
					}
				}
			}

			try
			{
				command = commandConditionTable.FormatCommand(table, this.mlistCommandExtends, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(41599, Language.DisplayString.ItemConditionTable, message));
				return false;
			}

			if (string.IsNullOrEmpty(command) == false)
			{
				if (this.mlistCommandExtends.Add(String.Empty, FieldNode.Owner, command) == false)
				{
					this.mlistBuildStatus.Add(new BuildStatus(41511, Language.DisplayString.ItemConditionTable, ErrorMessage.CommandBuildErrorExCommand));
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Adds a definition for the layout groups when the input device supports group output.
		/// With no items or no groups it returns true without an entry.
		/// </summary>
		protected bool BuildExtendedCommandLayoutGroup()
		{
			if (!this.InputDeviceInfo.FormatInfo.IsAvailableGroupOutput)
			{
				return true;
			}

			string command;
			Layout layout = this.mProjectLayout.LayoutObjectForPreview;

			InputDeviceCommandLayoutGroups commandLayoutGroups = this.InputDeviceInfo.CommandLayoutGroups;
			IList<LayoutGroup> layoutGroups = new List<LayoutGroup>();
			// Groups are read from the first item's finder, so a layout without items is treated
			// as having no groups.
			if (layout.AllItems.Count > 0)
			{
				layoutGroups = layout.AllItems[0].LayoutFinder.Groups;
			}

			if (layoutGroups.Count == 0)
			{
				return true;
			}

			try
			{
				command = commandLayoutGroups.FormatCommand(layoutGroups);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;				
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(41599, Language.DisplayString.ItemConditionTable, message));
				return false;
			}

			if (string.IsNullOrEmpty(command) == false)
			{
				if (this.mlistCommandExtends.Add(String.Empty, FieldNode.Owner, command) == false)
				{
					this.mlistBuildStatus.Add(new BuildStatus(41511, Language.DisplayString.ItemConditionTable, ErrorMessage.CommandBuildErrorExCommand));
					return false;
				}
			}

			return true;
		}


		/// <summary>
		/// Picks the value field type for an item, formats its value with the input device's field
		/// formatter and stores it on the item's existing owner entry, so callers must add that
		/// entry first. Errors are thrown rather than recorded; every caller catches them. The
		/// WithPrintItem variants are chosen when both print-item strings are non-empty.
		/// </summary>
		protected void BuildExtendedCommandFieldValue(LayoutItem layoutItem, bool unlimitedLength)
		{
			InputDeviceCommandField.FieldType fieldType;

			InputDeviceInfo inputDeviceInfo = layoutItem.InputDeviceInfo;
			string type = PrinterCommand.GetPrintItemName(layoutItem);
			string name = PrinterCommand.GetPrintItemType(layoutItem);
			// Both strings must be non-empty for the WithPrintItem variants, so their order does
			// not affect the choice.
			bool withPrintItem = (String.IsNullOrEmpty(type) == false) && (String.IsNullOrEmpty(name) == false);

			// Graphic items and graphic fields always use the graphic types, sequence or not.
			if (layoutItem is LayoutItemGraphicField || layoutItem is LayoutItemGraphic)
			{
				fieldType = withPrintItem ? PrinterCommands.InputDeviceCommandField.FieldType.GraphicWithPrintItem : PrinterCommands.InputDeviceCommandField.FieldType.Graphic;
			}
			else if (layoutItem is LayoutItemCommandField)
			{
				// Command fields are binary. The sequence variant is chosen when their
				// Command-mode edit field has sequence info.
				EditField editField = ((LayoutItemCommandField)layoutItem).GetEditField(LayoutItem.EditMode.Command);
				if (editField.SequenceInfo == null)
				{
					fieldType = withPrintItem ? PrinterCommands.InputDeviceCommandField.FieldType.BinaryWithPrintItem : PrinterCommands.InputDeviceCommandField.FieldType.Binary;
				}
				else
				{
					fieldType = withPrintItem ? InputDeviceCommandField.FieldType.SequenceBinaryWithPrintItem : PrinterCommands.InputDeviceCommandField.FieldType.SequenceBinary;
				}
			}
			else if (layoutItem is LayoutItemBarcode)
			{
				LayoutItemBarcode barcode = (LayoutItemBarcode)layoutItem;
				EditField editField = barcode.GetEditBarcode(LayoutItem.EditMode.Command);

				// Barcodes that allow joined binary data are treated as binary; all others as
				// text. Each has a sequence variant.
				if (barcode.IsAvailableJoinedBinaryData)
				{
					if (editField.SequenceInfo == null)
					{
						fieldType = withPrintItem ? PrinterCommands.InputDeviceCommandField.FieldType.BinaryWithPrintItem : PrinterCommands.InputDeviceCommandField.FieldType.Binary;
					}
					else
					{
						fieldType = withPrintItem ? InputDeviceCommandField.FieldType.SequenceBinaryWithPrintItem : PrinterCommands.InputDeviceCommandField.FieldType.SequenceBinary;
					}
				} 
				else
				{
					if (editField.SequenceInfo == null)
					{
						fieldType = withPrintItem ? PrinterCommands.InputDeviceCommandField.FieldType.TextWithPrintItem : PrinterCommands.InputDeviceCommandField.FieldType.Text;
					}
					else
					{
						fieldType = withPrintItem ? InputDeviceCommandField.FieldType.SequenceTextWithPrintItem : PrinterCommands.InputDeviceCommandField.FieldType.SequenceText;
					}
				}

			}
			else if (layoutItem is LayoutItemField)
			{
				LayoutItemField field = (LayoutItemField)layoutItem;
				EditField editField = field.GetEditField(LayoutItem.EditMode.Command);
				switch (field.FontType)
				{
				case FontTypes.WindowsFont:
					if (editField.SequenceInfo == null)
					{
						fieldType = withPrintItem ? PrinterCommands.InputDeviceCommandField.FieldType.FontDrawingWithPrintItem : PrinterCommands.InputDeviceCommandField.FieldType.FontDrawing;
					}
					else
					{
						fieldType = withPrintItem ? PrinterCommands.InputDeviceCommandField.FieldType.SequenceFontDrawingWithPrintItem : PrinterCommands.InputDeviceCommandField.FieldType.SequenceFontDrawing;
					}
					break;
				default:
					// A missing input device info means character wrap is treated as unavailable.
					bool isAvailableCharacterWrap = inputDeviceInfo?.ExtendedCommandInfo.IsAvailableCharacterWrap ?? false;
					if (editField.SequenceInfo == null)
					{
						// Any one of the checks below makes a non-sequence text item use wrapping:
						// device character wrap, scalable-font line-feed settings, the
						// compatibility text-editing flags, an outline font with that flag, or a
						// variable-label layout.
						bool isLineFeedable = false;
						if (layoutItem is LayoutItemText itemText)
						{
							isLineFeedable |= isAvailableCharacterWrap && (itemText.LineFeedType == LineFeedTypes.CharacterWrap);
							// The scalable-font check passes with auto line feed, a positive
							// CharsPerLine, or a non-empty LineFeedString.
							isLineFeedable |= itemText.IsScalableFont && (itemText.AutoLineFeed || (itemText.CharsPerLine > 0) || (!String.Equals(String.Empty, itemText.LineFeedString)));
							isLineFeedable |= itemText.IsEnabledTextEditingForLorveVelCompatibility && itemText.TextEditingForLorveVelCompatibility;
							isLineFeedable |= (itemText.IsOutlineFont && itemText.TextEditingForLorveVelCompatibility);
							isLineFeedable |= layoutItem.LayoutFinder.Settings.IsEnabledVariableLabel;
						}
						if (isLineFeedable)
						{
							fieldType = withPrintItem ? InputDeviceCommandField.FieldType.WrapTextWithPrintItem : InputDeviceCommandField.FieldType.WrapText;
						}
						else if (((layoutItem is LayoutItemBarcodeOcr) ||
									(layoutItem is LayoutItemDateTime) ||
									(layoutItem is LayoutItemSequence) ||
									(layoutItem is LayoutItemPrice)) &&
								(layoutItem.LayoutFinder.Settings.IsEnabledVariableLabel))
						{
							// On variable-label layouts, OCR text, date-time, sequence and price
							// items also use wrapping.
							fieldType = withPrintItem ? InputDeviceCommandField.FieldType.WrapTextWithPrintItem : InputDeviceCommandField.FieldType.WrapText;
						}
						else
						{
							fieldType = withPrintItem ? PrinterCommands.InputDeviceCommandField.FieldType.TextWithPrintItem : PrinterCommands.InputDeviceCommandField.FieldType.Text;
						}
					}
					else
					{
						// For sequence values, wrapping is used only for text items on devices
						// with character wrap.
						if ((layoutItem is LayoutItemText) && (isAvailableCharacterWrap))
						{
							fieldType = withPrintItem ? InputDeviceCommandField.FieldType.SequenceWrapTextWithPrintItem : InputDeviceCommandField.FieldType.SequenceWrapText;
						}
						else
						{
							fieldType = withPrintItem ? InputDeviceCommandField.FieldType.SequenceTextWithPrintItem : PrinterCommands.InputDeviceCommandField.FieldType.SequenceText;
						}
					}
					break;
				}
			}
			else
			{
				// Items that are not fields or graphics cannot carry a value, so code 42102 is
				// thrown to the caller's catch.
				int code = 42102;
				BuildStatus error = new BuildStatus(code, layoutItem, ErrorMessage.CommandBuildErrorExCommand);
				throw new CommandFormatException(error);
			}

			InputDeviceCommandField commandField = inputDeviceInfo.CommandField;
			if (layoutItem is LayoutItemBarcode)
			{
				LayoutItemBarcode barcode = (LayoutItemBarcode)layoutItem;

				// For barcodes the main value is stored first. A formatter result of null or empty
				// leaves the entry unchanged.
				string value = commandField.FormatCommand(layoutItem, fieldType, false, this.mlistCommandExtends, this.mBinaryCommandTable, this.mEmbeddedFonts);
				if (string.IsNullOrEmpty(value) == false)
				{
					this.mlistCommandExtends.SetCommand(layoutItem.Name, FieldNode.Owner, value);
				}

				// A second value, formatted with the third argument true, is stored as the OCR
				// command when the type is an extension OCR barcode or OCR is turned on.
				bool extensionOCR_Barcode = LayoutItemBarcode.IsExtensionOCRBarcode(barcode.BarcodeType);
				if (extensionOCR_Barcode || barcode.OCR)
				{
					string valueOcr = commandField.FormatCommand(layoutItem, fieldType, true, this.mlistCommandExtends, this.mBinaryCommandTable, this.mEmbeddedFonts);
					if (string.IsNullOrEmpty(valueOcr) == false)
					{
						this.mlistCommandExtends.SetCommandOCR(layoutItem.Name, FieldNode.Owner, valueOcr);
					}
				}
				// Barcodes that join without fill, and QR2 barcodes, also get a length command
				// from the Length field types.
				if ((barcode.IsAvailableJoinNotFill) || (barcode.BarcodeType == BarcodeTypes.QR2))
				{
					InputDeviceCommandField.FieldType fieldTypeLength;
					if (withPrintItem)
					{
						fieldTypeLength = PrinterCommands.InputDeviceCommandField.FieldType.LengthWithPrintItem;
					}
					else
					{
						fieldTypeLength = PrinterCommands.InputDeviceCommandField.FieldType.Length;
					}

					string valueOcr = commandField.FormatCommand(layoutItem, fieldTypeLength, false, this.mlistCommandExtends, this.mBinaryCommandTable, this.mEmbeddedFonts);
					if (string.IsNullOrEmpty(valueOcr) == false)
					{
						this.mlistCommandExtends.SetCommandLength(layoutItem.Name, FieldNode.Owner, valueOcr);
					}
				}
			}
			else if (layoutItem is LayoutItemBarcodeOcr)
			{
				// OCR text items are always formatted with the third argument true.
				string value = commandField.FormatCommand(layoutItem, fieldType, true, this.mlistCommandExtends, this.mBinaryCommandTable, this.mEmbeddedFonts);
				if (string.IsNullOrEmpty(value) == false)
				{
					this.mlistCommandExtends.SetCommand(layoutItem.Name, FieldNode.Owner, value);
				}
			}
			else if (layoutItem is LayoutItemPrintQuantity)
			{
				string value = commandField.FormatCommand(layoutItem, fieldType, false, this.mlistCommandExtends, this.mBinaryCommandTable, this.mEmbeddedFonts);
				if (string.IsNullOrEmpty(value) == false)
				{
					this.mlistCommandExtends.SetCommand(layoutItem.Name, FieldNode.Owner, value);
				}

				// When the device needs a print-quantity value command, a second value formatted
				// with true is stored as the quantity command. BuildCommandFooters later reads it.
				if (inputDeviceInfo.ExtendedCommandInfo.IsNecessaryPrintQuantityValueCommand)
				{
					string value2 = commandField.FormatCommand(layoutItem, fieldType, true, this.mlistCommandExtends, this.mBinaryCommandTable, this.mEmbeddedFonts);
					if (string.IsNullOrEmpty(value2) == false)
					{
						this.mlistCommandExtends.SetCommandQuantity(layoutItem.Name, FieldNode.Owner, value2);
					}
				}
			}
			else
			{
				// All other items pass unlimitedLength through, which is true only for the
				// Fix-mode standard-field case.
				string value = commandField.FormatCommand(layoutItem, fieldType, unlimitedLength, this.mlistCommandExtends, this.mBinaryCommandTable, this.mEmbeddedFonts);
				if (string.IsNullOrEmpty(value) == false)
				{
					this.mlistCommandExtends.SetCommand(layoutItem.Name, FieldNode.Owner, value);
				}
			}
		}

		/// <summary>
		/// Turns a three-line LCD definition into one command. It reads Lines[0] to Lines[2]
		/// directly, so the display must have at least three lines. With no line bound to a field,
		/// code 41121 is recorded.
		/// </summary>
		protected bool BuildExtendedCommandDisplay(LayoutInputDisplay inputDisplay)
		{
			InputDeviceCommandDisplay.DisplayMode displayMode;

			bool line1 = !String.IsNullOrEmpty(inputDisplay.Lines[0].FieldName);
			bool line2 = !String.IsNullOrEmpty(inputDisplay.Lines[1].FieldName);
			bool line3 = !String.IsNullOrEmpty(inputDisplay.Lines[2].FieldName);

			if ((line1 == false) && (line2 == false) && (line3 == false))
			{
				this.mlistBuildStatus.Add(new BuildStatus(41121, String.Empty, ErrorMessage.CommandBuildErrorExCommand));
				return false;
			}

			if ((line1 == true) && (line2 == true) && (line3 == true))
			{
				displayMode = InputDeviceCommandDisplay.DisplayMode.Display123;			
			}
			else if ((line1 == true) && (line2 == true))
			{
				displayMode = InputDeviceCommandDisplay.DisplayMode.Display12;			
			}
			else if ((line1 == true) && (line3 == true))
			{
				displayMode = InputDeviceCommandDisplay.DisplayMode.Display13;			
			}
			else if ((line2 == true) && (line3 == true))
			{
				displayMode = InputDeviceCommandDisplay.DisplayMode.Display23;			
			}
			else if ((line2 == true))
			{
				displayMode = InputDeviceCommandDisplay.DisplayMode.Display2;			
			}
			else if ((line3 == true))
			{
				displayMode = InputDeviceCommandDisplay.DisplayMode.Display3;			
			}
			else
			{
				displayMode = InputDeviceCommandDisplay.DisplayMode.Display1;			
			}

			string command;
			try
			{
				InputDeviceCommandDisplay inputDeviceCommandDisplay = this.InputDeviceInfo.CommandDisplay;
				command = inputDeviceCommandDisplay.FormatCommand(inputDisplay, displayMode, this.mlistCommandExtends, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(41199, String.Empty, message));
				return false;
			}

			{
				if (string.IsNullOrEmpty(command) == false)
				{
					// LCD commands are stored under FieldNode.LCD with an empty name.
					this.mlistCommandExtends.Add(String.Empty, FieldNode.LCD, command);
				}
			}
			return true;
		}

		/// <summary>
		/// Smart displays need no mode; the formatter works from the display object alone.
		/// </summary>
		protected bool BuildExtendedCommandSmartDisplay(LayoutInputSmartDisplay inputDisplay)
		{
			string command;
			try
			{
				InputDeviceCommandDisplay inputDeviceCommandDisplay = this.InputDeviceInfo.CommandDisplay;
				command = inputDeviceCommandDisplay.FormatCommand(inputDisplay, this.mlistCommandExtends, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorExCommand + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(41199, String.Empty, message));
				return false;
			}

			{
				if (string.IsNullOrEmpty(command) == false)
				{
					this.mlistCommandExtends.Add(String.Empty, FieldNode.LCD, command);
				}
			}
			return true;
		}

		/// <summary>
		/// Builds the body section. It groups user items by section, moves unpositioned command
		/// fields to the front, emits an intermediate I-mark command before each later section,
		/// sizes dependent items, filters by printability and label role, checks relative-position
		/// cycles on variable labels, and dispatches each item to its builder. A reverse command
		/// follows any reversed item.
		/// </summary>
		protected bool BuildCommandLayoutItems(bool extendedCommand, LayoutItem.EditMode editMode, int page, bool isBuildCommandAllItems, bool allCommandFields, bool isHeadLabel, bool isTailLabel ,int setPrintCount)
		{
			bool result = true;

			// The Before and After lists are cleared here as well, because this pass refills them
			// through BuildCommandLayoutItemCommandField.
			this.mPrintCommands.Clear();
			this.mlistBeforeHeaderCommandFields.Clear();
			this.mlistAfterFooterCommandFields.Clear();

			// Items already named in a status entry, for example from a failed field definition,
			// are skipped below.
			List<LayoutItem> items = new List<LayoutItem>();
			foreach (BuildStatus buildStatus in this.mlistBuildStatus)
			{
				LayoutItem item = buildStatus.Item;
				if (item != null)
				{
					items.Add(item);
				}
			}

			Layout layout = this.mProjectLayout.LayoutObjectForPreview;
			LayoutSettings settings = layout.Settings;
			List<LayoutItem>[] parsedItems;

			// The section sizing and clamping are the same as in
			// BuildEachSendTimingCommandFieldCommand.
			switch (settings.SheetType)
			{
			case SheetTypes.IntermediateImarkDivided2:
				parsedItems = new List<LayoutItem>[2];
				break;
			case SheetTypes.IntermediateImarkDivided3:
				parsedItems = new List<LayoutItem>[3];
				break;
			case SheetTypes.IntermediateImarkDivided4:
				parsedItems = new List<LayoutItem>[4];
				break;
			default:
				parsedItems = new List<LayoutItem>[1];
				break;
			}
			for (int pos = 0; pos < parsedItems.Length; pos++)
			{
				parsedItems[pos] = new List<LayoutItem>();
			}

			List<LayoutItem> userItems = new List<LayoutItem>(layout.UserItems);
			foreach (LayoutItem item in userItems)
			{
				int section = item.Section;
				if (section < 0)
				{
					parsedItems[0].Add(item);
				}
				else if (section >= parsedItems.Length)
				{
					parsedItems[parsedItems.Length - 1].Add(item);
				}
				else
				{
					parsedItems[section].Add(item);
				}
			}

			List<LayoutItem> addPosItems = new List<LayoutItem>();
			foreach (LayoutItem item in userItems)
			{
				// 位置指定のない送出コマンドはセクション0の先頭に移動
				LayoutItemCommandField command = item as LayoutItemCommandField;
				if (command == null) continue;
				// A command field stays in place only when it has a positive section and
				// AddPosition. Every other command field is moved to the start of section 0.
				if ((command.Section > 0) && (command.AddPosition == true)) continue;
				addPosItems.Add(item);
			}
			foreach (LayoutItem item in addPosItems)
			{
				foreach (List<LayoutItem> parsedItem in parsedItems)
				{
					parsedItem.Remove(item);
				}
				// Each moved field is inserted at index 0 in turn, so they end up in reverse
				// order: A then B becomes B, A at the front.
				parsedItems[0].Insert(0, item);
			}

			IList<LayoutItem> allItems = layout.AllItems;

			List<LayoutItem> buildedItems = new List<LayoutItem>();
			for (int section = 0; section < parsedItems.Length; section++)
			{
				// Sections after the first are each preceded by one intermediate I-mark command,
				// so a sheet divided in three gets two of them.
				if (section >= 1)
				{
					bool ok = this.BuildCommandIntermediateImark();
					result &= ok;
				}

				List<LayoutItem> sectionItems = parsedItems[section];
				foreach (LayoutItem layoutItem in sectionItems)
				{
					// SetSize runs once per item, with the items built so far and all items. The
					// items it returns are added to buildedItems too, so they are not sized again
					// when their own turn comes.
					bool add = buildedItems.Contains(layoutItem);
					if (add == false)
					{
						IList<LayoutItem> condItems = layoutItem.SetSize(buildedItems, allItems);
						buildedItems.Add(layoutItem);
						buildedItems.AddRange(condItems);
					}

					// Items are printed when the caller asks for all of them, or on variable-label
					// layouts in Command mode; otherwise IsPrintableItem decides.
					bool print;
					//  バリアブルの場合は全項目
					if (isBuildCommandAllItems)
					{
						print = true;
					}
					else if ((layoutItem.LayoutFinder.Settings.IsEnabledVariableLabel) && (editMode == LayoutItem.EditMode.Command))
					{
						print = true;
					}
					else
					{
						bool addSequenceItem = false;
						if (layoutItem is LayoutItemField layoutItemField)
						{
							// A field that includes a sequence item and is referenced by print
							// history is built even when it is not printable.
							addSequenceItem = layoutItemField.IsIncludeSequenceItem && layoutItemField.IsReferencedToPrintHistroy;
						}
						print = layoutItem.IsPrintableItem(editMode) || addSequenceItem;
					}

					// In test and dump modes the label role filters further. The head pass keeps
					// only head-label items, the tail pass only tail-label items, and body passes
					// drop both. With set printing, the body also keeps only items whose
					// SetPrintCount equals the set being built.
					if (editMode == LayoutItem.EditMode.TestPrint || editMode == LayoutItem.EditMode.DumpPrint)
					{
						if (isHeadLabel == true)
						{
							print &= layoutItem.HeadLabelItem;
						}
						else if (isTailLabel == true)
						{
							print &= layoutItem.TailLabelItem;
						}
						else if ((isHeadLabel == false) && (isTailLabel == false))
						{
							print &= ((layoutItem.HeadLabelItem == false) && (layoutItem.TailLabelItem == false));
							if (settings.IsSetPrint == true)
							{
								print &= layoutItem.SetPrintCount == setPrintCount;
							}
						}
					}

					bool isReferencedBuildError = items.Contains(layoutItem);
					if (isReferencedBuildError == false)
					{
						// On variable-label layouts, an item whose underlying-object chain is
						// circular records 42100, sets result false and is skipped entirely,
						// including its reverse command.
						if (settings.IsEnabledVariableLabel)
						{
							List<LayoutItem> underlyingObjectNames = new List<LayoutItem>();
							underlyingObjectNames.Add(layoutItem);
							if (LayoutItem.IsUseRelativePositionNotReferenceCircular(layoutItem.LayoutFinder.GetLayoutItem(layoutItem.UnderlyingObject), underlyingObjectNames))
							{

							}
							else
							{
								string message = string.Format(Language.ErrorMessage.UnderlyingObjectReferenceCircular, layoutItem.UnderlyingObject);
								this.mlistBuildStatus.Add(new BuildStatus(42100, layoutItem, message));
								result = false;
								continue;
							}
							// Frames also check their height reference, and lines their length
							// reference, in the same way.
							if (layoutItem is LayoutItemFrame frame)
							{
								underlyingObjectNames = new List<LayoutItem>();
								underlyingObjectNames.Add(frame);
								if (LayoutItem.IsUseRelativePositionNotReferenceCircular(frame.LayoutFinder.GetLayoutItem(frame.UnderlyingObjectHeight), underlyingObjectNames))
								{

								}
								else
								{
									string message = string.Format(Language.ErrorMessage.UnderlyingHeightOrLengthObjectReferenceCircular, frame.UnderlyingObjectHeight);
									this.mlistBuildStatus.Add(new BuildStatus(42100, layoutItem, message));
									result = false;
									continue;
								}
							}
							else if (layoutItem is LayoutItemLine line)
							{
								underlyingObjectNames = new List<LayoutItem>();
								underlyingObjectNames.Add(line);
								if (LayoutItem.IsUseRelativePositionNotReferenceCircular(line.LayoutFinder.GetLayoutItem(line.UnderlyingObjectLength), underlyingObjectNames))
								{

								}
								else
								{
									string message = string.Format(Language.ErrorMessage.UnderlyingHeightOrLengthObjectReferenceCircular, line.UnderlyingObjectLength);
									this.mlistBuildStatus.Add(new BuildStatus(42100, layoutItem, message));
									result = false;
									continue;
								}
							}
						}
					}

					// Items with an earlier error are never built, even when print is true.
					if (print && !isReferencedBuildError)
					{
						bool ok;

						// 文字
						if (layoutItem is LayoutItemText || layoutItem is LayoutItemPrice || layoutItem is LayoutItemDateTime || layoutItem is LayoutItemSequence)
						{
							ok = this.BuildCommandLayoutItemField(layoutItem as LayoutItemField, extendedCommand, editMode, page);
						}
						// バーコード
						else if (layoutItem is LayoutItemBarcode)
						{
							ok = this.BuildCommandLayoutItemBarcode(layoutItem as LayoutItemBarcode, extendedCommand, editMode, page);
						}
						// 画像
						else if (layoutItem is LayoutItemGraphicField)
						{
							ok = this.BuildCommandLayoutItemGraphicField(layoutItem as LayoutItemGraphicField, extendedCommand, editMode, page);
						}
						// 画像
						else if (layoutItem is LayoutItemGraphic)
						{
							ok = this.BuildCommandLayoutItemGraphic(layoutItem as LayoutItemGraphic, extendedCommand, editMode);
						}
						// 線
						else if (layoutItem is LayoutItemLine)
						{
							ok = this.BuildCommandLayoutItemLine(layoutItem as LayoutItemLine, editMode);
						}
						// 枠
						else if (layoutItem is LayoutItemFrame)
						{
							ok = this.BuildCommandLayoutItemFrame(layoutItem as LayoutItemFrame, editMode);
						}
						// 罫線
						else if (layoutItem is LayoutItemTable)
						{
							ok = this.BuildCommandLayoutItemTable(layoutItem as LayoutItemTable, editMode);
						}
						// 送出コマンド
						else if (layoutItem is LayoutItemCommandField)
						{
							// Before and After command fields are built only when allCommandFields
							// is set. Otherwise continue skips them, including any reverse.
							if ((layoutItem as LayoutItemCommandField).SendTiming != CommandFieldSendTimings.Data)
							{
								if (allCommandFields == false)
								{
									continue;
								}
							}
							ok = this.BuildCommandLayoutItemCommandField(layoutItem as LayoutItemCommandField, extendedCommand, editMode, page);
						}
						// コマンド
						else if (layoutItem is LayoutItemCommand)
						{
							ok = this.BuildCommandLayoutItemCommand(layoutItem as LayoutItemCommand, editMode);
						}
						// 予期しない項目
						else
						{
							// An item type with no builder records 50021.
							this.mlistBuildStatus.Add(new BuildStatus(50021, String.Empty, ErrorMessage.CommandBuildErrorBody));
							ok = false;
						}
						result &= ok;

						// The reverse command is added after the item's own commands, so it
						// follows them in mPrintCommands.
						if (layoutItem.Reverse == true)
						{
							ok = this.BuildCommandLayoutItemReverse(layoutItem, editMode);
							result &= ok;
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Builds a text-like field. For extended builds it first fetches the stored value command
		/// and an optional width-reduction command, then builds with the Windows-font or
		/// printer-font builder. A font type that is neither returns false without a status entry.
		/// </summary>
		protected bool BuildCommandLayoutItemField(LayoutItemField field, bool extendedCommand, LayoutItem.EditMode editMode, int page)
		{
			bool isEmbedding = field.Settings?.FontEmbedding == true;
			// True only for a Windows font without embedding. Such fields skip the stored-command
			// lookup even in extended builds.
			bool isEmbeddingWindowsFont = (isEmbedding == false) && (field.FontType == FontTypes.WindowsFont);

			string command;
			string widthReductionCommand;
			if ((extendedCommand == true) && (isEmbeddingWindowsFont == false))
			{
				// Search returns null when no definition exists, and then the field is built from
				// its own content.
				command = this.mlistCommandExtends.Search(field.Name, FieldNode.Owner)?.PopCommand;
				if ((field is LayoutItemText fieldText) && (fieldText.AutoWidthReduction == true))
				{
					InputDeviceCommandWidthReductionField widthReductionField = this.InputDeviceInfo?.CommanddWidthReductionField;
					if (widthReductionField == null)
					{
						widthReductionCommand = null;
					}
					else
					{
						// The width-reduction command is run through a temporary builder so that
						// AddCommand's XML expansion can be reused. That builder's chunks are
						// decoded back to a UTF-8 string, and the builder is then dropped.
						PrinterCommandBuilder printerCommandBuilder = new PrinterCommandBuilder(this.mProjectLayout, this.mEmbeddedFonts);
						string reductionCommand = widthReductionField.FormatCommand(fieldText);
						printerCommandBuilder.AddCommand(reductionCommand, CommandOutputFormatTypes.Xml, CommandTypes.Print, field, Encoding.UTF8);
						string outputReductionCommand = string.Empty;
						foreach (byte[] printerCommand in printerCommandBuilder.mCommands)
						{
							outputReductionCommand += Encoding.UTF8.GetString(printerCommand);
						}
						widthReductionCommand = outputReductionCommand;
					}
				}
				else
				{
					widthReductionCommand = null;
				}
				// For non-XML output the stored command is queued raw, just before the field's own
				// command. Both values are then cleared, so the font builder does not embed them.
				if (this.InputDeviceInfo.FormatInfo.OutputFormat != CommandOutputFormatTypes.Xml)
				{
					CommandItemPair pair = new CommandItemPair(command, field);
					this.mPrintCommands.Add(pair);
					command = null;
					widthReductionCommand = null;
				}
			}
			else
			{
				// In non-extended builds, auto width reduction is applied directly to the item's
				// outline width instead.
				if ((field is LayoutItemText fieldText) && (fieldText.AutoWidthReduction == true))
				{
					fieldText.PrinterFontOutlineWidth = fieldText.WidthReductionForFontSize(fieldText.PrinterFontOutlineWidth);
				}
				command = null;
				widthReductionCommand = null;
			}

			bool ret;
			switch (field.FontType)
			{
			case FontTypes.WindowsFont:
				ret = this.BuildCommandWindowsFont(field, extendedCommand, editMode, page, command);
				break;
			case FontTypes.PrinterFont:
				ret = this.BuildCommandPrinterFont(field, editMode, page, command, widthReductionCommand);
				break;
			default:
				ret = false;
				break;
			}

			return ret;
		}
			
		/// <summary>
		/// Builds a barcode from its stored value, OCR and length commands, dispatching
		/// two-dimensional types to their own builders. If the barcode succeeded and OCR is on, the
		/// human-readable text is then built like a text field from the OCR sub item's stored
		/// command.
		/// </summary>
		protected bool BuildCommandLayoutItemBarcode(LayoutItemBarcode barcode, bool extendedCommand, LayoutItem.EditMode editMode, int page)
		{
			string command;
			string commandOcr;
			string commandLength;
			if (extendedCommand)
			{
				ExtendedField extend = this.mlistCommandExtends.Search(barcode.Name, FieldNode.Owner);
				if (extend == null)
				{
					command = null;
					commandOcr = null;
					commandLength = null;
				}
				else
				{
					command = extend.PopCommand;
					commandOcr = extend.PopCommandOcr;
					// When no separate OCR value was stored, the main value is used for the OCR
					// text too.
					if (commandOcr == null)
					{
						commandOcr = command;
					}
					commandLength = extend.PopCommandLength;
				}

				// Non-XML output queues the raw value command first and clears all three, exactly
				// as for text fields.
				if (this.InputDeviceInfo.FormatInfo.OutputFormat != CommandOutputFormatTypes.Xml)
				{
					CommandItemPair pair = new CommandItemPair(command, barcode);
					this.mPrintCommands.Add(pair);
					command = null;
					commandOcr = null;
					commandLength = null;
				}
			}
			else
			{
				command = null;
				commandOcr = null;
				commandLength = null;
			}

			bool ret;
			// Only the default linear-barcode path receives the OCR command. The two-dimensional
			// builders take only the value and length.
			switch (barcode.BarcodeType)
			{
			case BarcodeTypes.PDF417:
				ret = this.BuildCommandPDF417(barcode, editMode, page, command, commandLength);
				break;
			case BarcodeTypes.DataMatrix:
				ret = this.BuildCommandDataMatrix(barcode, editMode, page, command, commandLength);
				break;
			case BarcodeTypes.QR1:
				ret = this.BuildCommandQR1(barcode, editMode, page, command, commandLength);
				break;
			case BarcodeTypes.QR2:
				ret = this.BuildCommandQR2(barcode, editMode, page, command, commandLength);
				break;
			case BarcodeTypes.MicroQR:
				ret = this.BuildCommandMicroQR(barcode, editMode, page, command, commandLength);
				break;
			case BarcodeTypes.MAXI:
				ret = this.BuildCommandMaxi(barcode, editMode, page, command, commandLength);
				break;
			default:
				ret = this.BuildCommandBarcode(barcode, editMode, page, command, commandOcr, commandLength);
				break;
			}

			if (ret && barcode.OCR)
			{
				bool isEmbedding = barcode.Settings?.FontEmbedding == true;
				bool isEmbeddingWindowsFont = (isEmbedding == false) && (barcode.FontType == FontTypes.WindowsFont);
				if ((extendedCommand == true) && (isEmbeddingWindowsFont == false))
				{
					// Looks up the OCR sub item's definition by its own name, not the barcode's.
					LayoutItemBarcodeOcr ocr = barcode.SubItemBarcodeOcr;
					command = this.mlistCommandExtends.Search(ocr.Name, FieldNode.Owner)?.PopCommand;
					if (this.InputDeviceInfo.FormatInfo.OutputFormat != CommandOutputFormatTypes.Xml)
					{
						CommandItemPair pair = new CommandItemPair(command, barcode);
						this.mPrintCommands.Add(pair);
						command = null;
					}
				}
				else
				{
					command = null;
				}

				switch (barcode.FontType)
				{
				case FontTypes.WindowsFont:
					ret = this.BuildCommandWindowsFont(barcode, extendedCommand, editMode, page, command);
					break;
				case FontTypes.PrinterFont:
					ret = this.BuildCommandPrinterFont(barcode, editMode, page, command, null);
					break;
				default:
					ret = false;
					break;
				}
			}

			return ret;
		}

		/// <summary>
		/// Builds a graphic field with GraphicType.Field in extended builds and Fixed otherwise.
		/// For non-XML extended output, the popped value is queued raw and a fixed escape string is
		/// passed as the value command in its place.
		/// </summary>
		protected bool BuildCommandLayoutItemGraphicField(LayoutItemGraphicField graphicField, bool extendedCommand, LayoutItem.EditMode editMode, int page)
		{
			string command;
			if (extendedCommand)
			{
				ExtendedField extend = this.mlistCommandExtends.Search(graphicField.Name, FieldNode.Owner);
				if (extend == null)
				{
					command = null;
				}
				else
				{
					command = extend.PopCommand;
				}

				if (this.InputDeviceInfo.FormatInfo.OutputFormat != CommandOutputFormatTypes.Xml)
				{
					CommandItemPair pair = new CommandItemPair(command, graphicField);
					this.mPrintCommands.Add(pair);
					command = "\x1B>t";
				}
			}
			else
			{
				command = null;
			}

			PrinterCommandGraphic.GraphicType graphicType;
			if (extendedCommand)
			{
				graphicType = PrinterCommands.PrinterCommandGraphic.GraphicType.Field;
			}
			else
			{
				graphicType = PrinterCommands.PrinterCommandGraphic.GraphicType.Fixed;
			}
			bool ret = this.BuildCommandGraphicField(graphicField, graphicType, editMode, page, command);
			return ret;
		}

		/// <summary>
		/// Builds a fixed graphic. It is treated as a field only in extended builds where the item
		/// is an input field.
		/// </summary>
		protected bool BuildCommandLayoutItemGraphic(LayoutItemGraphic graphic, bool extendedCommand, LayoutItem.EditMode editMode)
		{
			string command;
			if (extendedCommand)
			{
				ExtendedField extend = this.mlistCommandExtends.Search(graphic.Name, FieldNode.Owner);
				if (extend == null)
				{
					command = null;
				}
				else
				{
					command = extend.PopCommand;
				}

				if (this.InputDeviceInfo.FormatInfo.OutputFormat != CommandOutputFormatTypes.Xml)
				{
					CommandItemPair pair = new CommandItemPair(command, graphic);
					this.mPrintCommands.Add(pair);
					command = null;
				}
			}
			else
			{
				command = null;
			}

			PrinterCommandGraphic.GraphicType graphicType;
			if (extendedCommand && (graphic.IsInputFieldItem == true))
			{
				graphicType = PrinterCommands.PrinterCommandGraphic.GraphicType.Field;
			}
			else
			{
				graphicType = PrinterCommands.PrinterCommandGraphic.GraphicType.Fixed;
			}
			bool ret = this.BuildCommandGraphic(graphic, graphicType, command ,editMode);
			return ret;
		}

		/// <summary>
		/// Lines need no extended data and go straight to BuildCommandLine.
		/// </summary>
		protected bool BuildCommandLayoutItemLine(LayoutItemLine line, LayoutItem.EditMode editMode)
		{
			bool ret = this.BuildCommandLine(line, editMode);
			return ret;
		}

		/// <summary>
		/// Splits a frame into printer primitives according to the shape GetFrameRectangles
		/// reports, using the rectangles it fills in a fixed order. Every primitive is attempted
		/// and the results are combined, so one failure does not stop the rest.
		/// </summary>
		protected bool BuildCommandLayoutItemFrame(LayoutItemFrame frame, LayoutItem.EditMode editMode)
		{
			int lineWidth = frame.GetLineWidthDot();
			int cornerRadius = frame.CornerRadiusDot;
			Rectangle[] rects;
			RoundRectType roundRectType = frame.GetFrameRectangles(out rects);

			bool ret;
			// A square needs one box. An oval needs two arcs and two straight sides. A rounded
			// corner uses rects 0 to 3 for corner arcs, 4 and 5 for horizontal sides and 6 and 7
			// for vertical sides. A circle needs one arc.
			switch (roundRectType)
			{
			case RoundRectType.Square:
				ret = this.BuildCommandFrame(frame, rects[0], lineWidth, editMode);
				break;
			case RoundRectType.VerticalOval:
				ret = this.BuildCommandFrameArc(frame, rects[0], cornerRadius, lineWidth, PrinterCommands.PrinterCommandCircle.CircleType.Top, editMode);
				ret &= this.BuildCommandFrameArc(frame, rects[1], cornerRadius, lineWidth, PrinterCommands.PrinterCommandCircle.CircleType.Bottom, editMode);
				ret &= this.BuildCommandFrameLine(frame, rects[2], PrinterCommands.PrinterCommandLine.LineType.Vertical, editMode);
				ret &= this.BuildCommandFrameLine(frame, rects[3], PrinterCommands.PrinterCommandLine.LineType.Vertical, editMode);
				break;
			case RoundRectType.HorizontalOval:
				ret = this.BuildCommandFrameArc(frame, rects[0], cornerRadius, lineWidth, PrinterCommands.PrinterCommandCircle.CircleType.Left, editMode);
				ret &= this.BuildCommandFrameArc(frame, rects[1], cornerRadius, lineWidth, PrinterCommands.PrinterCommandCircle.CircleType.Right, editMode);
				ret &= this.BuildCommandFrameLine(frame, rects[2], PrinterCommands.PrinterCommandLine.LineType.Horizontal, editMode);
				ret &= this.BuildCommandFrameLine(frame, rects[3], PrinterCommands.PrinterCommandLine.LineType.Horizontal, editMode);
				break;
			case RoundRectType.RoundedCorner:
				ret = this.BuildCommandFrameArc(frame, rects[0], cornerRadius, lineWidth, PrinterCommands.PrinterCommandCircle.CircleType.TopLeft, editMode);
				ret &= this.BuildCommandFrameArc(frame, rects[1], cornerRadius, lineWidth, PrinterCommands.PrinterCommandCircle.CircleType.TopRight, editMode);
				ret &= this.BuildCommandFrameArc(frame, rects[2], cornerRadius, lineWidth, PrinterCommands.PrinterCommandCircle.CircleType.BottomLeft, editMode);
				ret &= this.BuildCommandFrameArc(frame, rects[3], cornerRadius, lineWidth, PrinterCommands.PrinterCommandCircle.CircleType.BottomRight, editMode);
				ret &= this.BuildCommandFrameLine(frame, rects[4], PrinterCommands.PrinterCommandLine.LineType.Horizontal, editMode);
				ret &= this.BuildCommandFrameLine(frame, rects[5], PrinterCommands.PrinterCommandLine.LineType.Horizontal, editMode);
				ret &= this.BuildCommandFrameLine(frame, rects[6], PrinterCommands.PrinterCommandLine.LineType.Vertical, editMode);
				ret &= this.BuildCommandFrameLine(frame, rects[7], PrinterCommands.PrinterCommandLine.LineType.Vertical, editMode);
				break;
			case RoundRectType.Circle:
				ret = this.BuildCommandFrameArc(frame, rects[0], cornerRadius, lineWidth, PrinterCommands.PrinterCommandCircle.CircleType.Circle, editMode);
				break;
			// An unknown shape returns false without a status entry.
			default:
				ret = false;
				break;
			}
			return ret;
		}

		/// <summary>
		/// Draws the table's outer frame exactly as BuildCommandLayoutItemFrame does, then its
		/// inner lines, but only if the frame succeeded.
		/// </summary>
		protected bool BuildCommandLayoutItemTable(LayoutItemTable table, LayoutItem.EditMode editMode)
		{
			int lineWidthFrame = table.FrameLineWidthDot;
			int lineWidthVertical = table.VerticalLineWidthDot;
			int lineWidthHorizontal = table.HorizontalLineWidthDot;
			int cornerRadius = table.CornerRadiusDot;

			Rectangle[] rectsFrame;
			Rectangle[] rectsVertical;
			Rectangle[] rectsHorizontal;
			RoundRectType roundRectType = table.GetTableRectangles(out rectsFrame, out rectsVertical, out rectsHorizontal);

			bool ret;
			switch (roundRectType)
			{
			case RoundRectType.Square:
				ret = this.BuildCommandFrame(table, rectsFrame[0], lineWidthFrame, editMode);
				break;
			case RoundRectType.VerticalOval:
				ret = this.BuildCommandFrameArc(table, rectsFrame[0], cornerRadius, lineWidthFrame, PrinterCommands.PrinterCommandCircle.CircleType.Top, editMode);
				ret &= this.BuildCommandFrameArc(table, rectsFrame[1], cornerRadius, lineWidthFrame, PrinterCommands.PrinterCommandCircle.CircleType.Bottom, editMode);
				ret &= this.BuildCommandFrameLine(table, rectsFrame[2], PrinterCommands.PrinterCommandLine.LineType.Vertical, editMode);
				ret &= this.BuildCommandFrameLine(table, rectsFrame[3], PrinterCommands.PrinterCommandLine.LineType.Vertical, editMode);
				break;
			case RoundRectType.HorizontalOval:
				ret = this.BuildCommandFrameArc(table, rectsFrame[0], cornerRadius, lineWidthFrame, PrinterCommands.PrinterCommandCircle.CircleType.Left, editMode);
				ret &= this.BuildCommandFrameArc(table, rectsFrame[1], cornerRadius, lineWidthFrame, PrinterCommands.PrinterCommandCircle.CircleType.Right, editMode);
				ret &= this.BuildCommandFrameLine(table, rectsFrame[2], PrinterCommands.PrinterCommandLine.LineType.Horizontal, editMode);
				ret &= this.BuildCommandFrameLine(table, rectsFrame[3], PrinterCommands.PrinterCommandLine.LineType.Horizontal, editMode);
				break;
			case RoundRectType.RoundedCorner:
				ret = this.BuildCommandFrameArc(table, rectsFrame[0], cornerRadius, lineWidthFrame, PrinterCommands.PrinterCommandCircle.CircleType.TopLeft, editMode);
				ret &= this.BuildCommandFrameArc(table, rectsFrame[1], cornerRadius, lineWidthFrame, PrinterCommands.PrinterCommandCircle.CircleType.TopRight, editMode);
				ret &= this.BuildCommandFrameArc(table, rectsFrame[2], cornerRadius, lineWidthFrame, PrinterCommands.PrinterCommandCircle.CircleType.BottomLeft, editMode);
				ret &= this.BuildCommandFrameArc(table, rectsFrame[3], cornerRadius, lineWidthFrame, PrinterCommands.PrinterCommandCircle.CircleType.BottomRight, editMode);
				ret &= this.BuildCommandFrameLine(table, rectsFrame[4], PrinterCommands.PrinterCommandLine.LineType.Horizontal, editMode);
				ret &= this.BuildCommandFrameLine(table, rectsFrame[5], PrinterCommands.PrinterCommandLine.LineType.Horizontal, editMode);
				ret &= this.BuildCommandFrameLine(table, rectsFrame[6], PrinterCommands.PrinterCommandLine.LineType.Vertical, editMode);
				ret &= this.BuildCommandFrameLine(table, rectsFrame[7], PrinterCommands.PrinterCommandLine.LineType.Vertical, editMode);
				break;
			case RoundRectType.Circle:
				ret = this.BuildCommandFrameArc(table, rectsFrame[0], cornerRadius, lineWidthFrame, PrinterCommands.PrinterCommandCircle.CircleType.Circle, editMode);
				break;
			default:
				ret = false;
				break;
			}

			if (ret == true)
			{
				Rectangle rectFrame = table.Rectangle;

				// Each inner line is clipped to the frame. Vertical lines starting at or past the
				// right edge, and horizontal lines starting at or past the bottom, are skipped.
				foreach (Rectangle rectVertical in rectsVertical)
				{
					if (rectVertical.X < (rectFrame.X + rectFrame.Width))
					{
						Rectangle rectReal = rectVertical;
						// The width is limited to the distance to the frame's right edge. With a
						// frame at X 10 and width 100 (right edge 110), a line at X 105 with width
						// 10 is cut to 5.
						rectReal.Width = Math.Min(rectReal.Width, (rectFrame.X + rectFrame.Width) - rectReal.X);
						rectReal.Height = Math.Min(rectReal.Height, (rectFrame.Y + rectFrame.Height) - rectReal.Y);
						ret &= this.BuildCommandFrameLine(table, rectReal, PrinterCommands.PrinterCommandLine.LineType.Vertical, editMode);
						// After a failure the loop stops. The horizontal loop still builds its
						// first qualifying line, because &= always evaluates its right side, and
						// then stops too.
						if (ret == false)
						{
							break;
						}
					}
				}
				foreach (Rectangle rectHorizontal in rectsHorizontal)
				{
					if (rectHorizontal.Y < (rectFrame.Y + rectFrame.Height))
					{
						Rectangle rectReal = rectHorizontal;
						rectReal.Width = Math.Min(rectReal.Width, (rectFrame.X + rectFrame.Width) - rectReal.X);
						rectReal.Height = Math.Min(rectReal.Height, (rectFrame.Y + rectFrame.Height) - rectReal.Y);
						ret &= this.BuildCommandFrameLine(table, rectReal, PrinterCommands.PrinterCommandLine.LineType.Horizontal, editMode);
						if (ret == false)
						{
							break;
						}
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Fetches the command field's stored value for extended builds, then lets
		/// BuildCommandCommand route it to the Before, After or body list. As elsewhere, non-XML
		/// output queues the raw value and clears it.
		/// </summary>
		protected bool BuildCommandLayoutItemCommandField(LayoutItemCommandField command, bool extendedCommand, LayoutItem.EditMode editMode, int page)
		{
			string value;
			if (extendedCommand)
			{
				ExtendedField extend = this.mlistCommandExtends.Search(command.Name, FieldNode.Owner);
				if (extend == null)
				{
					value = null;
				}
				else
				{
					value = extend.PopCommand;
				}

				if (this.InputDeviceInfo.FormatInfo.OutputFormat != CommandOutputFormatTypes.Xml)
				{
					CommandItemPair pair = new CommandItemPair(value, command);
					this.mPrintCommands.Add(pair);
					value = null;
				}
			}
			else
			{
				value = null;
			}

			bool ret = this.BuildCommandCommand(command, editMode, page, value);
			return ret;
		}

		/// <summary>
		/// Plain command items have no extended value and go straight to BuildCommandCommand.
		/// </summary>
		protected bool BuildCommandLayoutItemCommand(LayoutItemCommand command, LayoutItem.EditMode editMode)
		{
			bool ret = this.BuildCommandCommand(command, editMode);
			return ret;
		}

		/// <summary>
		/// Adds the reverse command for an item.
		/// </summary>
		protected bool BuildCommandLayoutItemReverse(LayoutItem item, LayoutItem.EditMode editMode)
		{
			bool result = this.BuildCommandReverse(item, editMode);
			return result;
		}

		/// <summary>
		/// Renders a field as a graphic through the printer's graphic formatter. The value is taken
		/// from the field definition only in extended builds with font embedding on for a reference
		/// item; otherwise the drawing is fixed.
		/// </summary>
		protected bool BuildCommandWindowsFont(LayoutItemField field, bool extendedCommand, LayoutItem.EditMode editMode, int page, string fieldValueCommand)
		{
			bool isEmbedding = field.Settings?.FontEmbedding == true;

			// 埋め込みフォントコマンドの送信（拡張）＋印刷項目のコマンド変数使用時はデータ送信をコマンド変数利用
			PrinterCommandGraphic.GraphicType graphicType;
			if (extendedCommand && isEmbedding && field.IsReferenceFieldItem)
			{
				graphicType = PrinterCommands.PrinterCommandGraphic.GraphicType.Field;
			}
			else
			{
				graphicType = PrinterCommands.PrinterCommandGraphic.GraphicType.Fixed;
			}

			string command;
			try
			{
				PrinterCommandGraphic printerGraphic = this.PrinterInfo.CommandGraphic;
				command = printerGraphic.FormatCommand(field, graphicType, editMode, page, fieldValueCommand, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(50299, field, message));
				return false;
			}

			CommandItemPair pair = new CommandItemPair(command, field);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// Builds a printer-font text command. The font number, smoothing, proportional, line-feed,
		/// area and vertical flags are read from the field, and the bold type is chosen before
		/// formatting.
		/// </summary>
		protected bool BuildCommandPrinterFont(LayoutItemField field, LayoutItem.EditMode editMode, int page, string fieldValueCommand, string fieldWidthReductionCommand)
		{
			int no = field.PrinterFontNo;
			bool smoothing = field.PrinterFontSmoothing;
			bool proportional = field.PrinterFontProportional;
			bool lineFeedable = field.IsLineFeedable();
			bool underline = field.IsAreaDefinedForCommand;
			bool vertical = field.FontVertical;

			PrinterCommandFont.BoldTypes boldType;
			// Not bold gives None. Bold without bold mode gives Standard. With bold mode, Standard
			// is used only for the Right mode on a known font that supports bold, with height and
			// width both inside its zoom range; every other case gives SpecialMode.
			if (field.PrinterFontBold)
			{
				if (field.IsEnabledPrinterFontBoldMode)
				{
					PrinterInfo printerInfo = field.PrinterInfo;
					PrinterFontInfo fontInfo = printerInfo?.GetFont(no);
					if (field.PrinterFontBoldMode == FontBoldModes.Right && fontInfo != null)
					{
						int height = field.PrinterFontHeight;
						int width = field.PrinterFontWidth;
						// Both bounds are inclusive. With BoldZoomMin 1 and BoldZoomMax 4, height
						// 2 passes but width 6 fails, so SpecialMode is used.
						bool heightOk = (fontInfo.BoldZoomMin <= height) && (height <= fontInfo.BoldZoomMax);
						bool widthOk = (fontInfo.BoldZoomMin <= width) && (width <= fontInfo.BoldZoomMax);

						if (fontInfo.IsAvailableBold && heightOk && widthOk)
						{
							boldType = PrinterCommandFont.BoldTypes.Standard;
						}
						else
						{
							boldType = PrinterCommandFont.BoldTypes.SpecialMode;
						}
					}
					else
					{
						boldType = PrinterCommandFont.BoldTypes.SpecialMode;
					}
				}
				else
				{
					boldType = PrinterCommandFont.BoldTypes.Standard;
				}
			}
			else
			{
				boldType = PrinterCommandFont.BoldTypes.None;
			}

			string command;
			try
			{
				PrinterCommandFont printerFont = this.PrinterInfo.CommandFont;
				command = printerFont.FormatCommand(field, no, smoothing, boldType, 
					proportional, lineFeedable, underline, vertical, editMode, page, 
					fieldValueCommand, fieldWidthReductionCommand, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(50199, field, message));
				return false;
			}
			CommandItemPair pair = new CommandItemPair(command, field);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// PDF417 is fully formatted by the printer's formatter from the value and length commands.
		/// </summary>
		protected bool BuildCommandPDF417(LayoutItemBarcode barcode, LayoutItem.EditMode editMode, int page, string fieldValueCommand, string fieldLengthCommand)
		{
			string command;
			try
			{
				PrinterCommandPdf417 printerBarcode = this.PrinterInfo.CommandPdf417;
				command = printerBarcode.FormatCommand(barcode, editMode, page, fieldValueCommand, fieldLengthCommand, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(50499, barcode, message));
				return false;
			}
			CommandItemPair pair = new CommandItemPair(command, barcode);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// Data Matrix is formatted like PDF417, with status code 50599 for unexpected errors.
		/// </summary>
		protected bool BuildCommandDataMatrix(LayoutItemBarcode barcode, LayoutItem.EditMode editMode, int page, string fieldValueCommand, string fieldLengthCommand)
		{
			string command;
			try
			{
				PrinterCommandDataMatrix printerBarcode = this.PrinterInfo.CommandDataMatrix;
				command = printerBarcode.FormatCommand(barcode, editMode, page, fieldValueCommand, fieldLengthCommand, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(50599, barcode, message));
				return false;
			}
			CommandItemPair pair = new CommandItemPair(command, barcode);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// QR model 1 is formatted by its own printer formatter, with code 50699.
		/// </summary>
		protected bool BuildCommandQR1(LayoutItemBarcode barcode, LayoutItem.EditMode editMode, int page, string fieldValueCommand, string fieldLengthCommand)
		{
			string command;
			try
			{
				PrinterCommandQR1 printerBarcode = this.PrinterInfo.CommandQR1;
				command = printerBarcode.FormatCommand(barcode, editMode, page, fieldValueCommand, fieldLengthCommand, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(50699, barcode, message));
				return false;
			}
			CommandItemPair pair = new CommandItemPair(command, barcode);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// QR model 2 is formatted by its own formatter, with code 50799. Its length command comes
		/// from BuildExtendedCommandFieldValue.
		/// </summary>
		protected bool BuildCommandQR2(LayoutItemBarcode barcode, LayoutItem.EditMode editMode, int page, string fieldValueCommand, string fieldLengthCommand)
		{
			string command;
			try
			{
				PrinterCommandQR2 printerBarcode = this.PrinterInfo.CommandQR2;
				command = printerBarcode.FormatCommand(barcode, editMode, page, fieldValueCommand, fieldLengthCommand, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(50799, barcode, message));
				return false;
			}
			CommandItemPair pair = new CommandItemPair(command, barcode);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// Micro QR is formatted by its own formatter, with code 50899.
		/// </summary>
		protected bool BuildCommandMicroQR(LayoutItemBarcode barcode, LayoutItem.EditMode editMode, int page, string fieldValueCommand, string fieldLengthCommand)
		{
			string command;
			try
			{
				PrinterCommandMicroQR printerBarcode = this.PrinterInfo.CommandMicroQR;
				command = printerBarcode.FormatCommand(barcode, editMode, page, fieldValueCommand, fieldLengthCommand, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(50899, barcode, message));
				return false;
			}
			CommandItemPair pair = new CommandItemPair(command, barcode);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// Maps the barcode's MaxiCode mode to the formatter mode before formatting.
		/// </summary>
		protected bool BuildCommandMaxi(LayoutItemBarcode barcode, LayoutItem.EditMode editMode, int page, string fieldValueCommand, string fieldLengthCommand)
		{
			PrinterCommandMaxi.MaxiMode mode;
			if (barcode.MAXI_Mode == MAXI_ModeTypes.Delivery_AlphaNumeric)
			{
				mode = PrinterCommandMaxi.MaxiMode.AlphaNumeric;
			}
			else if (barcode.MAXI_Mode == MAXI_ModeTypes.Standard)
			{
				mode = PrinterCommandMaxi.MaxiMode.Standard;
			}
			else if (barcode.MAXI_Mode == MAXI_ModeTypes.Reader)
			{
				mode = PrinterCommandMaxi.MaxiMode.ReadOnly;
			}
			else
			{
				// Any mode other than the three tested above is sent as Numeric.
				mode = PrinterCommandMaxi.MaxiMode.Numeric;
			}

			string command;
			try
			{
				PrinterCommandMaxi printerBarcode = this.PrinterInfo.CommandMaxi;
				command = printerBarcode.FormatCommand(barcode, mode, editMode, page, fieldValueCommand, fieldLengthCommand, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(50999, barcode, message));
				return false;
			}
			CommandItemPair pair = new CommandItemPair(command, barcode);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// Builds a linear barcode using the printer's barcode info for the type and ratio. It is
		/// the only barcode builder that receives the OCR value command.
		/// </summary>
		protected bool BuildCommandBarcode(LayoutItemBarcode barcode, LayoutItem.EditMode editMode, int page, string fieldValueCommandBarcode, string fieldValueCommandOcr, string fieldLengthCommand)
		{
			PrinterCommandBarcode.BarcodeRatio barcodeRatio;
			string command;
			PrinterBarcodeInfo printerBarcodeInfo = barcode.BarcodeInfo;
			// Without barcode info the type cannot be sent, so code 50341 is recorded.
			if (printerBarcodeInfo == null)
			{
				this.mlistBuildStatus.Add(new BuildStatus(50341, barcode, ErrorMessage.CommandBuildErrorBody));
				return false;
			}

			// A ratio is used only when the printer supports it. Asking for Narrow2_Wide5 on a
			// printer without IsAvailableRatio2_5 falls to RatioNone.
			if ((barcode.BarRatio == BarRatioTypes.Narrow1_Wide2) && (printerBarcodeInfo.IsAvailableRatio1_2))
			{
				barcodeRatio = PrinterCommandBarcode.BarcodeRatio.Ratio1_2;
			}
			else if ((barcode.BarRatio == BarRatioTypes.Narrow1_Wide3) && (printerBarcodeInfo.IsAvailableRatio1_3))
			{
				barcodeRatio = PrinterCommandBarcode.BarcodeRatio.Ratio1_3;
			}
			else if ((barcode.BarRatio == BarRatioTypes.Narrow2_Wide5) && (printerBarcodeInfo.IsAvailableRatio2_5))
			{
				barcodeRatio = PrinterCommandBarcode.BarcodeRatio.Ratio2_5;
			}
			else if ((barcode.BarRatio == BarRatioTypes.AnyRatio) && (printerBarcodeInfo.IsAvailableRatioAny))
			{
				barcodeRatio = PrinterCommandBarcode.BarcodeRatio.RatioFree;
			}
			else
			{
				barcodeRatio = PrinterCommandBarcode.BarcodeRatio.RatioNone;
			}

			try
			{
				PrinterCommandBarcode printerBarcode = this.PrinterInfo.CommandBarcode;
				command = printerBarcode.FormatCommand(barcode, printerBarcodeInfo.Type, barcodeRatio, editMode, page, fieldValueCommandBarcode, fieldValueCommandOcr, fieldLengthCommand, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(50399, barcode, message));
				return false;
			}
			CommandItemPair pair = new CommandItemPair(command, barcode);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// Formats a graphic field with the page and value command. Errors use the same code 51099
		/// as plain graphics.
		/// </summary>
		protected bool BuildCommandGraphicField(LayoutItemGraphicField graphicField, PrinterCommandGraphic.GraphicType graphicType, LayoutItem.EditMode editMode, int page, string fieldValueCommand)
		{
			string command;
			try
			{
				PrinterCommandGraphic printerBarcode = this.PrinterInfo.CommandGraphic;
				command = printerBarcode.FormatCommand(graphicField, graphicType, editMode, page, fieldValueCommand, this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(51099, graphicField, message));
				return false;
			}

			CommandItemPair pair = new CommandItemPair(command, graphicField);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// Formats a plain graphic with the chosen graphic type.
		/// </summary>
		protected bool BuildCommandGraphic(LayoutItemGraphic graphic, PrinterCommandGraphic.GraphicType graphicType, string fieldValueCommand, LayoutItem.EditMode editMode)
		{
			string command;
			try
			{
				PrinterCommandGraphic printerBarcode = this.PrinterInfo.CommandGraphic;
				command = printerBarcode.FormatCommand(graphic, graphicType, fieldValueCommand, this.mBinaryCommandTable, editMode);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(51099, graphic, message));
				return false;
			}

			CommandItemPair pair = new CommandItemPair(command, graphic);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// Any direction other than Horizontal is drawn as a vertical line. Rotation support comes
		/// from the printer's line info.
		/// </summary>
		protected bool BuildCommandLine(LayoutItemLine line, LayoutItem.EditMode editMode)
		{
			PrinterCommandLine.LineType type;
			if (line.Direction == LineDirectionTypes.Horizontal)
			{
				type = PrinterCommands.PrinterCommandLine.LineType.Horizontal;
			}
			else
			{
				type = PrinterCommands.PrinterCommandLine.LineType.Vertical;
			}

			string command;
			try
			{
				PrinterInfo printerBarcode = this.PrinterInfo;
				PrinterCommandLine printerLine = printerBarcode.CommandLine;
				bool isAvailableRotation = printerBarcode.LineInfo.IsRotatable;
				command = printerLine.FormatCommand(line, type, isAvailableRotation, this.mBinaryCommandTable, editMode);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(51199, line, message));
				return false;
			}
			CommandItemPair pair = new CommandItemPair(command, line);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// Draws a rectangle as a single box command, with the same rotation support flag as lines.
		/// </summary>
		protected bool BuildCommandFrame(LayoutItem item, Rectangle rect, int lineWidth, LayoutItem.EditMode editMode)
		{
			string command;
			try
			{
				PrinterInfo printerBarcode = this.PrinterInfo;
				PrinterCommandBox printerFrame = printerBarcode.CommandBox;
				bool isAvailableRotation = printerBarcode.LineInfo.IsRotatable;
				command = printerFrame.FormatCommand(item, isAvailableRotation, rect, lineWidth, this.mBinaryCommandTable, editMode);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(51399, item, message));
				return false;
			}
			CommandItemPair pair = new CommandItemPair(command, item);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// Draws one arc or a full circle of a frame or table, for the given part type and radius.
		/// </summary>
		protected bool BuildCommandFrameArc(LayoutItem item, Rectangle rect, int radius, int lineWidth, PrinterCommandCircle.CircleType type, LayoutItem.EditMode editMode)
		{
			string command;
			try
			{
				PrinterCommandCircle printerCircle = this.PrinterInfo.CommandCircle;
				command = printerCircle.FormatCommand(item, type, rect, radius, lineWidth, this.mBinaryCommandTable, editMode);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(51499, item, message));
				return false;
			}
			CommandItemPair pair = new CommandItemPair(command, item);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// Draws one straight side or inner line of a frame or table as a line primitive within the
		/// given rectangle.
		/// </summary>
		protected bool BuildCommandFrameLine(LayoutItem item, Rectangle rect, PrinterCommandLine.LineType type, LayoutItem.EditMode editMode)
		{
			string command;
			try
			{
				PrinterInfo printerBarcode = this.PrinterInfo;
				PrinterCommandLine printerLine = printerBarcode.CommandLine;
				bool isAvailableRotation = printerBarcode.LineInfo.IsRotatable;
				command = printerLine.FormatCommand(item, type, isAvailableRotation, rect, this.mBinaryCommandTable, editMode);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(51299, item, message));
				return false;
			}
			CommandItemPair pair = new CommandItemPair(command, item);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// Builds a command field's bytes. A locate command is added first for positioned Data
		/// fields. The data comes from the edit field for the page, or from the extended value when
		/// one is given. The pair is then routed by SendTiming to the Before list, the After list
		/// or the body.
		/// </summary>
		protected bool BuildCommandCommand(LayoutItemCommandField command, LayoutItem.EditMode editMode, int page, string fieldValueCommand)
		{
			string commandValue = string.Empty;

			// Before and After fields never get a locate prefix, even when AddPosition is set.
			if ((command.AddPosition) && (command.SendTiming == CommandFieldSendTimings.Data))
			{
				try
				{
					PrinterCommandLocate printerLocate = this.PrinterInfo.CommandLocate;
					string locateCommand = printerLocate.FormatCommand(command, this.mBinaryCommandTable, editMode);
					if (string.IsNullOrEmpty(locateCommand) == false)
					{
						commandValue += locateCommand;
					}
				}
				catch (CommandFormatException error)
				{
					this.mlistBuildStatus.Add(error.BuildStatus);
					return false;
				}
				catch (Exception error)
				{
					string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
					this.mlistBuildStatus.Add(new BuildStatus(51699, command, message));
					return false;
				}
			}

			// Without an extended value, the edited data for this page is used. An edit error
			// records 51799 with the editor's own message.
			if (string.IsNullOrEmpty(fieldValueCommand))
			{
				EditCommandField editCommand = (EditCommandField)command.GetEditField(editMode, page);
				if (editCommand.Result == EditCommandField.EditResultType.Error)
				{
					string message = ErrorMessage.CommandBuildErrorBody + "(" + editCommand.ErrorMessage + ")";
					this.mlistBuildStatus.Add(new BuildStatus(51799, command, message));
					return false;
				}
				else
				{
					// The data is registered as binary, so only a token goes into the string and
					// the bytes are restored by AddCommandWithBinaryData.
					commandValue += this.mBinaryCommandTable.AddBinary(editCommand.Data);
				}
			}
			else
			{
				// An extended value is registered as XML, so AddCommandWithXmlData expands it
				// recursively later.
				commandValue += this.mBinaryCommandTable.AddXml(fieldValueCommand);
			}

			CommandItemPair pair = new CommandItemPair(commandValue, command);

			if (command.SendTiming == CommandFieldSendTimings.Before)
			{
				this.mlistBeforeHeaderCommandFields.Add(pair);
			}
			else if (command.SendTiming == CommandFieldSendTimings.After)
			{
				this.mlistAfterFooterCommandFields.Add(pair);
			}
			else
			{
				this.mPrintCommands.Add(pair);
			}

			return true;
		}

		/// <summary>
		/// Builds a plain command item. After an optional locate prefix, its text is encoded and
		/// registered as binary.
		/// </summary>
		protected bool BuildCommandCommand(LayoutItemCommand command, LayoutItem.EditMode editMode)
		{
			string commandValue = string.Empty;

			if (command.AddPosition)
			{
				try
				{
					PrinterCommandLocate printerLocate = this.PrinterInfo.CommandLocate;
					string locateCommand = printerLocate.FormatCommand(command, this.mBinaryCommandTable, editMode);
					if (string.IsNullOrEmpty(locateCommand) == false)
					{
						commandValue += locateCommand;
					}
				}
				catch (CommandFormatException error)
				{
					this.mlistBuildStatus.Add(error.BuildStatus);
					return false;
				}
				catch (Exception error)
				{
					string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
					this.mlistBuildStatus.Add(new BuildStatus(51699, command, message));
					return false;
				}
			}

			// Uses the item's printer encoding, falling back to Encoding.Default when there is
			// none.
			Encoding encoding = command.PrinterInfo?.Encoding ?? Encoding.Default;
			// A caret in the command text stands for the escape character, so "^X" is sent as 0x1B
			// followed by X.
			string commandText = command.Command.Replace('^', '\u001B');
			byte[] bin = encoding.GetBytes(commandText);
			commandValue += this.mBinaryCommandTable.AddBinary(bin);

			CommandItemPair pair = new CommandItemPair(commandValue, command);
			this.mPrintCommands.Add(pair);

			return true;
		}

		/// <summary>
		/// Formats the reverse command for an item, added right after the item's own commands.
		/// </summary>
		protected bool BuildCommandReverse(LayoutItem item, LayoutItem.EditMode editMode)
		{
			string command;
			try
			{
				PrinterCommandReverse printerReverse = this.PrinterInfo.CommandReverse;
				command = printerReverse.FormatCommand(item, this.mBinaryCommandTable, editMode);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(51599, item, message));
				return false;
			}

			CommandItemPair pair = new CommandItemPair(command, item);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// Formats the command placed between sections of divided I-mark sheets.
		/// </summary>
		protected bool BuildCommandIntermediateImark()
		{
			string command;
			try
			{
				PrinterCommandIntermediateImark printerReverse = this.PrinterInfo.CommandIntermediateImark;
				command = printerReverse.FormatCommand(this.mBinaryCommandTable);
			}
			catch (CommandFormatException error)
			{
				this.mlistBuildStatus.Add(error.BuildStatus);
				return false;
			}
			catch (Exception error)
			{
				string message = ErrorMessage.CommandBuildErrorBody + "(" + error.Message + ")";
				this.mlistBuildStatus.Add(new BuildStatus(51899, string.Empty, message));
				return false;
			}

			// The pair has no item, so its XML elements carry no item attributes.
			CommandItemPair pair = new CommandItemPair(command, null);
			this.mPrintCommands.Add(pair);
			return true;
		}

		/// <summary>
		/// Converts an item's rotation into a quarter-turn count from 0 to 3. Forward printing maps
		/// 0, 90, 180 and 270 degrees to 0, 1, 2 and 3. Backward printing adds two turns, giving 2,
		/// 3, 0 and 1. A rotation not listed counts as 0 degrees.
		/// </summary>
		protected int GetRotation(LayoutItem layoutItem)
		{
			int result;
			Layout layout = this.mProjectLayout.LayoutObjectForPreview;
			LayoutSettings settings = layout.Settings;
			if (settings.PrintDirection == PrintDirections.Backward)
			{
				if (layoutItem.Rotation == RotationTypes.Rotation90)
				{
					result = 3;
				}
				else if (layoutItem.Rotation == RotationTypes.Rotation180)
				{
					result = 0;
				}
				else if (layoutItem.Rotation == RotationTypes.Rotation270)
				{
					result = 1;
				}
				else
				{
					result = 2;
				}
			}
			else
			{
				if (layoutItem.Rotation == RotationTypes.Rotation90)
				{
					result = 1;
				}
				else if (layoutItem.Rotation == RotationTypes.Rotation180)
				{
					result = 2;
				}
				else if (layoutItem.Rotation == RotationTypes.Rotation270)
				{
					result = 3;
				}
				else
				{
					result = 0;
				}
			}

			return result;
		}

		#endregion


		#region Utility methods

		/// <summary>
		/// Emits the sections into mCommands in a fixed order: extended headers, field definitions,
		/// Before command fields, headers, external fonts, body, footers, After command fields and
		/// extended footers. Each section has its own try. The first failure records a generic
		/// status and returns false, keeping the chunks already appended and discarding the
		/// exception details.
		/// </summary>
		protected bool ConvertBinary(bool extendedCommand)
		{
			try
			{
				foreach (string command in this.mlistCommandExtendedHeaders)
				{
					this.ConvertBinary(command, extendedCommand, CommandTypes.Header, null);
				}
			}
			catch
			{
				this.mlistBuildStatus.Add(new BuildStatus(10081, string.Empty, ErrorMessage.CommandBuildErrorHeader));
				return false;
			}

			// Field definitions are sent as Print type through each entry's PushCommand.
			try
			{
				// 項目送信のコマンド
				foreach (ExtendedField extend in this.mlistCommandExtends.Fields)
				{
					this.ConvertBinary(extend.PushCommand, extendedCommand, CommandTypes.Print, null);
				}
			}
			catch
			{
				this.mlistBuildStatus.Add(new BuildStatus(40081, string.Empty, ErrorMessage.CommandBuildErrorExCommand));
				return false;
			}

			// Before command fields go after the field definitions and ahead of the main headers,
			// with their items so the XML carries item attributes.
			try
			{
				foreach(CommandItemPair commandItemPair in this.mlistBeforeHeaderCommandFields)
				{
					this.ConvertBinary(commandItemPair.Command, extendedCommand, CommandTypes.Print, commandItemPair.Item);
				}
			}
			catch
			{
				this.mlistBuildStatus.Add(new BuildStatus(50081, string.Empty, ErrorMessage.CommandBuildErrorHeader));
				return false;
			}

			try
			{
				foreach (string command in this.mlistCommandHeaders)
				{
					this.ConvertBinary(command, extendedCommand, CommandTypes.Header, null);
				}
			}
			catch
			{
				this.mlistBuildStatus.Add(new BuildStatus(10081, string.Empty, ErrorMessage.CommandBuildErrorHeader));
				return false;
			}
			try
			{
				foreach (string command in this.mlistCommandExFonts)
				{
					this.ConvertBinary(command, extendedCommand, CommandTypes.Print, null);
				}
			}
			catch
			{
				this.mlistBuildStatus.Add(new BuildStatus(30081, string.Empty, ErrorMessage.CommandBuildErrorExFont));
				return false;
			}
			try
			{
				// Body pairs carry their item, so the XML conversion can add name, type, printable
				// and label attributes.
				foreach (CommandItemPair commandItemPair in this.mPrintCommands)
				{
					this.ConvertBinary(commandItemPair.Command, extendedCommand, CommandTypes.Print, commandItemPair.Item);
				}
			}
			catch
			{
				this.mlistBuildStatus.Add(new BuildStatus(50081, string.Empty, ErrorMessage.CommandBuildErrorBody));
				return false;
			}
			try
			{
				foreach (string command in this.mlistCommandFooters)
				{
					this.ConvertBinary(command, extendedCommand, CommandTypes.Footer, null);
				}
			}
			catch
			{
				this.mlistBuildStatus.Add(new BuildStatus(20081, string.Empty, ErrorMessage.CommandBuildErrorFooter));
				return false;
			}
			// After command fields follow the footers, and only the extended footers come after
			// them.
			try
			{
				foreach (CommandItemPair commandItemPair in this.mlistAfterFooterCommandFields)
				{
					this.ConvertBinary(commandItemPair.Command, extendedCommand, CommandTypes.Print, commandItemPair.Item);
				}
			}
			catch
			{
				this.mlistBuildStatus.Add(new BuildStatus(50081, string.Empty, ErrorMessage.CommandBuildErrorFooter));
				return false;
			}
			try
			{
				foreach (string command in this.mlistCommandExtendedFooters)
				{
					this.ConvertBinary(command, extendedCommand, CommandTypes.Footer, null);
				}
			}
			catch
			{
				this.mlistBuildStatus.Add(new BuildStatus(20081, string.Empty, ErrorMessage.CommandBuildErrorFooter));
				return false;
			}

			return true;
		}
		/// <summary>
		/// The numeric values are written into the type attribute of the XML elements.
		/// </summary>
		public enum CommandTypes
		{
			Header = 0,
			Print = 1,
			Footer = 2,
		}
		/// <summary>
		/// Picks the output format and encoding for one section string, then hands it to
		/// AddCommand. Null or empty strings are ignored.
		/// </summary>
		private void ConvertBinary(string command, bool extendedCommand, CommandTypes commandType, LayoutItem item)
		{
			if (string.IsNullOrEmpty(command))
			{
				return;
			}

			CommandOutputFormatTypes outputFormat;
			Encoding encoding;
			// Only extended builds use the input device's format. Non-extended builds are always
			// binary.
			if (extendedCommand)
			{
				InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
				outputFormat = inputDeviceInfo.FormatInfo.OutputFormat;
			}
			else
			{
				outputFormat = CommandOutputFormatTypes.Binary;
			}

			// XML output is UTF-8. Binary output uses the printer encoding, or Encoding.Default
			// when there is no printer info.
			switch (outputFormat)
			{
			case CommandOutputFormatTypes.Xml:
				encoding = Encoding.UTF8;
				break;
			case CommandOutputFormatTypes.Binary:
			default:
				PrinterInfo printerInfo = this.PrinterInfo;
				encoding = printerInfo?.Encoding ?? Encoding.Default;
				break;
			}

			this.AddCommand(command, outputFormat, commandType, item, encoding);
		}
		/// <summary>
		/// Expands a command string piece by piece. Each round asks the table for the first token
		/// kind; the matching handler emits the text before the token and the token's data, then
		/// returns the rest for the next round. Take text P, one binary token and text S: round one
		/// emits P and the bytes and returns S, and round two emits S as plain text.
		/// </summary>
		private void AddCommand(string command, CommandOutputFormatTypes outputFormat, CommandTypes commandType, LayoutItem item, Encoding encoding)
		{
			if (string.IsNullOrEmpty(command))
			{
				return;
			}

			// Whether the string is a printer command is decided once, from its first character,
			// and applies to every piece, including the trailing ones.
			bool isPrinterCommand = command.StartsWith("\x1B");

			string val = command;
			while (!string.IsNullOrEmpty(val))
			{
				BinaryCommandTable.DataTypes dataType = this.mBinaryCommandTable.GetFirstDataType(val);
				switch (dataType)
				{
				case BinaryCommandTable.DataTypes.BinaryData:
					val = this.AddCommandWithBinaryData(val, isPrinterCommand, outputFormat, commandType, item, encoding);
					break;
				case BinaryCommandTable.DataTypes.StringData:
					val = this.AddCommandWithStringData(val, isPrinterCommand, outputFormat, commandType, item, encoding);
					break;
				case BinaryCommandTable.DataTypes.XmlData:
					val = this.AddCommandWithXmlData(val, isPrinterCommand, outputFormat, commandType, item, encoding);
					break;
				case BinaryCommandTable.DataTypes.CommandData:
					val = this.AddCommandWithCommandData(val, isPrinterCommand, outputFormat, commandType, item, encoding);
					break;
				// With no token left, the rest is emitted as is and the loop ends.
				case BinaryCommandTable.DataTypes.NoData:
				default:
					this.AddCommandWithoutReplace(val, isPrinterCommand, outputFormat, commandType, item, encoding);
					val = null;
					break;
				}
			}
		}

		/// <summary>
		/// Emits text that has no tokens. For XML output, printer commands are wrapped in XML
		/// elements and other text is assumed to be XML already.
		/// </summary>
		private void AddCommandWithoutReplace(string command, bool isPrinterCommand, CommandOutputFormatTypes outputFormatType, CommandTypes commandType, LayoutItem item, Encoding encoding)
		{
			switch (outputFormatType)
			{
			case CommandOutputFormatTypes.Xml:
				if (!string.IsNullOrEmpty(command))
				{
					string xmlCommand = isPrinterCommand ? this.ConvertCommandToXml(command, commandType, item) : command;
					this.mCommands.Add(encoding.GetBytes(xmlCommand));
				}
				break;
			case CommandOutputFormatTypes.Binary:
			default:
				if (!string.IsNullOrEmpty(command))
				{
					this.mCommands.Add(encoding.GetBytes(command));
				}
				break;
			}
		}

		/// <summary>
		/// Replaces the first binary token. It returns the input unchanged when the table finds no
		/// binary data; otherwise it emits the prefix and the data and returns the suffix.
		/// </summary>
		private string AddCommandWithBinaryData(string command, bool isPrinterCommand, CommandOutputFormatTypes outputFormatType, CommandTypes commandType, LayoutItem item, Encoding encoding)
		{
			byte[] bin = this.mBinaryCommandTable.GetFirstBinaryData(command, out string prefix, out string suffix);
			if (bin == null)
			{
				return command;
			}

			switch (outputFormatType)
			{
			// In XML the bytes are written as uppercase hex inside a binaryData element, so bytes
			// 0x1B 0x41 become "1B41".
			case CommandOutputFormatTypes.Xml:
				if (!string.IsNullOrEmpty(prefix))
				{
					string strPrefix = isPrinterCommand ? this.ConvertCommandToXml(prefix, commandType, item) : prefix;
					this.mCommands.Add(encoding.GetBytes(strPrefix));
				}

				string printItemName = PrinterCommand.GetPrintItemName(item);
				string printItemType = PrinterCommand.GetPrintItemType(item);
				string binaryDataHeader;

				// Item attributes are added only when the item has both a print-item name and
				// type. The name is quote-escaped for the attribute.
				if (String.IsNullOrEmpty(printItemName) || String.IsNullOrEmpty(printItemType))
				{
					binaryDataHeader = string.Format("<binaryData type=\"{0}\">", (int)commandType);
				}
				else
				{
					bool printerEnabled = true;
					if (item is LayoutItemCommandField commandField)
					{
						// isPreviewSendable is true for every item except command fields that have
						// no position and a timing other than Data. string.Format writes it as
						// "True" or "False".
						printerEnabled = (commandField.AddPosition == true) || (commandField.SendTiming == CommandFieldSendTimings.Data);
					}
					string itemName = EscapeXml(printItemName, "\"", "\"");
					binaryDataHeader = string.Format("<binaryData type=\"{0}\" printItemName=\"{1}\" printItemType=\"{2}\" isPreviewSendable=\"{3}\">",
						(int)commandType, itemName, printItemType, printerEnabled);
				}

				string binaryDataFooter = "</binaryData>";
				// The capacity allows two hex characters per byte, so the element tags usually
				// need one more growth.
				StringBuilder builder = new StringBuilder(bin.Length * 2);
				builder.Append(binaryDataHeader);
				foreach (byte b in bin)
				{
					string str = b.ToString("X2", CultureInfo.InvariantCulture);
					builder.Append(str);
				}
				builder.Append(binaryDataFooter);
				this.mCommands.Add(encoding.GetBytes(builder.ToString()));
				break;
			// Binary output writes the prefix encoded and then the bytes unchanged.
			case CommandOutputFormatTypes.Binary:
			default:
				if (!string.IsNullOrEmpty(prefix))
				{
					this.mCommands.Add(encoding.GetBytes(prefix));
				}
				this.mCommands.Add(bin);
				break;
			}

			return suffix;
		}

		/// <summary>
		/// Replaces the first string token. For XML, printer commands are passed whole through
		/// ConvertCommandToXml, which escapes them. Other text has only the value escaped, with
		/// quote handling from the surrounding prefix and suffix.
		/// </summary>
		private string AddCommandWithStringData(string command, bool isPrinterCommand, CommandOutputFormatTypes outputFormatType, CommandTypes commandType, LayoutItem item, Encoding encoding)
		{
			string val = this.mBinaryCommandTable.GetFirstStringData(command, out string prefix, out string suffix);
			if (val == null)
			{
				return command;
			}

			switch (outputFormatType)
			{
			case CommandOutputFormatTypes.Xml:
				// The prefix of non-command text is kept as is, because it is already XML markup.
				string escaped = isPrinterCommand ? prefix + val : prefix + EscapeXml(val, prefix, suffix);
				if (!string.IsNullOrEmpty(escaped))
				{
					string xmlCommand = isPrinterCommand ? this.ConvertCommandToXml(escaped, commandType, item) : escaped;
					this.mCommands.Add(encoding.GetBytes(xmlCommand));
				}
				break;
			case CommandOutputFormatTypes.Binary:
			default:
				string newCommand = prefix + val;
				if (!string.IsNullOrEmpty(newCommand))
				{
					this.mCommands.Add(encoding.GetBytes(newCommand));
				}
				break;
			}

			return suffix;
		}

		/// <summary>
		/// Replaces the first XML token. It emits the prefix and then runs AddCommand on the XML
		/// content itself, so tokens nested inside it are expanded too.
		/// </summary>
		private string AddCommandWithXmlData(string command, bool isPrinterCommand, CommandOutputFormatTypes outputFormatType, CommandTypes commandType, LayoutItem item, Encoding encoding)
		{
			string xml = this.mBinaryCommandTable.GetFirstXmlData(command, out string prefix, out string suffix);
			if (xml == null)
			{
				return command;
			}

			switch (outputFormatType)
			{
			case CommandOutputFormatTypes.Xml:
				if (!string.IsNullOrEmpty(prefix))
				{
					string xmlCommand = isPrinterCommand ? this.ConvertCommandToXml(prefix, commandType, item) : prefix;
					this.mCommands.Add(encoding.GetBytes(xmlCommand));
				}
				break;
			case CommandOutputFormatTypes.Binary:
			default:
				if (!string.IsNullOrEmpty(prefix))
				{
					this.mCommands.Add(encoding.GetBytes(prefix));
				}
				break;
			}

			// The nested call decides printer-command status again from the XML content's own
			// first character.
			if (!string.IsNullOrEmpty(xml))
			{
				this.AddCommand(xml, outputFormatType, commandType, item, encoding);
			}

			return suffix;
		}

		/// <summary>
		/// Replaces the first command token. In XML output the value is always wrapped as a command
		/// element, even when the surrounding string was not a printer command.
		/// </summary>
		private string AddCommandWithCommandData(string command, bool isPrinterCommand, CommandOutputFormatTypes outputFormatType, CommandTypes commandType, LayoutItem item, Encoding encoding)
		{
			string val = this.mBinaryCommandTable.GetFirstCommandData(command, out string prefix, out string suffix);
			if (val == null)
			{
				return command;
			}

			switch (outputFormatType)
			{
			case CommandOutputFormatTypes.Xml:
				if (!string.IsNullOrEmpty(prefix))
				{
					string xmlPrefix = isPrinterCommand ? this.ConvertCommandToXml(prefix, commandType, item) : prefix;
					this.mCommands.Add(encoding.GetBytes(xmlPrefix));
				}
				// The prefix and the value are converted separately, so each gets its own
				// elements.
				if (!string.IsNullOrEmpty(val))
				{
					string xmlVal = this.ConvertCommandToXml(val, commandType, item);
					this.mCommands.Add(encoding.GetBytes(xmlVal));
				}
				break;
			case CommandOutputFormatTypes.Binary:
			default:
				string newCommand = prefix + val;
				if (!string.IsNullOrEmpty(newCommand))
				{
					this.mCommands.Add(encoding.GetBytes(newCommand));
				}
				break;
			}

			return suffix;
		}

		/// <summary>
		/// Converts printer command text into XML elements. Text before the first escape character
		/// becomes one textData element. The rest is escaped and split on the escaped form of the
		/// escape character, in the three spellings listed below, and each non-empty segment
		/// becomes its own command element, without the escape character. Extra vertical-position
		/// and relative-field commands may be appended.
		/// </summary>
		protected string ConvertCommandToXml(string command, CommandTypes commandType, LayoutItem item)
		{
			if (string.IsNullOrEmpty(command))
			{
				return command;
			}

			string textData;
			StringBuilder builder = new StringBuilder(command.Length);
			{
				// With "AB", then an escape and "X1", then an escape and "Y2", the text part is
				// "AB" and the command part yields two command elements, "X1" and "Y2".
				int pos = command.IndexOf('\x1B');
				if (pos < 0)
				{
					textData = command;
					command = string.Empty;
				}
				else
				{
					textData = command.Substring(0, pos);
					command = command.Substring(pos);
				}
			}

			// The print-item name and type decide whether the elements carry item attributes.
			string printItemName = PrinterCommand.GetPrintItemName(item);
			string printItemType = PrinterCommand.GetPrintItemType(item);

			if (string.IsNullOrEmpty(textData) == false)
			{
				string textHeader;
				if (String.IsNullOrEmpty(printItemName) || String.IsNullOrEmpty(printItemType))
				{
					textHeader = string.Format("<textData type=\"{0}\">", (int)commandType);
				}
				else
				{
					string itemName = EscapeXml(printItemName, "\"", "\"");
					textHeader = string.Format("<textData type=\"{0}\" printItemName=\"{1}\" printItemType=\"{2}\">",
						(int)commandType, itemName, printItemType);
				}
				string textFooter = "</textData>";
				string textXmlData = EscapeXml(textData, null, null);

				builder.Append(textHeader);
				builder.Append(textXmlData);
				builder.Append(textFooter);
			}

			// Without an item, the defaults below mark the command as printable and transmittable.
			if (string.IsNullOrEmpty(command) == false)
			{
				bool cmdPritable = true;
				bool cmdEnableTransmissionData = true;
				bool heedLabelItem = true;
				bool tailLabeldItem = true;
				int setPrintCount = 1;
				bool isSetPrint = true;
				PrinterInfo printerInfo = this.PrinterInfo;
				string cmdXmlData = EscapeXml(command, null, null);
				string[] heads = new string[] { "&#x1b;", "&#x1B;", "&#27;" };
				string keyVerticalPosition = "{verticalPosition}";

				if (item != null)
				{
					cmdPritable = item.Printable;
					if (item is LayoutItemField)
					{
						// Transmission data is turned off only for Windows-font fields with empty
						// text.
						cmdEnableTransmissionData = (((item as LayoutItemField).FontType != FontTypes.WindowsFont) || !(string.IsNullOrEmpty((item as LayoutItemField).Text)));
					}
					heedLabelItem = item.HeadLabelItem;
					tailLabeldItem = item.TailLabelItem;
					setPrintCount = item.SetPrintCount;
					// Set-print attributes are written when the layout uses set printing or has a
					// head or tail label.
					isSetPrint = item.LayoutFinder.Settings.IsSetPrint || item.LayoutFinder.Settings.IsHeadLabel || item.LayoutFinder.Settings.IsTailLabel;
				}

				string headerInfo;
				// The firstTimeOnly attribute is added only for header commands that pass
				// IsAddHeaderFirstTimeOnlyAttribute, and only when the printer Type equals the
				// literal compared here.
				if (IsAddHeaderFirstTimeOnlyAttribute(command, commandType) && printerInfo != null && "FX3-LX".Equals(printerInfo.Type))
				{
					headerInfo = string.Format("<command type=\"{0}\" firstTimeOnly=\"{1}\" isPrintable=\"{2}\" isEnableTransmissionData=\"{3}\">",
						(int)commandType, 1, cmdPritable, cmdEnableTransmissionData);
				}
				else if (String.IsNullOrEmpty(printItemName) || String.IsNullOrEmpty(printItemType))
				{
					headerInfo = string.Format("<command type=\"{0}\" isPrintable=\"{1}\" isEnableTransmissionData=\"{2}\">",
						(int)commandType, cmdPritable, cmdEnableTransmissionData);
				}
				else
				{
					string itemName = EscapeXml(printItemName, "\"", "\"");
					// Attribute variants are tried in this order: head label, tail label,
					// set-print layout, then plain. Boolean values are written by string.Format as
					// "True" or "False".
					if(heedLabelItem==true)
					{
						headerInfo = string.Format("<command type=\"{0}\" printItemName=\"{1}\" printItemType=\"{2}\" isPrintable=\"{3}\" isEnableTransmissionData=\"{4}\" isHeadLabelItem=\"{5}\" setPrintCount=\"{6}\">",
							(int)commandType, itemName, printItemType, cmdPritable, cmdEnableTransmissionData, heedLabelItem, setPrintCount);
					}
					else if(tailLabeldItem==true)
					{
						headerInfo = string.Format("<command type=\"{0}\" printItemName=\"{1}\" printItemType=\"{2}\" isPrintable=\"{3}\" isEnableTransmissionData=\"{4}\" isTailLabelItem=\"{5}\" setPrintCount=\"{6}\">",
							(int)commandType, itemName, printItemType, cmdPritable, cmdEnableTransmissionData, tailLabeldItem, setPrintCount);
					}
					else if(isSetPrint==true)
					{
						headerInfo = string.Format("<command type=\"{0}\" printItemName=\"{1}\" printItemType=\"{2}\" isPrintable=\"{3}\" isEnableTransmissionData=\"{4}\" setPrintCount=\"{5}\">",
							(int)commandType, itemName, printItemType, cmdPritable, cmdEnableTransmissionData, setPrintCount);
					}
					else
					{
						headerInfo = string.Format("<command type=\"{0}\" printItemName=\"{1}\" printItemType=\"{2}\" isPrintable=\"{3}\" isEnableTransmissionData=\"{4}\">",
							(int)commandType, itemName, printItemType, cmdPritable, cmdEnableTransmissionData);
					}
				}

				string footerInfo = "</command>";

				/* オプションは縦位置のみでそれ以外は文字デコードの再設計や
				 * デバイス毎に複雑になる為パターンマッチを使用している */
				Layout layout = this.mProjectLayout.LayoutObjectForPreview;
				// Vertical-position handling applies only to JournalVariableSize sheets; otherwise
				// the option stays null.
				LayoutSettings settings = layout.Settings;
				string verticalPositionOption;
				if (settings.SheetType == SheetTypes.JournalVariableSize)
				{
					PrinterCommandVerticalPosition commandVerticalPosition = printerInfo?.CommandVerticalPosition;
					// The prefix is found by formatting the printer's vertical-position command
					// with a placeholder key, removing the key, escaping the result and taking the
					// first escape-separated piece.
					string substitutionCommand = (commandVerticalPosition == null) ? string.Empty : commandVerticalPosition.FormatSubstitutionCommand(keyVerticalPosition);
					string formatCommand = EscapeXml(substitutionCommand.Replace(keyVerticalPosition, String.Empty), null, null);
					string[] param = formatCommand.Split(heads, StringSplitOptions.RemoveEmptyEntries);
					//データ送出のみで判定
					verticalPositionOption = param.Length > 0 ? param[0] : null;
				}
				else
				{
					verticalPositionOption = null;
				}

				// Every segment gets the same header attributes.
				foreach (string cmd in cmdXmlData.Split(heads, StringSplitOptions.RemoveEmptyEntries))
				{
					builder.Append(headerInfo);
					builder.Append(cmd);
					builder.Append(footerInfo);

					// A segment that starts with the vertical-position prefix has the rest taken
					// as a position in dots, unless the rest is the placeholder key itself.
					// int.Parse throws on any other non-numeric rest, and the enclosing
					// ConvertBinary section records that.
					if (!String.IsNullOrEmpty(verticalPositionOption) && cmd.StartsWith(verticalPositionOption))
					{
						string parameter = cmd.Replace(verticalPositionOption, String.Empty);
						if (parameter != keyVerticalPosition)
						{
							int p = int.Parse(parameter);
							PrinterCommandVerticalPosition verticalPosition = printerInfo?.CommandVerticalPosition;
							string option = verticalPosition?.FormatSubstitutionCommand(keyVerticalPosition) ?? string.Empty;

							// 縦位置はドットが求められているので変換無し
							InputDeviceCommandVariableVerticalPosition variableVerticalPosition = this.InputDeviceInfo?.CommandVariableVerticalPosition;
							// The input device's variable vertical-position command is appended
							// right after the segment. It is built through a temporary builder and
							// decoded back to a UTF-8 string; without that formatter nothing is
							// appended.
							string xmlCommand;
							if (variableVerticalPosition == null)
							{
								xmlCommand = null;
							}
							else
							{
								PrinterCommandBuilder printerCommandBuilder = new PrinterCommandBuilder(mProjectLayout, this.mEmbeddedFonts);
								string verticalCommand = variableVerticalPosition.FormatCommand(printerInfo, p, keyVerticalPosition, printerCommandBuilder.mBinaryCommandTable);
								printerCommandBuilder.AddCommand(verticalCommand, CommandOutputFormatTypes.Xml, commandType, item, Encoding.UTF8);
								string outputCommand = string.Empty;
								foreach (byte[] printerCommand in printerCommandBuilder.mCommands)
								{
									outputCommand += Encoding.UTF8.GetString(printerCommand);
								}
								xmlCommand = outputCommand;
							}
							builder.Append(xmlCommand);
						}
					}
				}

				/* バリアブルが使用対象かつ項目が存在の場合に付加 */
				if (item != null && settings.IsEnabledVariableLabel)
				{
					// On variable-label layouts, any command tied to an item also gets the item's
					// relative-field command after all its segments. It is built the same way
					// through a temporary builder.
					string variableCommand;
					InputDeviceCommandVariableSheetRelativeField variableSheetRelativeField = InputDeviceInfo?.CommandVariableSheetRelativeField;
					if (variableSheetRelativeField == null)
					{
						variableCommand = null;
					}
					else
					{
						PrinterCommandBuilder printerCommandBuilder = new PrinterCommandBuilder(mProjectLayout, this.mEmbeddedFonts);
						string relativeCommand = variableSheetRelativeField.FormatCommand(item);
						printerCommandBuilder.AddCommand(relativeCommand, CommandOutputFormatTypes.Xml, commandType, item, Encoding.UTF8);
						string outputCommand = string.Empty;
						foreach (byte[] printerCommand in printerCommandBuilder.mCommands)
						{
							outputCommand += Encoding.UTF8.GetString(printerCommand);
						}
						variableCommand = outputCommand;
					}
					builder.Append(variableCommand);
				}
			}

			// Returns an empty string when neither text nor command segments were produced.
			return builder.ToString();
		}
		

		/// <summary>
		/// Writes the stored chunks to the stream in order, skipping null and empty ones. The
		/// stream is neither flushed nor closed here, and mCommands is left unchanged, so calling
		/// it again writes the same bytes.
		/// </summary>
		public void Save(Stream stream)
		{
			foreach(byte[] item in this.mCommands)
			{
				if (item != null && item.Length > 0)
				{
					stream.Write(item, 0, item.Length);
				}
			}
		}

		/// <summary>
		/// Escapes for element content only; quotes are never escaped by this overload.
		/// </summary>
		public static string EscapeXml(string data)
		{
			return EscapeXml(data, null, null);
		}

		/// <summary>
		/// Returns null for null data. ConvertCommandToXml uses the null form for text and command
		/// bodies, and passes a quote as prefix and suffix for item names written into attributes.
		/// </summary>
		public static string EscapeXml(string data, string prefix, string suffix)
		{
			string result = data;
			if (null != result)
			{
				StringBuilder builder = new StringBuilder();

				// The XML writer escapes markup characters in text content. For example, "a<b&c"
				// becomes "a&lt;b&amp;c".
				using (StringWriter writer = new StringWriter(builder))
				using (XmlTextWriter xml = new XmlTextWriter(writer))
				{
					xml.WriteString(result);
				}

				result = builder.ToString();

				if (prefix != null && suffix != null)
				{
					if (prefix.EndsWith("\"") && suffix.StartsWith("\""))
					{
						// Quotes are escaped only when the value sits between a closing and an
						// opening quote, as in an attribute value. For example, prefix `name="`
						// and suffix `"` turn `a"b` into `a&quot;b`. A null prefix or suffix
						// leaves quotes as they are.
						result = result.Replace("\"", "&quot;");
					}
				}
			}

			return result;
		}

		/// <summary>
		/// True only for Header commands of at least three characters whose characters at index 1
		/// and 2 are "FR". A header starting with an escape followed by "FR" qualifies, but a
		/// two-character string or a Print-type command never does.
		/// </summary>
		private static bool IsAddHeaderFirstTimeOnlyAttribute(string command, CommandTypes commandType)
		{
			bool result = false;

			if (commandType == CommandTypes.Header)
			{
				if (3 <= command.Length)
				{
					// Index 0 is skipped, so only the two characters after the leading one are
					// compared.
					string commandId = command.Substring(1, 2);
					if (commandId.Equals("FR"))
					{
						result = true;
					}
				}
			}

			return result;
		}


		#endregion

		#endregion
	}

	#endregion
}
