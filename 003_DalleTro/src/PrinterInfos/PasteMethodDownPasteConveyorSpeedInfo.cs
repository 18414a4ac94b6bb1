/*
 * Reads a DownPasteConveyorSpeed element from an XmlReader into four read-only decimals: a
 * minimum, a maximum, a step value and a default. The constructor zeroes them all, and Read
 * replaces each one only when its child element (Min, Max, Accelerations or DefaultValue) appears.
 */
using System;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// 貼付方法とラベル剥離方式の貼付コンベア速度情報を説明するクラス
    /// </summary>
    public class PasteMethodDownPasteConveyorSpeedInfo
    {

        #region フィールド・プロパティ・タグ

		/// <summary>
		/// 貼付コンベア速度の設定値の最小値を表す
		/// </summary> 
		private Decimal mDownPasteConveyorSppedMin;

		/// <summary>
		/// 貼付コンベア速度の設定値の最大値を表す
		/// </summary>
		private Decimal mDownPasteConveyorSppedMax;

		/// <summary>
		/// 貼付コンベア速度の刻み値を表す
		/// </summary>
		private Decimal mDownPasteConveyorAccelerations;

		/// <summary>
		/// 貼付コンベア速度の規定値を表す
		/// </summary>
		private Decimal mDefaultDownPasteConveyorSpped;

		/// <summary>
		/// 貼付コンベア速度の情報を表すタグ
		/// </summary>
		public const String TAG_DownPasteConveyorSpeedInfo = @"DownPasteConveyorSpeed";

		/// <summary>
		/// 貼付コンベア速度の設定値の最小値を表すタグ
		/// </summary>
		private const String TAG_DownPasteConveyorSppedMinInfo = @"Min";

		/// <summary>
		/// 貼付コンベア速度の設定値の最大値を表すタグ
		/// </summary>
		private const String TAG_DownPasteConveyorSppedMaxInfo = @"Max";

		/// <summary>
		/// 刻み値を表すタグ
		/// </summary>
		private const String TAG_DownPasteConveyorAccelerationsInfo = @"Accelerations";

		/// <summary>
		/// 規定値情報を表すタグ
		/// </summary>
		private const String TAG_DefaultDownPasteConveyorSppedInfo = @"DefaultValue";


		/// <summary>
		/// 貼付コンベア速度の設定値の最小値を取得するプロパティです。
		/// </summary>
		public Decimal DownPasteConveyorSppedMin
		{
			get
			{
				return this.mDownPasteConveyorSppedMin;
			}
		}

		/// <summary>
		/// 貼付コンベア速度の設定値の最大値を取得するプロパティです。
		/// </summary>
		public Decimal DownPasteConveyorSppedMax
		{
			get
			{
				return this.mDownPasteConveyorSppedMax;
			}
		}

		/// <summary>
		/// 貼付コンベア速度の刻み値を取得するプロパティです。
		/// </summary>
		public Decimal DownPasteConveyorAccelerations
		{
			get
			{
				return this.mDownPasteConveyorAccelerations;
			}
		}

		/// <summary>
		/// 貼付コンベア速度の規定値を取得するプロパティです。
		/// </summary>
		public Decimal DefaultDownPasteConveyorSpped
		{
			get
			{
				return this.mDefaultDownPasteConveyorSpped;
			}
		}

		#endregion

		#region コンストラクタ・ユーティリティメソッド

		/// <summary>
		/// PasteMethodDownPasteConveyorSpeedInfoクラスのコンストラクタ
		/// </summary>
		public PasteMethodDownPasteConveyorSpeedInfo()
		{
			// Decimal fields are already 0 by default; setting them here makes 0 the stated value
			// for any child that the XML leaves out.
			this.mDownPasteConveyorSppedMin = 0;
			this.mDownPasteConveyorSppedMax = 0;
			this.mDownPasteConveyorAccelerations = 0;
			this.mDefaultDownPasteConveyorSpped = 0;
		}

		/// <summary>
		/// XmlReaderから貼付コンベア速度の情報を読み込むメソッド
		/// </summary>
		/// <param name="reader">読み込むXmlReader</param>
		/// <returns>指定したXmlReaderから作成したインスタンス</returns>
		public static PasteMethodDownPasteConveyorSpeedInfo Read(XmlReader reader)
		{
			PasteMethodDownPasteConveyorSpeedInfo lPasteMethodDownPasteConveyorSpeedInfo = new PasteMethodDownPasteConveyorSpeedInfo();

			// Moves down to the first DownPasteConveyorSpeed descendant if the reader is not
			// already on one.
			if (!reader.IsStartElement(TAG_DownPasteConveyorSpeedInfo))
			{
				reader.ReadToDescendant(TAG_DownPasteConveyorSpeedInfo);
			}
			// There is no IsEmptyElement check here, so the element is expected to have children
			// and a closing tag before the loop starts.
			reader.ReadStartElement(TAG_DownPasteConveyorSpeedInfo);
			while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_DownPasteConveyorSpeedInfo) && !reader.EOF)
			{
				if (reader.IsStartElement())
				{
					switch (reader.Name)
					{
						case TAG_DownPasteConveyorSppedMinInfo:
							// Decimals use the culture-independent XML format, so "1.5" parses and
							// "1,5" throws. The call consumes the whole child element.
							lPasteMethodDownPasteConveyorSpeedInfo.mDownPasteConveyorSppedMin = reader.ReadElementContentAsDecimal();
							break;
						case TAG_DownPasteConveyorSppedMaxInfo:
							lPasteMethodDownPasteConveyorSpeedInfo.mDownPasteConveyorSppedMax = reader.ReadElementContentAsDecimal();
							break;
						case TAG_DownPasteConveyorAccelerationsInfo:
							lPasteMethodDownPasteConveyorSpeedInfo.mDownPasteConveyorAccelerations = reader.ReadElementContentAsDecimal();
							break;
						case TAG_DefaultDownPasteConveyorSppedInfo:
							lPasteMethodDownPasteConveyorSpeedInfo.mDefaultDownPasteConveyorSpped = reader.ReadElementContentAsDecimal();
							break;
						default:
							// Any other element is entered one node at a time, so its children are
							// still checked by name.
							reader.Read();
							break;
					}
				}
				else
				{
					reader.Read();
				}
			}
			// Consumes the closing tag, leaving the reader on the following node.
			reader.ReadEndElement();

			return lPasteMethodDownPasteConveyorSpeedInfo;
		}
		#endregion
	}
}
