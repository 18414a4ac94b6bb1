using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using DalleTro.PrinterCommands;
using DalleTro.PrinterInfos;
using UsbCommandType = DalleTro.PrinterCommands.UsbCommandTable.UsbCommandType;

namespace DalleTro.CommandBuilder
{
	/// <summary>
	/// USB転送の送信フレームを作成するクラスです。
	/// </summary>
	/// <remarks>
	/// Each frame is the format of its command type in the input device's CommandUsb table
	/// (InputDeviceInfo.CommandUsbTable), with the parameters of the format filled by name:
	/// <list type="bullet">
	/// <item>Size: バイト数 of the data; Data: the data itself; CheckSum: the 16-bit sum of the data (CheckSum)</item>
	/// <item>Count: 一覧の件数; Items: the item frames of the list joined (LayoutItemCommand, LayoutListCommand,
	/// KanjiTableHeaderItemCommand or GraphicTableItemCommand, one per entry)</item>
	/// <item>FolderName, LayoutNo, TableNo, TableName, FileName: the values of the entry</item>
	/// </list>
	/// The frame is binary: Data, Items and the names (in the printer's encoding) go into the format
	/// as one character per byte, and the formatted text is turned back into bytes the same way.
	/// </remarks>
	public class UsbCommand
	{
		#region 定数
		private const string ParameterSize = "Size";
		private const string ParameterData = "Data";
		private const string ParameterCheckSum = "CheckSum";
		private const string ParameterCount = "Count";
		private const string ParameterItems = "Items";
		private const string ParameterFolderName = "FolderName";
		private const string ParameterLayoutNo = "LayoutNo";
		private const string ParameterTableNo = "TableNo";
		private const string ParameterTableName = "TableName";
		private const string ParameterFileName = "FileName";

		/// <summary>1文字が1バイトになるエンコーディング（ISO-8859-1）</summary>
		private static readonly Encoding ByteEncoding = Encoding.GetEncoding(28591);
		#endregion

		#region フィールド
		private UsbCommandTable mCommandTable;
		private Encoding mEncoding;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// 装置情報のUSBコマンドテーブルで初期化します。
		/// </summary>
		/// <param name="deviceInfo">転送先の装置情報</param>
		public UsbCommand(DeviceInfo deviceInfo)
		{
			mCommandTable = deviceInfo.InputDeviceInfo.CommandUsbTable;
			mEncoding = deviceInfo.PrinterInfo.Encoding;
		}
		#endregion

		#region 開始・終了
		public Stream GetStartCommand()
		{
			return Build(UsbCommandType.StartCommand, new Entry());
		}

		public Stream GetEndCommand()
		{
			return Build(UsbCommandType.EndCommand, new Entry());
		}
		#endregion

		#region 単一ファイル
		public Stream GetFileListInfoStartCommand()
		{
			return Build(UsbCommandType.FileListInfoStartCommand, new Entry());
		}

		public Stream GetFileListInfoCommand(Stream data)
		{
			return Build(UsbCommandType.FileListInfoCommand, Entry.FromStream(data));
		}

		public Stream GetSystemInfoStartCommand()
		{
			return Build(UsbCommandType.SystemInfoStartCommand, new Entry());
		}

		public Stream GetSystemInfoCommand(Stream data)
		{
			return Build(UsbCommandType.SystemInfoCommand, Entry.FromStream(data));
		}

		public Stream GetPresetTableDefinition1StartCommand()
		{
			return Build(UsbCommandType.PresetTableDefinition1StartCommand, new Entry());
		}

		public Stream GetPresetTableDefinition1Command(Stream data)
		{
			return Build(UsbCommandType.PresetTableDefinition1Command, Entry.FromStream(data));
		}

		public Stream GetPresetTableDefinition2StartCommand()
		{
			return Build(UsbCommandType.PresetTableDefinition2StartCommand, new Entry());
		}

		public Stream GetPresetTableDefinition2Command(Stream data)
		{
			return Build(UsbCommandType.PresetTableDefinition2Command, Entry.FromStream(data));
		}

		public Stream GetPresetTableHeaderStartCommand()
		{
			return Build(UsbCommandType.PresetTableHeaderStartCommand, new Entry());
		}

		public Stream GetPresetTableHeaderCommand(Stream data)
		{
			return Build(UsbCommandType.PresetTableHeaderCommand, Entry.FromStream(data));
		}

		public Stream GetPresetTableDataStartCommand()
		{
			return Build(UsbCommandType.PresetTableDataStartCommand, new Entry());
		}

		public Stream GetPresetTableDataCommand(Stream data)
		{
			return Build(UsbCommandType.PresetTableDataCommand, Entry.FromStream(data));
		}

