/*
 * Wraps a preset-table file's grant-attribute detail settings and keeps a barcode search key
 * object built from them, together with a change flag. Both constructors build the key from the
 * file settings at once, and the property getter rebuilds it whenever the field is null. IsChanged
 * combines this object's own flag with the key's flag. SetPresetTableFile writes the key back into
 * the wrapped file settings and then attaches those settings to a preset-table file.
 */
using System;

using DalleTro.Files;

namespace DalleTro.Elements
{
    /// <summary>
    /// mIsChanged is NonSerialized, so a deserialized copy starts with it false, while the key's
    /// own flag still counts toward IsChanged.
    /// </summary>
    [ Serializable ]
    public class PresetTableGrantAttributeDetailSettings : MarshalByRefObject, ICloneable
    {
        //--------------------------------------------------------------------
        // フィールド
        //--------------------------------------------------------------------
        // 設定ファイル
        private PresetTableFileGrantAttributeDetailSettings mFileGrantAttributeDetailSettings;
        // バーコード検索設定
        private PresetTableDetailSettingsBarcodeSearchKey mPresetTableDetailSettingsBarcodeSearchKey;
        // 変更フラグ
        [ NonSerialized ]
        private bool mIsChanged;


        //--------------------------------------------------------------------
        // コンストラクタ
        //--------------------------------------------------------------------
        public PresetTableGrantAttributeDetailSettings()
        {
            mFileGrantAttributeDetailSettings = new PresetTableFileGrantAttributeDetailSettings();
            // Must run after the file settings are assigned, since it reads them; a null settings
            // object or a null key gives a new empty key.
            getPresetTableDetailSettingsBarcodeSearchKey();
            mIsChanged = false;
        }
        public PresetTableGrantAttributeDetailSettings( PresetTableFileGrantAttributeDetailSettings presetTableFileGrantAttributeDetailSettings )
        {
            // Keeps the passed object itself, so what SetPresetTableFile writes lands in it. A
            // null argument is accepted and gives an empty key.
            mFileGrantAttributeDetailSettings = presetTableFileGrantAttributeDetailSettings;
            getPresetTableDetailSettingsBarcodeSearchKey();
            mIsChanged = false;
        }


        //--------------------------------------------------------------------
        // Cloneを実装
        //   ・フィールド部品ごとにCloneを実行するプログラムが簡単に書けるため
        //--------------------------------------------------------------------
        public object Clone()
        {
            // MemberwiseClone(false) makes a shallow copy without a remoting identity. The clone
            // shares the file settings and barcode key objects with this one, so changes through
            // either are seen by both.
            PresetTableGrantAttributeDetailSettings clonePresetTableGrantAttributeDetailSettings = (PresetTableGrantAttributeDetailSettings)MemberwiseClone( false );
            return clonePresetTableGrantAttributeDetailSettings;
        }

        //--------------------------------------------------------------------
        // バーコード検索設定
        //--------------------------------------------------------------------
        public PresetTableDetailSettingsBarcodeSearchKey PresetTableDetailSettingsBarcodeSearchKey
        {
            get
            {
                // Rebuilt from the file settings when null, so the getter does not return null.
                if( mPresetTableDetailSettingsBarcodeSearchKey == null ) {
                    getPresetTableDetailSettingsBarcodeSearchKey();
                }

                return mPresetTableDetailSettingsBarcodeSearchKey;
            }
            set
            {
                // Only a different instance marks a change; assigning the same object again leaves
                // the flag as it is.
                if( !object.ReferenceEquals( mPresetTableDetailSettingsBarcodeSearchKey, value ) ) {
                    mPresetTableDetailSettingsBarcodeSearchKey = value;
                    mIsChanged = true;
                }
            }
        }
        private void getPresetTableDetailSettingsBarcodeSearchKey()
        {
            PresetTableFileDetailSettingsBarcodeSearchKey fileDetailSettingsBarcodeSearchKey = null;
            if( mFileGrantAttributeDetailSettings != null ) {
                fileDetailSettingsBarcodeSearchKey = mFileGrantAttributeDetailSettings.PresetTableFileDetailSettingsBarcodeSearchKey;
            }

            if( fileDetailSettingsBarcodeSearchKey == null ) {
                // バーコード検索設定を作成
                mPresetTableDetailSettingsBarcodeSearchKey = new PresetTableDetailSettingsBarcodeSearchKey();
                return;
            }

            // バーコード検索設定を作成
            mPresetTableDetailSettingsBarcodeSearchKey = new PresetTableDetailSettingsBarcodeSearchKey( fileDetailSettingsBarcodeSearchKey );
            return;
        }

        //--------------------------------------------------------------------
        // 変更フラグ
        //--------------------------------------------------------------------
        public bool IsChanged
        {
            get
            {
                // Reports a change if either this object or its key is flagged.
                if( mPresetTableDetailSettingsBarcodeSearchKey != null ) {
                    return mIsChanged || mPresetTableDetailSettingsBarcodeSearchKey.IsChanged;
                }
                return mIsChanged;
            }
            set
            {
                mIsChanged = value;
                if( mPresetTableDetailSettingsBarcodeSearchKey != null ) {
                    // Clearing resets the key's flag as well; setting true leaves the key's flag
                    // untouched.
                    if( value == false ) {
                        mPresetTableDetailSettingsBarcodeSearchKey.IsChanged = value;
                    }
                }
            }
        }

        //--------------------------------------------------------------------
        //  プリセットテーブルファイル更新
        //      ↓
        //  プロジェクトファイル更新
        //--------------------------------------------------------------------
        public void SetPresetTableFile( PresetTableFile presetTableFile )
        {
            // With no key, the barcode key of the file's current settings is set to null.
            // Otherwise the key writes itself into the wrapped settings.
            if( mPresetTableDetailSettingsBarcodeSearchKey == null ) {
                presetTableFile.PresetTableFileGrantAttributeDetailSettings.PresetTableFileDetailSettingsBarcodeSearchKey = null;
            }
            else {
                mPresetTableDetailSettingsBarcodeSearchKey.SetPresetTableFile( mFileGrantAttributeDetailSettings );
            }
            // The file then refers to the wrapped settings object itself, not a copy.
            presetTableFile.PresetTableFileGrantAttributeDetailSettings = mFileGrantAttributeDetailSettings;
        }
    }
}
