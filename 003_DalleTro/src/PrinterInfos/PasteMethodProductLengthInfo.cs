/*
 * Reads a ProductLength element from an XmlReader into four read-only decimals: a minimum, a
 * maximum, a step value and a default position. The constructor zeroes them, and Read replaces
 * each one only when its child element (Min, Max, Accelerations or DefaultValue) is present.
 */
using System;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// 貼付方法とラベル長さ情報を説明するクラス
    /// </summary>
    public class PasteMethodProductLengthInfo
    {

        #region フィールド・プロパティ・タグ

		/// <summary>
		/// ラベル長さの設定値の最小値を表す
		/// </summary>
		private Decimal mProductLengthMin;

		/// <summary>
		/// ラベル長さの設定値の最大値を表す
		/// </summary>
		private Decimal mProductLengthMax;

		/// <summary>
		/// ラベル長さの刻み値を表す
		/// </summary>
		private Decimal mProductLengthAccelerations;

		/// <summary>
		/// ラベル長さの規定値を表す
		/// </summary>
		private Decimal mDefaultProductLengthPosition;

		/// <summary>
		/// ラベル長さの情報を表すタグ
		/// </summary>
		public const String ProductLengthInfo = @"ProductLength";

		/// <summary>
		/// ラベル長さの設定値の最小値を表すタグ
		/// </summary>
		private const String TAG_ProductLengthMinInfo = @"Min";

		/// <summary>
		/// ラベル長さの設定値の最大値を表すタグ
		/// </summary>
		private const String TAG_ProductLengthMaxInfo = @"Max";

		/// <summary>
		/// 刻み値を表すタグ
		/// </summary>
		private const String TAG_ProductLengthAccelerationsInfo = @"Accelerations";

		/// <summary>
		/// 規定値情報を表すタグ
		/// </summary>
		private const String TAG_DefaultProductLengthPositionInfo = @"DefaultValue";


		/// <summary>
		/// ラベル長さの設定値の最小値を取得するプロパティです。
		/// </summary>
		public Decimal ProductLengthMin
		{
			get
			{
				return this.mProductLengthMin;
			}
		}

		/// <summary>
		/// ラベル長さの設定値の最大値を取得するプロパティです。
		/// </summary>
		public Decimal ProductLengthMax
		{
			get
			{
				return this.mProductLengthMax;
			}
		}

		/// <summary>
		/// ラベル長さの刻み値を取得するプロパティです。
		/// </summary>
		public Decimal ProductLengthAccelerations
		{
			get
			{
				return this.mProductLengthAccelerations;
			}
		}

		/// <summary>
		/// ラベル長さの規定値を取得するプロパティです。
		/// </summary>
		public Decimal DefaultProductLengthPosition
		{
			get
			{
				return this.mDefaultProductLengthPosition;
			}
		}

		#endregion

		#region コンストラクタ・ユーティリティメソッド

		/// <summary>
		/// PasteMethodProductLengthInfoクラスのコンストラクタ
		/// </summary>
		public PasteMethodProductLengthInfo()
		{
			// Zero is what each value reports when its child element is absent from the XML.
			this.mProductLengthMin = 0;
			this.mProductLengthMax = 0;
			this.mProductLengthAccelerations = 0;
			this.mDefaultProductLengthPosition = 0;
		}

		/// <summary>
		/// XmlReaderからラベル長さの情報を読み込むメソッド
		/// </summary>
		/// <param name="reader">読み込むXmlReader</param>
		/// <returns>指定したXmlReaderから作成したインスタンス</returns>
		public static PasteMethodProductLengthInfo Read(XmlReader reader)
		{
			PasteMethodProductLengthInfo lPasteMethodProductLengthInfo = new PasteMethodProductLengthInfo();

			// Unlike the other tag constants, the element name constant has no TAG_ prefix, but it
			// is used in the same way to locate the start tag and to stop the loop.
			if (!reader.IsStartElement(ProductLengthInfo))
			{
				reader.ReadToDescendant(ProductLengthInfo);
			}
			// The element goes straight into the child loop without an empty-element check, so it
			// is expected to contain children and a closing tag.
			reader.ReadStartElement(ProductLengthInfo);
			while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != ProductLengthInfo) && !reader.EOF)
			{
				if (reader.IsStartElement())
				{
					switch (reader.Name)
					{
						case TAG_ProductLengthMinInfo:
							// Each value is parsed with the XML decimal format regardless of the
							// machine's culture; for example, "120.5" gives 120.5. The call
							// consumes the child element through its end tag.
							lPasteMethodProductLengthInfo.mProductLengthMin = reader.ReadElementContentAsDecimal();
							break;
						case TAG_ProductLengthMaxInfo:
							lPasteMethodProductLengthInfo.mProductLengthMax = reader.ReadElementContentAsDecimal();
							break;
						case TAG_ProductLengthAccelerationsInfo:
							lPasteMethodProductLengthInfo.mProductLengthAccelerations = reader.ReadElementContentAsDecimal();
							break;
						case TAG_DefaultProductLengthPositionInfo:
							lPasteMethodProductLengthInfo.mDefaultProductLengthPosition = reader.ReadElementContentAsDecimal();
							break;
						default:
							// Unrecognized elements are entered node by node, so their children
							// still reach this switch.
							reader.Read();
							break;
					}
				}
				else
				{
					reader.Read();
				}
			}
			// Consumes the closing ProductLength tag, so the caller's reader continues after it.
			reader.ReadEndElement();

			return lPasteMethodProductLengthInfo;
		}

		#endregion
	}
}
