/*
 * Holds how barcode heights in the layout editor are handled, read from a BarcodeBehavior element.
 * Read stores HeightType as raw text, and the property converts it on every get, so an absent,
 * empty or unknown value reads as ExcludingExtension.
 */
using System.Xml;


namespace DalleTro.PrinterInfos {
	/// <summary>
	/// InputDeviceInfo.xmlの&lt;BarcodeBehavior&gt;要素をもたらすデータクラス
	/// </summary>
	public class PrinterBarcodeBehaviorInfo {
		public const string TAG_BarcodeBehavior = "BarcodeBehavior";

		private const string TAG_HeightType = "HeightType";

		private string mHeightType;

		#region 構築/消滅
		public PrinterBarcodeBehaviorInfo() {
			mHeightType = string.Empty;
		}
		#endregion

		/// <summary>
		/// レイアウト編集領域のバーコードの高さへの対応方法
		/// </summary>
		public BarcodeHeightTypes HeightType {
			get {
				return StringToBarcodeHeightTypes(mHeightType);
			}
		}


		public static PrinterBarcodeBehaviorInfo Read(XmlReader reader) {
			PrinterBarcodeBehaviorInfo retval = new PrinterBarcodeBehaviorInfo();

			if (!reader.IsStartElement(TAG_BarcodeBehavior)) {
				reader.ReadToDescendant(TAG_BarcodeBehavior);
			}
			// A self-closing element has no separate end tag for ReadEndElement, so it is consumed
			// with one Read and the defaults are returned.
			if (reader.IsStartElement(TAG_BarcodeBehavior) && reader.IsEmptyElement) {
				reader.Read();
				return retval;
			}
			reader.ReadStartElement(TAG_BarcodeBehavior);
			while ((reader.NodeType != XmlNodeType.EndElement ||
				reader.Name != TAG_BarcodeBehavior) && !reader.EOF) {
				if (reader.IsStartElement()) {
					switch (reader.Name) {
						case(TAG_HeightType):
							retval.mHeightType = reader.ReadElementContentAsString();
							break;
						default:
							reader.Read();
							break;
					}
				} else {
					reader.Read();
				}
			}
			reader.ReadEndElement();

			return retval;
		}


		/// <summary>
		/// BarcodeHeightTypes型へ変換する
		/// </summary>
		/// <param name="barcodeHeightTypesString">変換する文字列</param>
		/// <returns>変換結果</returns>
		public static BarcodeHeightTypes StringToBarcodeHeightTypes(string barcodeHeightTypesString) {
			BarcodeHeightTypes retval;
			// The comparison is exact and case-sensitive against the enum member names; any other
			// text, including null, maps to ExcludingExtension.
			if (barcodeHeightTypesString == BarcodeHeightTypes.ExcludingExtension.ToString()) {
				retval = BarcodeHeightTypes.ExcludingExtension;
			} else if (barcodeHeightTypesString == BarcodeHeightTypes.IncludingExtension.ToString()) {
				retval = BarcodeHeightTypes.IncludingExtension;
			} else {
				retval = BarcodeHeightTypes.ExcludingExtension;
			}
			return retval;
		}
	}
}
