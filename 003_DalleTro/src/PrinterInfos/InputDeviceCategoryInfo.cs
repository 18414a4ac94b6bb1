/*
 * Reads the Category element from an XmlReader into three read-only values: a recursion count
 * limit, an entry limit and a preset-table sort flag. The constructor sets the recursion limit to
 * -1, and Read overwrites each value only when its child element is present.
 */
using System.Xml;

namespace DalleTro.PrinterInfos
{
	/// <summary>
	/// カテゴリ機能を説明するクラスです。
	/// </summary>
	public class InputDeviceCategoryInfo
	{
		#region フィールド・プロパティ・タグ

		/// <summary>
		/// 選択項目の数、レイアウトの場合は4を示します。
		/// </summary>
		private int mRecursiveCountMax;

		/// <summary>
		/// 選択肢の登録数の最大値を示します。
		/// </summary>
		private int mEntryMax;

		/// <summary>
		/// カテゴリ機能を表すXMLタグ
		/// </summary>
		public const string TAG_Category = @"Category";

		/// <summary>
		/// 選択項目の数、レイアウトの場合は4を表すXMLタグ
		/// </summary>
		private const string TAG_RecursiveCountMax = @"RecursiveCountMax";

		/// <summary>
		/// 選択肢の登録数の最大値を表すXMLタグ
		/// </summary>
		private const string TAG_EntryMax = @"EntryMax";

		/// <summary>
		/// 参照テーブルからソートするかどうかを表すXMLタグ
		/// </summary>
		private const string TAG_IsSortPresetTable = @"IsSortPresetTable";

		private bool mIsSortByPresetTable;

		/// <summary>
		/// 参照テーブルからソートするかどうかを取得します。
		/// </summary>
		public bool IsSortByPresetTable { get { return this.mIsSortByPresetTable; } }

		/// <summary>
		/// 選択項目の数、レイアウトの場合は4を取得するプロパティです。
		/// </summary>
		public int RecursiveCountMax
		{
			get
			{
				return this.mRecursiveCountMax;
			}
		}

		/// <summary>
		/// 選択肢の登録数の最大値を取得するプロパティです。
		/// </summary>
		public int EntryMax
		{
			get
			{
				return this.mEntryMax;
			}
		}
		#endregion

		#region コンストラクタ・メソッド

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public InputDeviceCategoryInfo()
		{
            //責務：DEFAULT値の設定
            this.mRecursiveCountMax = -1;
        }

		/// <summary>
		/// 指定したXmlReaderから読み込んだカテゴリ情報を作成します。
		/// </summary>
		/// <param name="reader">XmlReader</param>
		/// <param name="edition">エディション</param>
		public static InputDeviceCategoryInfo Read(XmlReader reader, Editions edition)
		{
			// If there is no RecursiveCountMax child, the -1 from the constructor is kept;
			// EntryMax and the sort flag default to 0 and false.
			InputDeviceCategoryInfo lCategory = new InputDeviceCategoryInfo();
			if (!reader.IsStartElement(TAG_Category))
			{
				reader.ReadToDescendant(TAG_Category);
			}
			// For a self-closing Category tag, ReadStartElement alone moves past it and the
			// defaults are returned; a non-empty tag goes on to the child loop.
			if (reader.IsEmptyElement)
			{
				reader.ReadStartElement(TAG_Category);
				return lCategory;
			}
			reader.ReadStartElement(TAG_Category);

			while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_Category) && !reader.EOF)
			{
				if (reader.IsStartElement())
				{
					switch (reader.Name)
					{
						case TAG_RecursiveCountMax:
							// Each Read*Content call consumes the whole child element and throws
							// if its text does not parse as the expected type.
							lCategory.mRecursiveCountMax = reader.ReadElementContentAsInt();
							break;
						case TAG_EntryMax:
							lCategory.mEntryMax = reader.ReadElementContentAsInt();
							break;
						case TAG_IsSortPresetTable:
							lCategory.mIsSortByPresetTable = reader.ReadElementContentAsBoolean();
							break;
						default:
							// Unknown elements are stepped into one node at a time, so their
							// children are still tested against the switch.
							reader.Read();
							break;
					}
				}
				else
				{
					reader.Read();
				}
			}

			// Consumes the closing Category tag, so the caller continues from the next node.
			reader.ReadEndElement();

			return lCategory;
		}
		#endregion
	}
}
