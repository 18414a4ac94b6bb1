/*
 * Builds the list of currency symbols to output for a device and keeps the record of the previous
 * output in an XML list file. The constructor loads that list. Then, for devices whose symbol type
 * is Optional, it creates one CommandOutputCurrencySymbol for each entry of CurrencySymbol.Items,
 * numbered from 1 and given its recorded row. Update lets every symbol refresh its row and then
 * writes the whole table back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;

namespace DalleTro.CommandBuilder
{
	/// <summary>
	/// 出力する通貨符号の一覧。通貨符号を任意に選べる入力装置(通貨符号種別が Optional)だけが対象です。
	/// 前回の出力は出力先ディレクトリの OutputCurrencySymbolList.xml に記録します。
	/// </summary>
	public class CommandOutputCurrencySymbolCollection
	{
		public const string TableName = "OutputCurrencySymbolList";
		public const string CurrencySymbolListFileName = "OutputCurrencySymbolList.xml";

		private ProjectArchive mProjectArchive;
		private string mOutputListFileName;
		private DataTable mCurrencySymbolOutputData;
		private List<CommandOutputCurrencySymbol> mOutputCurrencySymbols;

		/// <summary>コンストラクタ</summary>
		/// <param name="projectArchive">プロジェクトアーカイブ</param>
		/// <param name="outputDirectory">出力先ディレクトリ</param>
		/// <param name="deviceInfo">出力先デバイス情報</param>
		/// <param name="differenceOnly">差分のみの場合true。falseでは前回の出力をすべて消す</param>
		public CommandOutputCurrencySymbolCollection(ProjectArchive projectArchive, string outputDirectory, DeviceInfo deviceInfo, bool differenceOnly)
		{
			InputDeviceInfo inputDeviceInfo = (deviceInfo == null) ? null : deviceInfo.InputDeviceInfo;
			mProjectArchive = projectArchive;
			mOutputListFileName = Path.Combine(outputDirectory, CurrencySymbolListFileName);
			mOutputCurrencySymbols = new List<CommandOutputCurrencySymbol>();

			mCurrencySymbolOutputData = new DataTable(TableName);
			mCurrencySymbolOutputData.Locale = CultureInfo.InvariantCulture;
			if (!mCurrencySymbolOutputData.Columns.Contains("No"))
			{
				// No is unique, so the table holds at most one recorded row per symbol number.
				mCurrencySymbolOutputData.Columns.Add("No", typeof(int)).Unique = true;
				mCurrencySymbolOutputData.Columns.Add("Name", typeof(string));
				mCurrencySymbolOutputData.Columns.Add("OutputFileLastWriteUtc", typeof(DateTime));
				mCurrencySymbolOutputData.Columns.Add("OutputFileSize", typeof(long));
			}
			try
			{
				// A missing or unreadable list is ignored. The table then stays empty, every
				// symbol gets a null row, and each one is output in full.
				CommandOutputSettings.ReadXmlToDataTable(mCurrencySymbolOutputData, projectArchive, mOutputListFileName);
			}
			catch
			{ }

			// With no input device, or with a symbol type other than Optional, the collection
			// stays empty, but Update still writes back the table read above, unchanged.
			if (inputDeviceInfo == null || inputDeviceInfo.PriceItemInfo.SymbolType != CurrencySymbolTypes.Optional)
			{
				return;
			}
			string commandDataDirectory = inputDeviceInfo.CommandDataDirectory;
			if (!differenceOnly)
			{
				// A full run clears the recorded rows and removes the whole CUR directory before
				// the entries are built, so every entry receives a null row.
				mCurrencySymbolOutputData.Rows.Clear();
				projectArchive.RemoveDirectory(CommandOutputCurrencySymbol.GetCurrencySymbolOutputDirectory(outputDirectory, commandDataDirectory));
			}

			IList<CurrencySymbolItem> items = CurrencySymbol.Items;
			for (int index = 0; index < items.Count; index++)
			{
				// Numbers are 1-based list positions: items[0] becomes symbol 1, so reordering the
				// list changes which file each item maps to.
				int no = index + 1;
				DataRow[] rows = mCurrencySymbolOutputData.Select("No = " + no.ToString(CultureInfo.InvariantCulture));
				// Only a single exact match is used; otherwise the symbol is treated as having no
				// previous output.
				DataRow dataRow = (rows.Length == 1) ? rows[0] : null;
				mOutputCurrencySymbols.Add(new CommandOutputCurrencySymbol(projectArchive, no, items[index], outputDirectory, commandDataDirectory, dataRow, differenceOnly));
			}
		}

		/// <summary>出力する通貨符号</summary>
		public IList<CommandOutputCurrencySymbol> OutputCurrencySymbols
		{
			get { return mOutputCurrencySymbols.AsReadOnly(); }
		}

		/// <summary>出力した分の情報行を更新し、一覧を保存します。保存の失敗は無視します。</summary>
		public void Update()
		{
			foreach (CommandOutputCurrencySymbol currencySymbol in mOutputCurrencySymbols)
			{
				currencySymbol.Update(mProjectArchive, mCurrencySymbolOutputData);
			}
			try
			{
				// Write errors are swallowed, so a failed save only leaves the next
				// difference-only run with the older record.
				CommandOutputSettings.WriteXmlFromDataTable(mCurrencySymbolOutputData, mProjectArchive, mOutputListFileName);
			}
			catch
			{ }
		}
	}
}
