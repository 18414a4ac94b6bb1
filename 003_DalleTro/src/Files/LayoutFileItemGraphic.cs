/*
 * Describes a graphic item of a layout for XML serialization, with zoom, alignment and
 * binarization settings. A directly specified bitmap is kept out of the XML itself and instead
 * round-trips through the DirectGraphicData property. On save that property writes the bitmap as
 * PNG bytes in hexBinary; on load it finds the PNG signature in the bytes and decodes the bitmap
 * from that point. The constructor sets the values that stand when an element is absent from the
 * XML.
 */
namespace DalleTro.Files {
	/// <summary>
	/// ファイルのレイアウトのアイテム 画像
	/// </summary>
	[System.Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "Graphic")]
	public class LayoutFileItemGraphic : LayoutFileItem {

		/// <summary>
		/// 種類
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "Type")]
		public GraphicTypes Type;

		/// <summary>
		/// 直接指定の画像
		/// </summary>
		/// <remarks>https://stackoverflow.com/questions/2272109/how-to-serialize-system-drawing-image-to-jsonを見たが</remarks>
		[System.Xml.Serialization.XmlIgnore]
		public System.Drawing.Bitmap DirectGraphic;

		/// <summary>
		/// 直接指定の画像を文字列にする
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "DirectGraphicData", DataType = "hexBinary")]
		public byte[] DirectGraphicData {
			get {
				byte[] result = null;
				//直接指定の画像がある場合
				if (this.DirectGraphic != null) {
					//直接指定の画像をPNGでメモリに書き込む
					using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
						// Saving as PNG keeps the image lossless, whatever format the bitmap was
						// first loaded from.
						this.DirectGraphic.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
						result = ms.ToArray();
					}
				}
				// The bitmap is encoded again on every read, so each call returns a new array, and
				// null when there is no bitmap.
				return result;
			}
			set {
				//空の場合
				if (value == null) {
					//直接指定の画像もnull
					this.DirectGraphic = null;
				} else {
					//PNGデータの開始位置を探す
					int start = FindPngSignature(value);
					//PNGデータがない場合
					if (start < 0) {
						// With no signature anywhere in the data, the bytes are dropped instead of
						// being passed to Bitmap.
						this.DirectGraphic = null;
					} else {
						// Bytes before the signature are skipped: if it starts at offset 3 of a
						// 100-byte array, the stream covers offsets 3 to 99, 97 bytes. The stream
						// is left open because a Bitmap built from a stream keeps reading from it.
						System.IO.MemoryStream ms = new System.IO.MemoryStream(value, start, value.Length - start);
						//ストリームから直接指定の画像を取り出す
						this.DirectGraphic = new System.Drawing.Bitmap(ms);
					}
				}
			}
		}

		/// <summary>
		/// データの中からPNGの開始位置を探す
		/// </summary>
		/// <param name="data">データ</param>
		/// <returns>開始位置 見つからない場合は-1</returns>
		private static int FindPngSignature(byte[] data) {
			// The eight-byte PNG file signature that a PNG stream begins with.
			byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			// The last start tried is Length - 8, so a match can't run past the end; for a 10-byte
			// array starts 0, 1 and 2 are tried, and arrays shorter than eight bytes skip the loop
			// and give -1.
			for (int i = 0; i <= data.Length - signature.Length; i++) {
				int j = 0;
				while (j < signature.Length && data[i + j] == signature[j]) {
					j++;
				}
				if (j == signature.Length) {
					// The first occurrence wins, so a later copy of the signature is never used.
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// グラフィック番号
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "GraphicNo")]
		public int GraphicNo;

		/// <summary>
		/// 入力
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "Input")]
		public bool Input;

		/// <summary>
		/// 二値化の方法
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "BinarizationMethod")]
		public GraphicBinarizationMethodTypes BinarizationMethod;

		/// <summary>
		/// 水平拡張率(%)
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "HorizontalZoom")]
		public double HorizontalZoom;
		/// <summary>
		/// 垂直拡張率(%)
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "VerticalZoom")]
		public double VerticalZoom;
		/// <summary>
		/// 優先する精度
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "PrecisionPriority")]
		public PrecisionPriorityTypes PrecisionPriority;
		/// <summary>
		/// 縦横比を固定する
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "LockAspectRatio")]
		public bool LockAspectRatio;
		/// <summary>
		/// 水平方向の整列
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "HorizontalAlignment")]
		public HorizontalAlignmentTypes HorizontalAlignment;
		/// <summary>
		/// 垂直方向の整列
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "VerticalAlignment")]
		public VerticalAlignmentTypes VerticalAlignment;

		/// <summary>
		/// データ用のデータ設定
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "DataSet")]
		public bool DataSet;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LayoutFileItemGraphic() {
			// Defaults: direct graphic, zoom factor 1.0 on both axes, zoom given priority,
			// top-left alignment; the other fields keep type defaults, such as GraphicNo 0 and
			// false flags.
			this.Type = GraphicTypes.Direct;
			this.HorizontalZoom = 1.0;
			this.VerticalZoom = 1.0;
			this.PrecisionPriority = PrecisionPriorityTypes.Zoom;
			this.HorizontalAlignment = HorizontalAlignmentTypes.Left;
			this.VerticalAlignment = VerticalAlignmentTypes.Top;
		}
	}
}
