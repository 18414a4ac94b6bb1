/*
 * Wraps one graphic-table entry (a registration number, a name and a bitmap) around a backing
 * GraphicTableFileRecord and serializes it into several printer command layouts. Every property
 * reads and writes the backing record directly, and the setters raise mIsChanged only when the
 * stored value actually changes. The command builders turn the record into string arrays: CSV,
 * fixed-width, tab-delimited and export. GetOutputDataFromFixedCommandData reads a fixed-width
 * block back, using the same field order and widths as GetCommandFixedFormatData.
 * SetGraphicTableFile hands the backing record to a table file, but only when the entry is not
 * empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using DalleTro.Language;
using DalleTro.Files;
using DalleTro.CommandBuilder;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    /// <summary>
    /// グラフィックテーブルレコードクラス
    /// </summary>
    [Serializable]
    public class GraphicTableRecord : TableRecord
    {
        //エクスポートファイル名書式
        const string ExportedBitmapFileNameFormat = "#{0:D4}_{1}.bmp";
        //Elabeへのエクスポートファイル名書式
        const string ExportedBitmapFileNameElabeFormat = "#{0:D4}.bmp";

        //フレキシブルコマンド登録フラグ 01 デバイスが登録する
        const string OutputFlag = "01";
        //出力ビットマップデータサイズ桁数
        const int OutputBitmapSizeLength = 5;

        /// <summary>
        /// Lazily created 1×1 placeholder shared by all instances; a 1×1 bitmap is also the size
        /// that the Graphic setter stores as null.
        /// </summary>
        static Bitmap mEmptyGraphic = null;
        /// <summary>
        /// Lazily created 1×1 white placeholder after threshold binarization, shared by all
        /// instances.
        /// </summary>
        static Bitmap mEmptyGraphic1bpp = null;

        /// <summary>
        /// Backing storage for every property; Clone and the copy constructor replace it with a
        /// cloned instance instead of sharing it.
        /// </summary>
        GraphicTableFileRecord mGraphicTableFileRecord;

        /// <summary>
        /// Not serialized, so a deserialized record starts with mIsChanged false whatever it was
        /// before.
        /// </summary>
        [NonSerialized]
        bool mIsChanged = false;

        /// <summary>
        /// One record decoded from a fixed-width command block, in the field order written by
        /// GetCommandFixedFormatData.
        /// </summary>
        public struct OutputData
        {
            public int RegistrationNo;
            public string GraphicName;
            /// <summary>
            /// Holds the registration flag bytes decoded as text, read with the byte width of
            /// OutputFlag.
            /// </summary>
            public string Flag;
            public string FileName;
            /// <summary>
            /// Output bitmap byte length parsed from the five-digit size field.
            /// </summary>
            public int DataSize;
        }

        public GraphicTableRecord(int recordNo)
        {
            mGraphicTableFileRecord = new GraphicTableFileRecord();
            mGraphicTableFileRecord.RecordNo = recordNo;
        }

        public GraphicTableRecord(GraphicTableFileRecord fileData)
        {
            // Wraps the given object without copying it, so every later property edit writes
            // straight into the caller's record.
            mGraphicTableFileRecord = fileData;
        }

        public GraphicTableRecord(int recordNo, string[] externalFileData)
        {
            mGraphicTableFileRecord = new GraphicTableFileRecord();
            mGraphicTableFileRecord.RecordNo = recordNo;

            int index = 0;

            // Goes through the setters rather than the backing fields, so "007" is stored as "7",
            // text that is not digits becomes empty, a null name becomes empty, and mIsChanged may
            // be raised.
            RegistrationNoString = externalFileData[index + 0];

            GraphicName = externalFileData[index + 1] ?? string.Empty;
        }

        public GraphicTableRecord(int recordNo, GraphicTableRecord original)
        {
            // The backing record is cloned so the two records don't share storage; only RecordNo
            // differs, and the row height and changed flag are carried over.
            mGraphicTableFileRecord = (GraphicTableFileRecord)original.mGraphicTableFileRecord.Clone();
            mGraphicTableFileRecord.RecordNo = recordNo;

            this.DisplayRowHeight = original.DisplayRowHeight;
            this.mIsChanged = original.mIsChanged;
        }

        // 深いコピー
        public override object Clone()
        {
            // The base copy would still point at the original's backing record, so it is replaced
            // with a clone; edits to the copy then go to its own object.
            GraphicTableRecord clone = (GraphicTableRecord)base.Clone();
            if (this.mGraphicTableFileRecord != null)
            {
                clone.mGraphicTableFileRecord = (GraphicTableFileRecord)this.mGraphicTableFileRecord.Clone();
            }
            return clone;
        }

        public override string ToString()
        {
            string strNo;
            // Shows nothing unless the registration number parses: "12" with name "Logo" gives
            // "[12] Logo", "12" with no name gives "[12]", and an empty number gives "" even when
            // a name is set. The converters skip records whose text is empty.
            if (IsEnabledRegistrationNo)
            {
                strNo = RegistrationNo.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                strNo = string.Empty;
            }

            string displayText;
            if (string.IsNullOrEmpty(strNo))
            {
                displayText = string.Empty;
            }
            else
            {
                displayText = "[" + strNo + "]";

                string strName = this.GraphicName;
                if (!string.IsNullOrEmpty(strName))
                {
                    displayText += " " + strName;
                }
            }

            return displayText;
        }

        public static Bitmap EmptyGraphic
        {
            get
            {
                if (mEmptyGraphic == null)
                {
                    // Transparent white (alpha 0), so the placeholder draws as nothing.
                    mEmptyGraphic = new Bitmap(1, 1);
                    using (Graphics g = Graphics.FromImage(mEmptyGraphic))
                    {
                        g.Clear(Color.FromArgb(0, Color.White));
                    }
                }
                return mEmptyGraphic;
            }
        }

        public static Bitmap EmptyGraphic1bpp
        {
            get
            {
                if (mEmptyGraphic1bpp == null)
                {
                    Bitmap baseGraphic = new Bitmap(1, 1);
                    using (Graphics g = Graphics.FromImage(baseGraphic))
                    {
                        g.Clear(Color.White);
                    }
                    // Binarized with the same Threshold method the Graphic setter uses, so the
                    // placeholder has the same pixel format as stored graphics.
                    mEmptyGraphic1bpp = Bitmap2.TransformFormat(baseGraphic, Bitmap2.BinarizationMethodTypes.Threshold);
                }
                return mEmptyGraphic1bpp;
            }
        }

        /// <summary>
        /// レコードNoゲッター
        /// </summary>
        public override int RecordNo
        {
            get
            {
                return mGraphicTableFileRecord.RecordNo;
            }
        }

        /// <summary>
        /// 登録No.ゲッター/セッター
        /// </summary>
        public override int RegistrationNo
        {
            get
            {
                int registrationNo;
                // NumberStyles.None accepts only plain digits: "007" gives 7, while "-5", " 5" or
                // "" fail and yield 0. Check IsEnabledRegistrationNo to tell a real 0 from a
                // missing number.
                bool isEnabled = int.TryParse(mGraphicTableFileRecord.RegistrationNo, NumberStyles.None, CultureInfo.InvariantCulture, out registrationNo);
                if (!isEnabled)
                {
                    //書式指定が不正だったら
                    registrationNo = 0;// デフォルト値を return
                }

                return registrationNo;
            }
        }

        /// <summary>
        /// 登録No..入力済判定
        /// </summary>
        public override bool IsEnabledRegistrationNo
        {
            get
            {
                int registrationNo;
                // Uses the same parse rules as RegistrationNo; true means the stored string is all
                // digits and fits in an int.
                bool isEnabled = int.TryParse(mGraphicTableFileRecord.RegistrationNo, NumberStyles.None, CultureInfo.InvariantCulture, out registrationNo);
                return isEnabled;
            }
        }

        /// <summary>
        /// 登録No.文字列ゲッター/セッター
        /// </summary>
        public override string RegistrationNoString
        {
            get
            {
                return mGraphicTableFileRecord.RegistrationNo;
            }

            set
            {
                int registrationNo;
                // Normalizes input before comparing: "0012" is stored as "12", and "abc" or null
                // is stored as "". Setting "0012" over "12" therefore leaves mIsChanged untouched.
                bool isEnabled = int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out registrationNo);

                string newValue;
                if (isEnabled)
                {
                    newValue = registrationNo.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    newValue = string.Empty;
                }

                string oldValue = mGraphicTableFileRecord.RegistrationNo;

                if (oldValue != newValue)
                {
                    mGraphicTableFileRecord.RegistrationNo = newValue;

                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// グラフィック名称ゲッター/セッター
        /// </summary>
        [LocalizedDisplayName("DisplayNameGraphicTableGraphicName")]
        public string GraphicName
        {
            get
            {
                return mGraphicTableFileRecord.GraphicName;
            }

            set
            {
                // Null is stored as an empty string, so the GraphicName getter doesn't return null
                // for values set through this setter.
                if (value == null)
                {
                    value = string.Empty;
                }

                string oldValue = mGraphicTableFileRecord.GraphicName;

                if (oldValue != value)
                {
                    mGraphicTableFileRecord.GraphicName = value;

                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// グラフィックゲッター/セッター
        /// </summary>
        [LocalizedDisplayName("DisplayNameGraphicTableGraphic")]
        public Bitmap Graphic
        {
            get
            {
                return mGraphicTableFileRecord.Graphic;
            }
            set
            {
                Bitmap oldValue = mGraphicTableFileRecord.Graphic;

                // Compares references, so assigning the same Bitmap object again changes nothing
                // and does not mark the record changed.
                if (oldValue != value)
                {
                    if (value == null)
                    {
                        mGraphicTableFileRecord.Graphic = null;
                    }
                    else
                    {
                        Size size = value.Size;
                        // A 1×1 image counts as "no graphic", so assigning either EmptyGraphic
                        // placeholder clears the stored graphic.
                        if (size.Width == 1 && size.Height == 1)
                        {
                            mGraphicTableFileRecord.Graphic = null;
                        }
                        else
                        {
                            // Any other image is stored as the result of Bitmap2.TransformFormat
                            // with threshold binarization, not as the assigned object.
                            mGraphicTableFileRecord.Graphic = Bitmap2.TransformFormat(value, Bitmap2.BinarizationMethodTypes.Threshold);
                        }
                    }

                    mIsChanged = true;
                }
            }
        }

        public string ExportedBitmapFileName
        {
            get
            {
                // With RegistrationNo 12 and name "Logo" this gives "#0012_Logo.bmp"; D4 only
                // pads, so 12345 gives "#12345_Logo.bmp", and an unset number gives "#0000_…".
                string fileName = String.Format(CultureInfo.InvariantCulture, ExportedBitmapFileNameFormat, RegistrationNo, GraphicName);
                return fileName;
            }
        }

        //ELabeコア用　サフィックスを省略する（データはデバイスで削除する）
        public string ExportedBitmapFileNameElabe
        {
            get
            {
                // Same numbering without the name, e.g. RegistrationNo 12 gives "#0012.bmp".
                string fileName = String.Format(CultureInfo.InvariantCulture, ExportedBitmapFileNameElabeFormat, RegistrationNo);
                return fileName;
            }
        }

        public bool IsEmpty
        {
            get
            {
                // The record is empty only when all three are unset: no parsable registration
                // number, an empty name and a null graphic. Any one of them makes it non-empty.
                bool isEmpty = true;

                if (isEmpty)
                {
                    if (this.IsEnabledRegistrationNo)
                    {
                        isEmpty = false;
                    }
                }

                if (isEmpty)
                {
                    if (!string.IsNullOrEmpty(GraphicName))
                    {
                        isEmpty = false;
                    }
                }

                if (isEmpty)
                {
                    if (this.Graphic != null)
                    {
                        isEmpty = false;
                    }
                }

                return isEmpty;
            }
        }

        /// <summary>
        /// 編集による変更の有無ゲッター/セッター
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return mIsChanged;
            }
            set
            {
                mIsChanged = value;
            }
        }

        //CSVフォーマットデータの取得
        public string[] GetCommandCsvFormatData(InputDeviceTableInfo tableInfo, InputDeviceGraphicTableInfo graphicTableInfo, Encoding encoding, char returnCode)
        {
            // Builds a three-element array: [0] the padded registration number, then the name as a
            // byte-count/text pair at indexOffset*2+1 and +2.
            int recordDataAttributesNumber = 1;
            string[] commandData = new string[recordDataAttributesNumber * 2 + 1];

            //グラフィック登録No  
            //登録Noを指定文字列に変換
            if (IsEnabledRegistrationNo)
            {
                // Pads to RecordNoDigit digits without checking the width: digit 3 and number 7
                // give "007", while 1234 stays "1234".
                int digit = tableInfo.RecordNoDigit;
                string format = "D" + digit.ToString(CultureInfo.InvariantCulture);
                commandData[0] = RegistrationNo.ToString(format, CultureInfo.InvariantCulture);
            }
            else
            {
                commandData[0] = string.Empty;
            }

            int indexOffset = 0;

            //グラフィック名称 文字数　グラフィック名称
            string graphicName = this.GraphicName;
            byte[] dataGraphicName;
            try
            {
                // The first check passes an empty parameter name. If it throws, the check is
                // repeated with the display name taken from the GraphicName property descriptor;
                // whatever that second call throws reaches the caller, and if it returns, its
                // bytes are used.
                dataGraphicName = PropertyInputCheck.CheckUnencodableCharacter(graphicName, encoding, string.Empty);
            }
            catch
            {
                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(GraphicTableRecord));
                PropertyDescriptor td = pdc.Find("GraphicName", false);
                string paramName = PropertyInputCheck.GetParameterName(td);

                dataGraphicName = PropertyInputCheck.CheckUnencodableCharacter(graphicName, encoding, paramName);
            }

            int graphicNameLengthMax = graphicTableInfo.GraphicNameLengthMax;
            //最大値の文字数
            int digit3 = graphicNameLengthMax.ToString(CultureInfo.InvariantCulture).Length;
            //書式
            string format3 = "D" + digit3.ToString(CultureInfo.InvariantCulture);
            commandData[(indexOffset) * 2 + 1] = dataGraphicName.Length.ToString(format3, CultureInfo.InvariantCulture);
            // Newlines in the name are converted to the caller's return character unless that
            // character is already '\n'.
            if (returnCode == '\n')
            {
                commandData[(indexOffset) * 2 + 2] = graphicName;
            }
            else
            {
                commandData[(indexOffset) * 2 + 2] = graphicName.Replace('\n', returnCode);
            }

            return commandData;
        }

        //固定フォーマットコマンドデータの取得
        public string[] GetCommandFixedFormatData(PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, InputDeviceGraphicTableInfo graphicTableInfo, char returnCode)
        {
            Encoding encoding = printerInfo.Encoding;

            // Fixed layout of five fields: registration number, name, flag, file name and bitmap
            // size.
            int recordDataAttributesNumber = 5;
            string[] commandData = new string[recordDataAttributesNumber];

            int digit;
            string format;
            //グラフィック登録No 
            string strRegistrationNo;
            //登録Noを指定文字列に変換
            digit = inputDeviceInfo.TableInfo.RecordNoDigit;
            if (IsEnabledRegistrationNo)
            {
                format = "D" + digit.ToString(CultureInfo.InvariantCulture);
                strRegistrationNo = RegistrationNo.ToString(format, CultureInfo.InvariantCulture);
            }
            else
            {
                strRegistrationNo = string.Empty;
            }

            // An unset number gives "" and always passes this check. A set number throws when it
            // has more digits than RecordNoDigit, e.g. 1234 with a width of 3.
            if (digit < strRegistrationNo.Length)
            {
                //最大桁数を超えている例外
                //paramNameの取得
                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(GraphicTableRecord));
                PropertyDescriptor td = pdc.Find("RegistrationNo", false);
                string paramName = PropertyInputCheck.GetParameterName(td);

                string message = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, paramName, digit);
                throw new InvalidOperationException(message);
            }

            commandData[0] = strRegistrationNo;

            //グラフィック名称 文字数　グラフィック名称
            string graphicName = this.GraphicName;
            byte[] dataGraphicName;
            try
            {
                dataGraphicName = PropertyInputCheck.CheckUnencodableCharacter(graphicName, encoding, string.Empty);
            }
            catch
            {
                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(GraphicTableRecord));
                PropertyDescriptor td = pdc.Find("GraphicName", false);
                string paramName = PropertyInputCheck.GetParameterName(td);

                dataGraphicName = PropertyInputCheck.CheckUnencodableCharacter(graphicName, encoding, paramName);
            }

            int graphicNameLengthMax = graphicTableInfo.GraphicNameLengthMax;
            // The limit is in encoded bytes, so a name with multibyte characters can exceed it
            // with fewer characters.
            if (graphicNameLengthMax < dataGraphicName.Length)
            {
                //最大長を超えている例外
                //paramNameの取得
                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(GraphicTableRecord));
                PropertyDescriptor td = pdc.Find("GraphicName", false);
                string paramName = PropertyInputCheck.GetParameterName(td);

                string message = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, paramName, graphicNameLengthMax);
                throw new InvalidOperationException(message);
            }

            // Brings the name to exactly GraphicNameLengthMax bytes, padding with NUL, so the
            // fields that follow start at fixed offsets; GetOutputDataFromFixedCommandData strips
            // these NULs on read.
            graphicName = printerInfo.TrimByte(graphicName, graphicNameLengthMax, true);
            graphicName = printerInfo.PadRightByte(graphicName, graphicNameLengthMax, '\x00');
            if (returnCode == '\n')
            {
                commandData[1] = graphicName;
            }
            else
            {
                commandData[1] = graphicName.Replace('\n', returnCode);
            }

            //フレキシブルコマンド登録フラグ 01 デバイスが登録する
            commandData[2] = OutputFlag;

            //グラフィックファイル名 表示グラフィックデータと同じ & ファイル形式はデバイスが設定する & 使用可能文字はすべての文字 書式未設定
            commandData[3] = String.Format(CultureInfo.InvariantCulture, graphicTableInfo.OutputBitmapFileName, RegistrationNo);

            //出力ビットマップデータサイズ 出力ビットマップデータのバイト長
            int outBitmapSizeLength = OutputBitmapSizeLength;

            //バイトサイズ取得のためにストリームに出力
            //ちょっと効率が悪いが、ファイルの形式が変わるかもしれないが、計算式で出すよりは確実
            TableGraphicBuilder dataBuilder = new TableGraphicBuilder(this);
            string strSize;
            using (MemoryStream stream = new MemoryStream())
            {
                // The size is taken from the bytes that TableGraphicBuilder actually writes for
                // this record, so it matches the stream later sent, whatever its file format.
                dataBuilder.Save(stream);
                digit = OutputBitmapSizeLength;
                format = "D" + digit.ToString(CultureInfo.InvariantCulture);
                // D5 pads to five digits, e.g. 1086 bytes gives "01086". The variable digit is
                // reused here and no longer holds RecordNoDigit.
                strSize = stream.Length.ToString(format, CultureInfo.InvariantCulture);
            }

            // Six or more digits means 100000 bytes or more; the error reports "99999" as the
            // maximum alongside the actual size text.
            if (outBitmapSizeLength < strSize.Length)
            {
                //paramNameの取得
                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(GraphicTableRecord));
                PropertyDescriptor td = pdc.Find("Graphic", false);
                string paramName = PropertyInputCheck.GetParameterName(td);

                string maxFileSizeString = new string('9', outBitmapSizeLength);
                string message = String.Format(CultureInfo.InvariantCulture, ErrorMessage.InputGraphicMaximumFileSizeError, paramName, maxFileSizeString, strSize);
                throw new InvalidOperationException(message);
            }
            commandData[4] = strSize;
            return commandData;
        }

        //タブ区切りテキストフォーマットデータの取得
        public string[] GetCommandTabDelimitedFormatData(InputDeviceGraphicTableInfo graphicTableInfo, Encoding encoding, char returnCode)
        {
            var recordDataAttributesNumber = 5;
            string[] commandData = new string[recordDataAttributesNumber];

            //グラフィック登録No
            if (IsEnabledRegistrationNo)
            { 
                // Unlike the CSV and fixed layouts, the number is written without zero padding.
                commandData[0] = RegistrationNo.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                commandData[0] = string.Empty;
            }

            //グラフィック名称 使用可能文字はすべての文字
            string graphicName = this.GraphicName;
            try
            {
                // Only checks that the name can be encoded; the returned bytes are discarded, and
                // the name is written as text.
                PropertyInputCheck.CheckUnencodableCharacter(graphicName, encoding, string.Empty);
            }
            catch
            {
                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(GraphicTableRecord));
                PropertyDescriptor td = pdc.Find("GraphicName", false);
                string paramName = PropertyInputCheck.GetParameterName(td);

                PropertyInputCheck.CheckUnencodableCharacter(graphicName, encoding, paramName);
            }
            if (returnCode == '\n')
            {
                commandData[1] = graphicName;
            }
            else
            {
                commandData[1] = graphicName.Replace('\n', returnCode);
            }
            //フレキシブルコマンド登録フラグ 01 デバイスが登録する
            commandData[2] = OutputFlag;

            //グラフィックファイル名 表示グラフィックデータと同じ & ファイル形式はデバイスが設定する & 使用可能文字はすべての文字 書式未設定
            //空文字やnullにすると名前を付けずに出力される装置があるため登録Noを入れておく
            commandData[3] = String.Format(CultureInfo.InvariantCulture, graphicTableInfo.OutputBitmapFileName, RegistrationNo);
            
            //バイトサイズ取得のためにストリームに出力
            TableGraphicBuilder dataBuilder = new TableGraphicBuilder(this);

            using (MemoryStream stream = new MemoryStream())
            {
                dataBuilder.Save(stream);
                //グラフィックデータサイズ 出力ビットマップデータのバイト長
                commandData[4] = stream.Length.ToString(CultureInfo.InvariantCulture);
            }

            return commandData;
        }

        //Exportフォーマットデータの取得
        public string[] GetExportFormatData(InputDeviceGraphicTableInfo graphicTableInfo, Encoding encoding, char returnCode)
        {
            // Two fields only: the unpadded registration number and the name, with newlines
            // converted.
            int recordDataAttributesNumber = 2;
            string[] commandData = new string[recordDataAttributesNumber];

            //グラフィック登録No
            //登録Noを指定文字列に変換
            if (IsEnabledRegistrationNo)
            {
                commandData[0] = RegistrationNo.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                commandData[0] = string.Empty;
            }

            //グラフィック名称 使用可能文字はすべての文字
            string graphicName = this.GraphicName;
            try
            {
                // As in the other builders, a failed check is retried with the GraphicName display
                // name so that the reported error names the property.
                PropertyInputCheck.CheckUnencodableCharacter(graphicName, encoding, string.Empty);
            }
            catch
            {
                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(GraphicTableRecord));
                PropertyDescriptor td = pdc.Find("GraphicName", false);
                string paramName = PropertyInputCheck.GetParameterName(td);

                PropertyInputCheck.CheckUnencodableCharacter(graphicName, encoding, paramName);
            }
            if (returnCode == '\n')
            {
                commandData[1] = graphicName;
            }
            else
            {
                commandData[1] = graphicName.Replace('\n', returnCode);
            }

            return commandData;
        }

        /// <summary>
        /// フレキシブルコマンドの固定長データからグラフィックの出力データを取得
        /// </summary>
        /// <param name="fixedCommandData">フレキシブルコマンドの固定長データ(監視オブジェクト出力データを参照)</param>
        /// <param name="printerInfo">プリンタ情報</param>
        /// <param name="inputDeviceInfo">プリンタに閉じた情報(プリンター用グラフィックテーブル)</param>
        /// <param name="graphicTableInfo">プリンタに閉じた情報(デバイス用グラフィックテーブル情報)</param>
        /// <returns>グラフィックテーブルのデータ</returns>
        public static OutputData GetOutputDataFromFixedCommandData(byte[] fixedCommandData, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, InputDeviceGraphicTableInfo graphicTableInfo)
        {
            Encoding encoding = printerInfo.Encoding;
            if (encoding == null)
            {
                // A printer without an encoding falls back to Encoding.Default, so decoding can
                // differ from how the block was written.
                encoding = Encoding.Default;
            }

            OutputData outputData = new OutputData();

            //バイトオフセット値
            int byteOffset = 0;

            //グラフィック登録No
            int registrationNoLength = inputDeviceInfo.TableInfo.RecordNoDigit;
            byte[] bufRegistrationNo = new byte[registrationNoLength];
            Array.Copy(fixedCommandData, byteOffset, bufRegistrationNo, 0, registrationNoLength);
            string strRegistrationNo = encoding.GetString(bufRegistrationNo);
            // int.Parse throws if the field isn't numeric, e.g. when the written field was empty
            // because no registration number was set.
            outputData.RegistrationNo = int.Parse(strRegistrationNo, CultureInfo.InvariantCulture);
            byteOffset += registrationNoLength;

            //グラフィック名称
            int graphicNameLength = graphicTableInfo.GraphicNameLengthMax;
            byte[] bufGraphicName = new byte[graphicNameLength];
            Array.Copy(fixedCommandData, byteOffset, bufGraphicName, 0, graphicNameLength);
            string strGraphicName = encoding.GetString(bufGraphicName);
            // Strips the NUL padding added by PadRightByte when the block was written.
            outputData.GraphicName = strGraphicName.TrimEnd(new char[] { '\0' });
            byteOffset += graphicNameLength;

            //フレキシブルコマンド登録フラグ

            //フォーマットのサイズ取得
            int flagLength = encoding.GetByteCount(OutputFlag);

            //フォーマットバッファをクリア
            byte[] bufFlag = new byte[flagLength];

            //指定されたサイズのデータをコピー
            Array.Copy(fixedCommandData, byteOffset, bufFlag, 0, flagLength);

            //文字列に変換
            outputData.Flag = encoding.GetString(bufFlag);

            //指定されたサイズのデータ分オフセットを進める
            byteOffset += flagLength;

            //出力ビットマップファイル名
            //フォーマットの取得
            string strFileName = String.Format(CultureInfo.InvariantCulture, graphicTableInfo.OutputBitmapFileName, 0);

            //フォーマットのサイズ取得
            int contentsLength = encoding.GetByteCount(strFileName);

            //フォーマットバッファをクリア
            byte[] bufContents = new byte[contentsLength];

            //指定されたサイズのデータをコピー
            Array.Copy(fixedCommandData, byteOffset, bufContents, 0, contentsLength);

            //文字列に変換
            string strContents = encoding.GetString(bufContents);
            outputData.FileName = strContents.TrimEnd(new char[] { '\0' });

            //指定されたサイズのデータ分オフセットを進める
            byteOffset += contentsLength;

            //出力ビットマップデータサイズ
            //指定されたサイズ
            int bufSize = OutputBitmapSizeLength;

            //フォーマットバッファをクリア
            byte[] bufDataSize = new byte[bufSize];

            //指定されたサイズのデータをコピー
            Array.Copy(fixedCommandData, byteOffset, bufDataSize, 0, bufSize);

            //文字列に変換
            string strDataSize = encoding.GetString(bufDataSize);
            // Reads the five-digit, zero-padded size, e.g. "01086" gives 1086.
            outputData.DataSize = int.Parse(strDataSize);

            //指定されたサイズのデータ分オフセットを進める
            byteOffset += bufSize;

            return outputData;
        }

        //グラフィックテーブル内の配列にグラフィックを設置
        public void SetGraphicTableFile(GraphicTableFile graphicTableFile)
        {
            // Empty records are skipped. A non-empty one passes its backing record object itself,
            // not a clone, so later edits through this record reach that same object.
            if (!IsEmpty)
            {
                //空ではないならリストに追加
                graphicTableFile.Records.Add(mGraphicTableFileRecord);
            }
        }
    }
}