		public Stream GetSearchNameIndexStartCommand()
		{
			return Build(UsbCommandType.SearchNameIndexStartCommand, new Entry());
		}

		public Stream GetPresetSearchNameIndexDataCommand(Stream data)
		{
			return Build(UsbCommandType.PresetSearchNameIndexCommand, Entry.FromStream(data));
		}

		public Stream GetLayoutSearchNameIndexDataCommand(Stream data)
		{
			return Build(UsbCommandType.LayoutSearchNameIndexCommand, Entry.FromStream(data));
		}

		public Stream GetSearchBarcodeIndexStartCommand()
		{
			return Build(UsbCommandType.SearchBarcodeIndexStartCommand, new Entry());
		}

		public Stream GetPresetSearchBarcodeIndexDataCommand(Stream data)
		{
			return Build(UsbCommandType.PresetSearchBarcodeIndexCommand, Entry.FromStream(data));
		}

		public Stream GetLayoutSearchBarcodeIndexDataCommand(Stream data)
		{
			return Build(UsbCommandType.LayoutSearchBarcodeIndexCommand, Entry.FromStream(data));
		}

		public Stream GetStoreNameTableStartCommand()
		{
			return Build(UsbCommandType.StoreNameTableStartCommand, new Entry());
		}

		public Stream GetStoreNameTableDataCommand(Stream data)
		{
			return Build(UsbCommandType.StoreNameTableCommand, Entry.FromStream(data));
		}
		#endregion

		#region レイアウト
		public Stream GetPresetLayoutStartCommand()
		{
			return Build(UsbCommandType.PresetLayoutStartCommand, new Entry());
		}

		public Stream GetLayoutStartCommand()
		{
			return Build(UsbCommandType.LayoutStartCommand, new Entry());
		}

		/// <summary>
		/// グループ（フォルダ）内のフォーマットの一覧のフレームを返します。
		/// </summary>
		public Stream GetLayoutHeaderCommand(string folderName, IList<FormatCommandFileData> formats)
		{
			Entry list = Entry.FromList(UsbCommandType.LayoutItemCommand, GetLayoutEntries(formats));
			list.FolderName = folderName;
			return Build(UsbCommandType.LayoutHeaderCommand, list);
		}

		/// <summary>
		/// グループ（フォルダ）内のフォーマットのデータのフレームを返します。
		/// </summary>
		public Stream GetLayoutCommand(IList<FormatCommandFileData> formats)
		{
			return Build(UsbCommandType.LayoutCommand, Entry.FromList(UsbCommandType.LayoutListCommand, GetLayoutEntries(formats)));
		}
		#endregion

		#region 漢字テーブル
		public Stream GetKanjiTableStartCommand()
		{
			return Build(UsbCommandType.KanjiTableStartCommand, new Entry());
		}

		public Stream GetKanjiTableHeaderCommand(IList<TableCommandFileData> tables)
		{
			return Build(UsbCommandType.KanjiTableHeaderCommand, Entry.FromList(UsbCommandType.KanjiTableHeaderItemCommand, GetTableEntries(tables)));
		}

		/// <summary>
		/// テーブルのデータのフレームを返します。The entry values of a one-table list are the
		/// list's own, so the format needs no item command.
		/// </summary>
		public Stream GetKanjiTableCommand(IList<TableCommandFileData> tables)
		{
			return Build(UsbCommandType.KanjiTableCommand, Entry.FromList(null, GetTableEntries(tables)));
		}
		#endregion

		#region グラフィックテーブル
		public Stream GetGraphicTableStartCommand()
		{
			return Build(UsbCommandType.GraphicTableStartCommand, new Entry());
		}

		public Stream GetGraphicTableHeaderCommand(Stream header)
		{
			return Build(UsbCommandType.GraphicTableHeaderCommand, Entry.FromStream(header));
		}

		public Stream GetGraphicTableCommand(IList<GraphicTableFileData> graphics)
		{
			List<Entry> entries = new List<Entry>();
			foreach (GraphicTableFileData graphic in graphics)
			{
				Entry entry = Entry.FromStream(graphic.FileData);
				entry.FileName = Path.GetFileName(graphic.FileName);
				entries.Add(entry);
			}
			return Build(UsbCommandType.GraphicTableCommand, Entry.FromList(UsbCommandType.GraphicTableItemCommand, entries));
		}

		/// <summary>
		/// グラフィックテーブルのヘッダをUSB転送用のデータにして返します。
		/// </summary>
		/// <remarks>
		/// The list file is sent as it was output for the device; the graphics it names follow in
		/// their own frames (GetGraphicTableCommand). The copy is the caller's to close, apart from
		/// the archive entry it was read from.
		/// </remarks>
		public static Stream ChangeGraphicTableFormat(Stream header, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, InputDeviceGraphicTableInfo graphicTableInfo)
		{
			MemoryStream result = new MemoryStream(Entry.FromStream(header).Data);
			return result;
		}
		#endregion

