/*
 * Builds the header records that describe preset table columns and writes them to a stream in the
 * printer's encoding. AddPresetTableDefinition validates and collects definitions. Build turns
 * them into rows of string fields, in fixed-length or tab-delimited form, kept in mData. Save
 * writes those rows out with no delimiter, line break or quoting, so the strings themselves carry
 * every separator. Build must run before Save, since mData is created only in Build. In both forms
 * a row holding a two-digit definition count comes first, then one row per definition with its
 * name and a four-digit length.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Elements;
using DalleTro.Language;
using System.Globalization;
using System.IO;

namespace DalleTro.CommandBuilder
{
    /// <summary>プリセットテーブル定義の転送コマンドを作成するクラスです。</summary>
    public class PresetTableHeaderBuilder
    {
        #region 構築

        /// <summary>領域項目数の長さ</summary>
        public const int ItemCountLength = 2;
        /// <summary>定義名称の長さ</summary>
        public const int NameLength = 16;
        /// <summary>領域長の長さ</summary>
        public const int ByteCountLength = 4;

        /// <summary>
        /// May be null; PrinterInfo then returns null and both encoding lookups fall back to
        /// Encoding.Default.
        /// </summary>
        private DeviceInfo mDeviceInfo;
        private List<PresetTableDefinition> mPresetTableDefinitions;
        private List<string[]> mData;
        private OutputFormatTypes mFormatType;

        /// <summary>PresetTableHeaderBuilderクラスの新しいインスタンスを初期化します。</summary>
        /// <param name="deviceInfo">デバイス情報</param>
        public PresetTableHeaderBuilder(DeviceInfo deviceInfo)
        {
            mDeviceInfo = deviceInfo;
            mPresetTableDefinitions = new List<PresetTableDefinition>();
            mFormatType = OutputFormatTypes.FixedLength;
        }

        #endregion

        #region Properties

        /// <summary>プリンター情報</summary>
        protected PrinterInfo PrinterInfo
        {
            get { return mDeviceInfo == null ? null : mDeviceInfo.PrinterInfo; }
        }

        #endregion

        #region プリセットテーブル定義追加の公開メソッド

        /// <summary>列の定義を追加します。</summary>
        /// <param name="definition">テーブル項目定義</param>
        /// <exception cref="ArgumentException">変換した定義名称が指定したバイト数に収まらない場合</exception>
        /// <exception cref="ArgumentException">変換した領域長が指定したバイト数に収まらない場合</exception>
        public void AddPresetTableDefinition(PresetTableDefinition definition)
        {
            // Uses the same encoding choice as Save, so the byte counts checked here match the
            // bytes later written.
            Encoding encoding = this.PrinterInfo == null ? null : this.PrinterInfo.Encoding;
            if (encoding == null)
            {
                encoding = Encoding.Default;
            }

            definition.ValidateName();
            string name = definition.Name;
            // The limit is in encoded bytes, not characters: in an encoding with two bytes per
            // character, a nine-character name takes 18 bytes and is rejected.
            int nameByteCount = encoding.GetByteCount(name);
            if (NameLength < nameByteCount)
            {
                PropertyDescriptor propertyDescriptor =
                    TypeDescriptorUtility.GetProperty(definition, "Name", false);
                string fullParameterName = PropertyInputCheck.GetParameterName(propertyDescriptor);
                // Leading spaces are trimmed from the display name before it goes into the error
                // message.
                string parameterName = fullParameterName.TrimStart(' ');

                string message = string.Format(CultureInfo.InvariantCulture,
                    ErrorMessage.InputValueExceedMaximumDigitsError,
                    parameterName, NameLength);
                throw new ArgumentException(message);
            }

            definition.ValidateLength();
            // Length is checked by its decimal digit count: 9999 takes 4 bytes and passes, while
            // 10000 takes 5 and is rejected.
            string length = definition.Length.ToString(CultureInfo.InvariantCulture);
            int lengthByteCount = encoding.GetByteCount(length);
            if (ByteCountLength < lengthByteCount)
            {
                PropertyDescriptor propertyDescriptor =
                    TypeDescriptorUtility.GetProperty(definition, "Length", false);
                string fullParameterName = PropertyInputCheck.GetParameterName(propertyDescriptor);
                string parameterName = fullParameterName.TrimStart(' ');

                string message = string.Format(CultureInfo.InvariantCulture,
                    ErrorMessage.InputValueExceedMaximumDigitsError,
                    parameterName, ByteCountLength);
                throw new ArgumentException(message);
            }

            // Only definitions that pass both checks are kept, in call order, which is also their
            // output order.
            mPresetTableDefinitions.Add(definition);
        }

        #endregion

        #region Builder

        /// <summary>グループ（プリセットテーブル）を作成します。</summary>
        /// <param name="formatType">転送データ形式</param>
        public void Build(OutputFormatTypes formatType)
        {
            // A format not listed here leaves mData as it was, yet mFormatType is still updated
            // below.
            switch (formatType)
            {
                case OutputFormatTypes.FixedLength:
                    this.BuildFixedLengthData();
                    break;
                case OutputFormatTypes.TabDelimited:
                    this.BuildTabDelimitedData();
                    break;
            }
            this.mFormatType = formatType;
        }

        /// <summary>固定長形式の転送データを作成します。</summary>
        private void BuildFixedLengthData()
        {
            // プリンター情報
            PrinterInfo printerInfo = this.PrinterInfo;

            mData = new List<string[]>();
            string[] item = new string[1];

            int moduleCount = mPresetTableDefinitions.Count;
            {
                // Format "D2" pads to at least two digits: 3 definitions give "03", while 120
                // gives "120" with no truncation.
                string itemCount = "D" + ItemCountLength.ToString(CultureInfo.InvariantCulture);
                string value = moduleCount.ToString(itemCount, CultureInfo.InvariantCulture);
                item[0] = value;
            }

            mData.Add(item);

            foreach (PresetTableDefinition presetTableDefinition in mPresetTableDefinitions)
            {
                string[] data = new string[2];

                {
                    string value = presetTableDefinition.Name;
                    // The name is trimmed to at most NameLength bytes and then padded with NUL
                    // characters, so each name field has the same width.
                    value = printerInfo.TrimByte(value, NameLength, true);
                    value = printerInfo.PadRightByte(value, NameLength, '\0');
                    data[0] = value;
                }
                {
                    int length = presetTableDefinition.Length;
                    string byteCount = "D" + ByteCountLength.ToString(CultureInfo.InvariantCulture);
                    // Format "D4" zero-pads the length: 25 becomes "0025".
                    string value = length.ToString(byteCount, CultureInfo.InvariantCulture);
                    data[1] = value;
                }

                mData.Add(data);
            }
        }

        /// <summary>
        /// Writes the same fields with tabs between them and leaves names unpadded; the last field
        /// of all becomes a line break.
        /// </summary>
        private void BuildTabDelimitedData()
        {
            // プリンター情報
            PrinterInfo printerInfo = this.PrinterInfo;

            mData = new List<string[]>();
            string[] item = new string[2];

            int moduleCount = mPresetTableDefinitions.Count;
            {
                string itemCount = "D" + ItemCountLength.ToString(CultureInfo.InvariantCulture);
                string value = moduleCount.ToString(itemCount, CultureInfo.InvariantCulture);
                item[0] = value;
            }
            // A tab follows the count so it is separated from the first definition's name.
            item[1] = "\t";
            mData.Add(item);

            foreach (PresetTableDefinition presetTableDefinition in mPresetTableDefinitions)
            {
                string[] data = new string[4];

                {
                    string value = presetTableDefinition.Name;
                    value = printerInfo.TrimByte(value, NameLength, true);
                    data[0] = value;
                }
                data[1] = "\t";
                {
                    int length = presetTableDefinition.Length;
                    string byteCount = "D" + ByteCountLength.ToString(CultureInfo.InvariantCulture);
                    string value = length.ToString(byteCount, CultureInfo.InvariantCulture);
                    data[2] = value;
                }
                data[3] = "\t";

                mData.Add(data);
            }
            // Replaces the trailing tab of the last row with Environment.NewLine. With two
            // definitions the output reads "02", tab, name, tab, "0010", tab, name, tab, "0020",
            // newline. With no definitions the count row's tab is the one replaced.
            mData[mData.Count - 1][mData[mData.Count - 1].Length - 1] = Environment.NewLine;
        }

        #endregion

        #region Save
        /// <summary>作成したコマンドをストリームに保存する</summary>
        /// <param name="stream">ストリーム</param>
        public void Save(Stream stream)
        {
            Encoding encoding = this.PrinterInfo == null ? null : this.PrinterInfo.Encoding;
            if (encoding == null)
            {
                encoding = Encoding.Default;
            }
            // An empty delimiter, no line break and no enclosing make the writer concatenate the
            // fields verbatim, relying on the separators placed in mData.
            using (TextFieldWriter writer = new TextFieldWriter(stream, encoding))
            {
                writer.Delimiter = string.Empty;
                writer.LineBreak = false;
                writer.Enclosed = false;
                writer.WriteFields(mData);
            }
        }
        #endregion
    }
}
