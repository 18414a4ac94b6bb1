/*
 * Collects preset table item definitions, checks that each one's length fits in three bytes under
 * the printer's encoding, turns them into rows of three text fields, and writes those rows to a
 * stream. Calls must go AddPresetTableDefinition, then Build, then Save, because Save writes only
 * the rows that Build stored in mData. Validation and output pick their encoding the same way, so
 * the byte count checked is the byte count written.
 */
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;

namespace DalleTro.CommandBuilder
{
    public class PresetTableDefinition1Builder
    {
        /// <summary>
        /// The digit limit is used twice: as the byte cap when a definition is added and as the
        /// zero-padding width when rows are built.
        /// </summary>
        private const int ByteCountLength = 3;

        private DeviceInfo mDeviceInfo = null;
        private List<PresetTableDefinition> mPresetTableDefinitions = null;
        private List<string[]> mData = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="deviceInfo">デバイス情報</param>
        public PresetTableDefinition1Builder(DeviceInfo deviceInfo)
        {
            this.mDeviceInfo = deviceInfo;

            mPresetTableDefinitions = new List<PresetTableDefinition>();
        }

        /// <summary>
        /// プリンタ情報を取得する。
        /// </summary>
        protected PrinterInfo PrinterInfo { get { return (null == mDeviceInfo) ? null : mDeviceInfo.PrinterInfo; } }

        /// <summary>
        /// プリセット表項目定義を追加する。
        /// </summary>
        /// <param name="definition">プリセット表項目定義</param>
        public void AddPresetTableDefinition(PresetTableDefinition definition)
        {
            // Uses Encoding.Default whenever there is no device info, no printer info or no
            // printer encoding.
            Encoding encoding = (null == PrinterInfo) ? null : PrinterInfo.Encoding;
            if (null == encoding)
            {
                encoding = Encoding.Default;
            }

            definition.ValidateLength();

            // Example: with single-byte digits, a Length of 999 gives 3 bytes and passes, while
            // 1000 gives 4 bytes and is rejected.
            string length = definition.Length.ToString(CultureInfo.InvariantCulture);
            int byteCount = encoding.GetByteCount(length);

            if (byteCount > ByteCountLength)
            {
                // The message uses the Length property's display name with its leading spaces
                // removed, plus the limit.
                PropertyDescriptor propertyDescriptor = TypeDescriptorUtility.GetProperty(definition, "Length", false);
                string name = PropertyInputCheck.GetParameterName(propertyDescriptor);
                string itemName = name.TrimStart(' ');
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, itemName, ByteCountLength);
                throw new ArgumentException(message);
            }

            // A definition is stored only after both checks pass.
            mPresetTableDefinitions.Add(definition);
        }

        /// <summary>
        /// プリセット表項目定義ファイルを生成する。
        /// </summary>
        public void Build()
        {
            // Each Build call rebuilds the rows from scratch, so calling it again does not
            // duplicate them.
            mData = new List<string[]>();

            foreach (PresetTableDefinition definition in mPresetTableDefinitions)
            {
                string[] data = new string[3];

                int length = definition.Length;
                string format = "D" + ByteCountLength.ToString(CultureInfo.InvariantCulture);
                // "D3" zero-pads the value, so a Length of 5 is written as "005".
                string value = length.ToString(format, CultureInfo.InvariantCulture);
                data[0] = value;

                // Both check settings are written as their numeric enum values, not their names.
                int lengthCheck = (int)definition.InputLengthCheck;
                string lengthCheckText = lengthCheck.ToString(CultureInfo.InvariantCulture);
                data[1] = lengthCheckText;

                int charCheck = (int)definition.InputCharCheck;
                string charCheckText = charCheck.ToString(CultureInfo.InvariantCulture);
                data[2] = charCheckText;

                mData.Add(data);
            }
        }

        /// <summary>
        /// ファイルに保存する。
        /// </summary>
        /// <param name="stream">出力先ストリーム</param>
        public void Save(Stream stream)
        {
            Encoding encoding = (null == PrinterInfo) ? null : PrinterInfo.Encoding;
            if (null == encoding)
            {
                encoding = Encoding.Default;
            }

            using (TextFieldWriter writer = new TextFieldWriter(stream, encoding))
            {
                // Fields are separated by commas.
                writer.Delimiter = ",";
                writer.LineBreak = true;
                writer.Enclosed = false;

                writer.WriteFields(mData);
            }
        }
    }
}
