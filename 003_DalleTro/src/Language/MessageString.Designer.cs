namespace DalleTro.Language {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MessageString {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MessageString() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DalleTro.Language.MessageString", typeof(MessageString).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   {0}.{1}と違うプリンタのファイルです。
        ///印刷枠は取り込まれません。
        ///
        ///続けますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AddFileDifferentPrinter {
            get {
                return ResourceManager.GetString("AddFileDifferentPrinter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   バーコード入力できる文字数を超過しました。
        ///変更後のバーコードタイプで都度入力できる文字数は{0}桁です。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string BarcodeInputLengthChanged {
            get {
                return ResourceManager.GetString("BarcodeInputLengthChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＡＳＣＩＩ表示のバーコード（JAN八桁、JAN十三桁、ITF、NW-７、２of５、CODE３９）は背印刷を行えないため、印刷枠幅１～３ドットの描画はされません。
        ///コントロールパネルで２，５mm端数処理を印刷時補正に設定することにより印刷はされます。
        ///よろしいですか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string BarcodeWidth1Confirmation {
            get {
                return ResourceManager.GetString("BarcodeWidth1Confirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プリンタ設定でサポートしていない設定です。
        ///角丸を使用することはできません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ChangePrinterCornerRadiusUnavailable {
            get {
                return ResourceManager.GetString("ChangePrinterCornerRadiusUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}と用紙幅、用紙高さが一致しないプリンタ設定のため、以下の印刷枠は、枠同士の重なりやシート内に収まらなくなる可能性があります。
        ///
        ///{1}
        ///
        ///プリンタ設定を変更しますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ChangePrinterSheetNameChanged {
            get {
                return ResourceManager.GetString("ChangePrinterSheetNameChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}と連続紙／短冊／転写シートの種別が一致しない プリンタ設定のため、
        ///印刷枠の種類に対応していない印刷枠があります。
        ///以下の印刷枠は、枠からはみ出したり、部分的に印刷されない可能性があります。
        ///
        ///{1}
        ///
        ///プリンタ設定を変更しますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ChangePrinterSheetTypeChanged {
            get {
                return ResourceManager.GetString("ChangePrinterSheetTypeChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   すでに同名のフォルダが存在します。
        ///プロジェクトファイル {0} を上書きしてもよろしいですか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ConfirmationOverwriteProjectFolder {
            get {
                return ResourceManager.GetString("ConfirmationOverwriteProjectFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   入力したデータ内容を削除しますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataSetConfirmation {
            get {
                return ResourceManager.GetString("DataSetConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   入力文字列より表示文字枠が長い文字列が設定されています。
        ///
        ///入力文字列、表示文字枠で文字の開始位置が違う文字を含む場合は、正しく入力文字列が入力されない可能性があります。
        ///※例：「m」表示文字枠の「－」の場合入力文字列「m」のままでは取り込まれません。
        ///
        ///それでもよろしいですか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataSetLengthConfirmation {
            get {
                return ResourceManager.GetString("DataSetLengthConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字もしくは数値文字以外の文字が入っています。
        ///入力文字列は取り込まれません。
        ///
        ///続けますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataSetNameConfirmation {
            get {
                return ResourceManager.GetString("DataSetNameConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   一部の入力文字列がバーコード文字と一致しないので、正しいデータで印刷できない場合があります。
        ///
        ///続けますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataSetSearchBarcodeConfirmation {
            get {
                return ResourceManager.GetString("DataSetSearchBarcodeConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データセットに入力した文字数が、指定のデータ種別で入力できる文字数より大きい値です。
        ///
        ///データ種別で入力できる文字数である、先頭の{0}桁以外は破棄されます。
        ///※例えば、入力した文字数が{1}桁、データ種別で入力できる文字数が{2}桁の場合、先頭{2}桁以外は取り込まれません。
        ///
        ///続けますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataTypeInputLengthConfirmation {
            get {
                return ResourceManager.GetString("DataTypeInputLengthConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FTPアップロードフォルダー内のすべてのファイルを削除しますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DeleteFilesInFtpUploadFolder {
            get {
                return ResourceManager.GetString("DeleteFilesInFtpUploadFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   対象のレイアウトファイルは訂正して取り込みました。
        ///取り込んだレイアウトの内容を確認してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileErrorCorrectedWarning {
            get {
                return ResourceManager.GetString("FileErrorCorrectedWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定のフォルダーが存在しないため作成しますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FolderCreationConfirmation {
            get {
                return ResourceManager.GetString("FolderCreationConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   取り込む画像で、「反転」の設定が解除されます。
        ///よろしいですか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string InputGraphicReverseWarning {
            get {
                return ResourceManager.GetString("InputGraphicReverseWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   取り込む画像で、「サイズ」および「反転」の設定が解除されます。
        ///よろしいですか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string InputGraphicSizeAndReverseWarning {
            get {
                return ResourceManager.GetString("InputGraphicSizeAndReverseWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   取り込む画像で、「サイズ」の設定が解除されます。
        ///よろしいですか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string InputGraphicSizeConfirmation {
            get {
                return ResourceManager.GetString("InputGraphicSizeConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   複数の{0}が接続されています。
        ///取込み可能なプリンタを複数台接続している場合は切断し、対象プリンタを含めて１台のみ接続して下さい。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MulutipleDevices {
            get {
                return ResourceManager.GetString("MulutipleDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存先フォルダーが存在しないため、保存に失敗しました。
        ///プロジェクトファイルに保存し直しますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NonArchiveProjectConfirmation {
            get {
                return ResourceManager.GetString("NonArchiveProjectConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}が接続されていません。
        ///取込み可能なプリンタを１台のみ接続して下さい。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NotFoundDevices {
            get {
                return ResourceManager.GetString("NotFoundDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}と違うプリンタのレイアウトがあります。
        ///貼り付けできないためスキップしますがよろしいですか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PasteObjectDifferentPrinter {
            get {
                return ResourceManager.GetString("PasteObjectDifferentPrinter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   名前が重複しています。
        ///オブジェクト名を「{0}」に変更して貼り付けますがよろしいですか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PasteObjectDuplicateNameConfirmation {
            get {
                return ResourceManager.GetString("PasteObjectDuplicateNameConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}、{1}の設定に、 表示文字枠と入力文字列の文字幅・文字高さ、表示文字枠の文字に対して入力文字列の文字が異なる場合は、正しく入力文字列が入力できない可能性があります。
        ///それでもよろしいですか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PresetTableDefinitionInputCharacterTypeCheckDifferent {
            get {
                return ResourceManager.GetString("PresetTableDefinitionInputCharacterTypeCheckDifferent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   不正な文字が含まれています。
        ///{0}、{1}の設定に、 表示文字枠と入力文字列の文字幅・文字高さ、表示文字枠の文字に対して入力文字列の文字が異なる場合は、正しく入力文字列が入力できない可能性があります。
        ///
        ///続けますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PresetTableDefinitionInputCharacterTypeCheckDifferentInvalid {
            get {
                return ResourceManager.GetString("PresetTableDefinitionInputCharacterTypeCheckDifferentInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}．{1}の設定に、表示文字枠と入力文字列の文字数が一致していない場合は、正しく入力文字列が入力できない可能性があります。
        ///それでもよろしいですか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PresetTableDefinitionInputLengthCheckDifferent {
            get {
                return ResourceManager.GetString("PresetTableDefinitionInputLengthCheckDifferent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   不正な文字が含まれています。
        ///{0}、{1}の設定に、表示文字枠と入力文字列の文字数が一致していない場合は、正しく入力文字列が入力できない可能性があります。
        ///
        ///続けますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PresetTableDefinitionInputLengthCheckDifferentInvalid {
            get {
                return ResourceManager.GetString("PresetTableDefinitionInputLengthCheckDifferentInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字種別で指定された入力できる最大値が反映されます。
        ///よろしいですか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PresetTableDefinitionLengthConfirmation {
            get {
                return ResourceManager.GetString("PresetTableDefinitionLengthConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}の要素数と{1}．{2}の入力可能な文字数が一致しないため、指定可能範囲と入力可能な文字数で大きい方の値となります。
        ///続けますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PresetTableDefinitionLengthDifferent {
            get {
                return ResourceManager.GetString("PresetTableDefinitionLengthDifferent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}の要素数と{1}．{2}の入力可能な文字数が一致しないため、指定可能範囲と入力可能な文字数で大きい方の値となります。
        ///
        ///不正な文字が含まれています。
        ///既存のデータが削除されます。
        ///
        ///それでもよろしいですか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PresetTableDefinitionLengthDifferentInvalid {
            get {
                return ResourceManager.GetString("PresetTableDefinitionLengthDifferentInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}の要素数が{1}．{2}の入力可能最大文字数より大きいので、入力可能な文字数に合わせて要素数が更新されます。
        ///続けますか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PresetTableDefinitionLengthLarger {
            get {
                return ResourceManager.GetString("PresetTableDefinitionLengthLarger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}の要素数が{1}．{2}の入力可能最大文字数より大きいので、入力可能な文字数に合わせて要素数が更新されます。
        ///
        ///不正な文字が含まれています。
        ///既存のデータが削除されます。
        ///
        ///それでもよろしいですか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PresetTableDefinitionLengthLargerInvalid {
            get {
                return ResourceManager.GetString("PresetTableDefinitionLengthLargerInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プライスチェックデジット印刷が選択されているため、切替後に入力データは正しくない可能性があります。
        ///データセット画面を表示して、入力データの確認、訂正をしてください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PriceCheckDigitBarcodeConfirmation {
            get {
                return ResourceManager.GetString("PriceCheckDigitBarcodeConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「.csv」ファイルを取り込みました。
        ///取り込んだ文字表の内容を確認してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string TableConversion {
            get {
                return ResourceManager.GetString("TableConversion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   入力データが登録されました。
        ///文字表の【{0}】{2}以程度で打ち切り表示です。
        ///文字表の行数拡張をしてください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string TableLengthConfirmation {
            get {
                return ResourceManager.GetString("TableLengthConfirmation", resourceCulture);
            }
        }
    }
}