		#region 非公開メソッド
		private static List<Entry> GetLayoutEntries(IList<FormatCommandFileData> formats)
		{
			List<Entry> entries = new List<Entry>();
			foreach (FormatCommandFileData format in formats)
			{
				Entry entry = Entry.FromStream(format.FileData);
				entry.LayoutNo = format.LayoutNo;
				entries.Add(entry);
			}
			return entries;
		}

		private static List<Entry> GetTableEntries(IList<TableCommandFileData> tables)
		{
			List<Entry> entries = new List<Entry>();
			foreach (TableCommandFileData table in tables)
			{
				Entry entry = Entry.FromStream(table.FileData);
				entry.TableNo = table.TableNo;
				entry.TableName = table.TableName;
				entries.Add(entry);
			}
			return entries;
		}

		/// <summary>
		/// コマンド種別の書式にエントリの値を入れてフレームを作成します。
		/// </summary>
		private Stream Build(UsbCommandType type, Entry entry)
		{
			byte[] frame = Format(type, entry);
			return new MemoryStream(frame, false);
		}

		private byte[] Format(UsbCommandType type, Entry entry)
		{
			PrinterCommandFormat format = mCommandTable.GetCommandFormat(type);
			foreach (PrinterCommandParameter parameter in format.Parameters)
			{
				switch (parameter.Name)
				{
					case ParameterSize:
						parameter.Value = entry.Data.Length;
						break;
					case ParameterData:
						parameter.Value = ByteEncoding.GetString(entry.Data);
						break;
					case ParameterCheckSum:
						CheckSum checkSum = new CheckSum();
						checkSum.Update(entry.Data);
						parameter.Value = checkSum.Value;
						break;
					case ParameterCount:
						parameter.Value = entry.Items.Count;
						break;
					case ParameterItems:
						// 一覧の項目ごとのフレームをつなげる
						List<byte> items = new List<byte>();
						foreach (Entry item in entry.Items)
						{
							items.AddRange(Format(entry.ItemType.Value, item));
						}
						parameter.Value = ByteEncoding.GetString(items.ToArray());
						break;
					case ParameterFolderName:
						parameter.Value = ByteEncoding.GetString(mEncoding.GetBytes(entry.FolderName ?? string.Empty));
						break;
					case ParameterLayoutNo:
						parameter.Value = entry.LayoutNo;
						break;
					case ParameterTableNo:
						parameter.Value = entry.TableNo;
						break;
					case ParameterTableName:
						parameter.Value = ByteEncoding.GetString(mEncoding.GetBytes(entry.TableName ?? string.Empty));
						break;
					case ParameterFileName:
						parameter.Value = ByteEncoding.GetString(mEncoding.GetBytes(entry.FileName ?? string.Empty));
						break;
					default:
						// 未知のパラメータではフレームを作れない
						throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "{0}: {1}", type, parameter.Name));
				}
			}
			return ByteEncoding.GetBytes(format.FormatCommand());
		}
		#endregion

		#region 構造体など
		/// <summary>
		/// フレームに入れる値。A list entry holds its items and the data of all of them joined; the
		/// values of the first item are the list's own, for formats that carry one entry.
		/// </summary>
		private class Entry
		{
			public byte[] Data = new byte[0];
			public string FolderName;
			public int LayoutNo;
			public int TableNo;
			public string TableName;
			public string FileName;
			public UsbCommandType? ItemType;
			public IList<Entry> Items = new List<Entry>();

			/// <summary>
			/// ストリームの先頭からすべてのデータを読み込みます。
			/// </summary>
			public static Entry FromStream(Stream stream)
			{
				if (stream.CanSeek)
				{
					stream.Seek(0, SeekOrigin.Begin);
				}
				using (MemoryStream data = new MemoryStream())
				{
					stream.CopyTo(data);
					return new Entry { Data = data.ToArray() };
				}
			}

			public static Entry FromList(UsbCommandType? itemType, IList<Entry> items)
			{
				Entry list = new Entry { ItemType = itemType, Items = items };
				List<byte> data = new List<byte>();
				foreach (Entry item in items)
				{
					data.AddRange(item.Data);
				}
				list.Data = data.ToArray();
				if (items.Count > 0)
				{
					list.LayoutNo = items[0].LayoutNo;
					list.TableNo = items[0].TableNo;
					list.TableName = items[0].TableName;
					list.FileName = items[0].FileName;
				}
				return list;
			}
		}
		#endregion
	}
}
