/*
 * Wraps a PresetTableFileDetailSettingsBarcodeSearchKey record and tracks whether any of its
 * barcode search key settings has been changed. Each property reads from the wrapped record. On a
 * set, it writes through and raises mIsChanged only when the value actually differs.
 * SetPresetTableFile hands this same record object to a grant attribute detail settings object, so
 * that object sees later edits made through this wrapper.
 */
using System;
using DalleTro.Files;

namespace DalleTro.Elements
{
    /// <summary>
    /// バーコード検索のキー設定ファイル
    /// </summary>
    [Serializable]
    public class PresetTableDetailSettingsBarcodeSearchKey : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// バーコード検索のキー設定ファイル
        /// </summary>
        private PresetTableFileDetailSettingsBarcodeSearchKey mPresetTableFileDetailSettingsBarcodeSearchKey;

        /// <summary>
        /// 変更したかどうか
        /// </summary>
        [NonSerialized]
        private bool mIsChanged;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PresetTableDetailSettingsBarcodeSearchKey()
        {
            // A new default record is created, and the changed flag starts false.
            mPresetTableFileDetailSettingsBarcodeSearchKey = new PresetTableFileDetailSettingsBarcodeSearchKey();
            mIsChanged = false;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="presetTableFileDetailSettingsBarcodeSearchKey">バーコード検索のキー設定ファイル</param>
        public PresetTableDetailSettingsBarcodeSearchKey(PresetTableFileDetailSettingsBarcodeSearchKey presetTableFileDetailSettingsBarcodeSearchKey)
        {
            // The passed record is kept as it is, not copied, so edits made here also change the
            // caller's record. A null record makes every property throw on first use.
            mPresetTableFileDetailSettingsBarcodeSearchKey = presetTableFileDetailSettingsBarcodeSearchKey;
            mIsChanged = false;
        }

        /// <summary>
        /// オブジェクトのクローンを作成します
        /// </summary>
        /// <returns>クローン化されたオブジェクト</returns>
        public object Clone()
        {
            PresetTableDetailSettingsBarcodeSearchKey that = (PresetTableDetailSettingsBarcodeSearchKey)this.MemberwiseClone(false); return that;
        }

        /// <summary>
        /// バーコード検索のキー設定の種類
        /// </summary>
        public GrantAttributeBarcodeSearchTypes BarocdeSearchType
        {
            get { return mPresetTableFileDetailSettingsBarcodeSearchKey.BarcodeSearchType; }
            set
            {
                // Setting an equal value leaves mIsChanged alone; each of the other setters below
                // follows the same rule.
                if (mPresetTableFileDetailSettingsBarcodeSearchKey.BarcodeSearchType != value)
                {
                    mPresetTableFileDetailSettingsBarcodeSearchKey.BarcodeSearchType = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 表示画面の列を条件にするかどう
        /// </summary>
        public bool IsEnableColumn
        {
            get { return mPresetTableFileDetailSettingsBarcodeSearchKey.IsEnableColumn; }
            set
            {
                if (mPresetTableFileDetailSettingsBarcodeSearchKey.IsEnableColumn != value)
                {
                    mPresetTableFileDetailSettingsBarcodeSearchKey.IsEnableColumn = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 表示画面の列のIndex
        /// </summary>
        public int ColumnIndex
        {
            get { return mPresetTableFileDetailSettingsBarcodeSearchKey.ColumnIndex; }
            set
            {
                if (mPresetTableFileDetailSettingsBarcodeSearchKey.ColumnIndex != value)
                {
                    mPresetTableFileDetailSettingsBarcodeSearchKey.ColumnIndex = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 切り出しての種類
        /// </summary>
        public SeparateStringTypes SeparateString
        {
            get { return mPresetTableFileDetailSettingsBarcodeSearchKey.SeparateStringType; }
            set
            {
                if (mPresetTableFileDetailSettingsBarcodeSearchKey.SeparateStringType != value)
                {
                    mPresetTableFileDetailSettingsBarcodeSearchKey.SeparateStringType = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 切り出しの開始Index
        /// </summary>
        public int StartIndex
        {
            get { return mPresetTableFileDetailSettingsBarcodeSearchKey.StartIndex; }
            set
            {
                if (mPresetTableFileDetailSettingsBarcodeSearchKey.StartIndex != value)
                {
                    mPresetTableFileDetailSettingsBarcodeSearchKey.StartIndex = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 切り出しのデータ長
        /// </summary>
        public int Length
        {
            get { return mPresetTableFileDetailSettingsBarcodeSearchKey.Length; }
            set
            {
                if (mPresetTableFileDetailSettingsBarcodeSearchKey.Length != value)
                {
                    mPresetTableFileDetailSettingsBarcodeSearchKey.Length = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 変更したかどうか
        /// </summary>
        public bool IsChanged
        {
            // The setters above only ever raise the flag; clearing it is left to callers of this
            // setter. Because the field is not serialized, a deserialized copy starts with the
            // flag false.
            get { return mIsChanged; }
            set { mIsChanged = value; }
        }

        /// <summary>
        /// バーコード検索のキー設定ファイルを設定する
        /// </summary>
        /// <param name="presetTableFileGrantAttributeDetailSettings">グラフ設定と印字枚数設定の情報を保持する</param>
        public void SetPresetTableFile(
            PresetTableFileGrantAttributeDetailSettings presetTableFileGrantAttributeDetailSettings)
        {
            // The settings object receives this same record instance, so no copy is made and both
            // share any later changes.
            presetTableFileGrantAttributeDetailSettings.PresetTableFileDetailSettingsBarcodeSearchKey =
                mPresetTableFileDetailSettingsBarcodeSearchKey;
        }
    }
}
