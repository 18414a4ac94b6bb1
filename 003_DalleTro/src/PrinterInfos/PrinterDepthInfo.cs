namespace DalleTro.PrinterInfos {
	/// <summary>
	/// プリンターの深さ情報を表すクラス
	/// </summary>
	/// <remarks>
	/// プリンターが再現することが
	/// できる情報を含んで扱います。
	/// プリンターの設定変更はしません
	/// 使われ方としては、一覧表を作る時や、
	/// 選択可能なUIに使います
	/// </remarks>
	public class PrinterDepthInfo {

		/// <summary>
		/// 深さのXML用の情報
		/// </summary>
		public const string TAG_Depth = "Depth";
		/// <summary>
		/// 値のXML用の情報
		/// </summary>
		private const string TAG_Value = "Value";
		/// <summary>
		/// コマンドのXML用の情報
		/// </summary>
		private const string TAG_Command = "Command";
		/// <summary>
		/// 説明のXML用の情報
		/// </summary>
		private const string TAG_Description = "Description";

		/// <summary>
		/// 値
		/// </summary>
		/// <remarks>
		/// <para>値とコマンドの書かれ方の例
		/// mm 9.1 CS0
		/// mm 17 CS1 
		/// inch 0.375 CS0
		/// inch 0.7 CS1</para>
		/// <para>0で、コマンドが空の場合はオフのことで
		/// avoid commandsに書かれているデフォルトの情報</para>
		/// </remarks>
		private decimal mValue;
		/// <summary>
		/// コマンド
		/// </summary>
		private string mCommand;
		/// <summary>
		/// 説明
		/// </summary>
		private string mDescription;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PrinterDepthInfo() {
			// The strings start empty, not null, so a Depth element without Command or Description
			// still gives non-null strings.
			this.mCommand = string.Empty;
			this.mDescription = string.Empty;
		}

		/// <summary>
		/// 値
		/// </summary>
		public decimal Value {
			get { return this.mValue; }
		}

		/// <summary>
		/// コマンド
		/// </summary>
		public string Command {
			get { return this.mCommand; }
		}

		/// <summary>
		/// 説明
		/// </summary>
		public string Description {
			get { return this.mDescription; }
		}


		/// <summary>
		/// XMLからプリンターの深さ情報を読み込む
		/// </summary>
		/// <param name="reader">XmlReader</param>
		/// <returns>プリンターの深さ情報 エラー時null</returns>
		public static PrinterDepthInfo Read(System.Xml.XmlReader reader) {
			// Value starts at 0, which together with an empty Command is the "off" entry described
			// for mValue.
			PrinterDepthInfo info = new PrinterDepthInfo();
			//プリンターの深さ情報の場合
			if (!reader.IsStartElement(PrinterDepthInfo.TAG_Depth))
				reader.ReadToDescendant(TAG_Depth);

			//空要素の場合は開始タグだけ読んで終了
			if (reader.IsEmptyElement) {
				reader.ReadStartElement(TAG_Depth);
				return info;
			}
			//プリンターの深さ情報開始タグ
			reader.ReadStartElement(TAG_Depth);
			//プリンターの深さ情報部分で
			while (!(reader.NodeType == System.Xml.XmlNodeType.EndElement &&
							reader.Name == TAG_Depth)) {
				// A truncated document ends the loop here, and the following ReadEndElement then
				// throws.
				if (reader.EOF)//終了の場合
					break;
				//開始タグの場合以外
				if (!reader.IsStartElement()) {
					reader.Read();//次の行へ
					continue;
				}
				//開始タグの種類ごとに
				switch (reader.Name) {
				case TAG_Value://値
					// Parsed with invariant XML number rules, so "9.1" always uses a dot whatever
					// the machine culture.
					info.mValue = reader.ReadElementContentAsDecimal();
					break;
				case TAG_Command://コマンド
					info.mCommand = reader.ReadElementContentAsString();
					break;
				case TAG_Description://説明
					// Descriptions go through the shared language-aware reader, not a plain string
					// read, so they follow the same per-language rules as the rest of the printer
					// description.
					info.mDescription = PrinterInfo.ReadElementContentAsLanguage(reader);
					break;
				default:
					// Unknown elements are walked into node by node, not skipped as a whole.
					reader.Read();//次の行へ
					break;
				}
			}
			//プリンターの深さ情報終了タグ
			reader.ReadEndElement();
			return info;
		}
	}
}
