/*
 * Models the special fixed field that holds the printer or terminal number. Its display name
 * depends on the input device type. Its length comes either from a user string table's record
 * number digits or from the digit count of the device's maximum printer number. Data type,
 * variable length, input character check and name are fixed by overrides that ignore writes. The
 * item is an input field only when another item refers to it. Display, print history and condition
 * table use depend on the device supporting printer numbers.
 */
using System;
using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Language;
using System.ComponentModel;
using System.Globalization;

namespace DalleTro.Elements
{
    /// <summary>
    /// 端末No固定文字のレイアウト情報を扱います。
    /// </summary>
    [Serializable]
    public class LayoutItemPrinterNo : LayoutItemSpecialField
    {
        /// <summary>
        /// { 別名 }
        /// </summary>
        public const string NameGuid = "{35874BED-04BC-424c-A24E-BC2F4250520F}";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="layoutFinder">レイアウト検索</param>
        public LayoutItemPrinterNo(LayoutItemFinder layoutFinder) :
            base(layoutFinder)
        { }

        /// <summary>
        /// 表示名を取得します
        /// </summary>
        /// <param name="inputDeviceInfo">入力機器情報</param>
        /// <returns>表示名</returns>
        public static string GetDisplayName(InputDeviceInfo inputDeviceInfo)
        {
            // With no input device info, the printer number name is used.
            if (inputDeviceInfo == null)
            {
                return DisplayString.DisplayNameSpecialFieldNamePrinterNo;
            }

            // SmaPri and FX3 devices show the terminal number name; every other device type shows
            // the printer number name.
            switch (inputDeviceInfo.DeviceType)
            {
                // 2M とスパプリ
                case InputDeviceInfo.InputDeviceTypes.SmaPri:
                case InputDeviceInfo.InputDeviceTypes.FX3:
                    {
                        return DisplayString.DisplayNameSpecialFieldNameTerminalNo;
                    }

                default:
                    {
                        return DisplayString.DisplayNameSpecialFieldNamePrinterNo;
                    }
            }
        }

        /// <summary>
        /// アイテム名(表示名)を取得します。
        /// プロパティグリッドの非表示属性の情報が必要な場合があるのと、
        /// Editor側では"_"を付ける、"_"を外すを判別しているのとで
        /// メンバ変数を直接取得するのではなく、アクセッサに投げて
        /// 変数値が"_"を伴う可能性があった場合は加工するワンクッション目のメソッド。
        /// </summary>
        public override string DefaultName
        {
            get
            {
                // Recomputed on every read from the current input device info, so the name follows
                // a change of device.
                string defaultName = GetDisplayName(this.InputDeviceInfo);
                return defaultName;
            }
        }

        /// <summary>
        /// アイテムを特定するための特別な名称を取得します。
        /// アイテムに対して特殊な名前を必要とする場合。(NowFieldで使う)
        /// </summary>
        public override string SpecialName
        {
            // Returns the fixed NameGuid constant, so every instance of this item type reports the
            // same special name.
            get { return NameGuid; }
        }

        /// <summary>
        /// アイテム名を取得または設定します
        /// </summary>
        [Browsable(false)]
        public override string Name
        {
            // The name is always a leading space followed by the display name, and writes are
            // ignored.
            get { return " " + DefaultName; }
            set { }
        }

        /// <summary>
        /// 文字数可変の有無(印字履歴などでの可変有無表示に利用されていて、設定値由来では無い)を取得または設定します。
        /// </summary>
        [Browsable(false)]
        public override bool VariableLength
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// この字or印字データの文字数を取得します
        /// </summary>
        [Browsable(false)]
        public override int Length
        {
            get
            {
                // With no input device info, the length is 0.
                InputDeviceInfo info = this.InputDeviceInfo;
                if (info == null)
                {
                    return 0;
                }

                // 現在のプロジェクトと、端末情報が存在する場合
                StringTable stringTable = null;
                // String table 90 is looked up only when a project finder exists. If the table is
                // missing, is not a StringTable, or this device has user table definitions for 90
                // turned off, the length comes from the maximum printer number instead.
                int tableID = 90;
                if( this.ProjectFinder != null )
                {
                    stringTable = this.ProjectFinder.GetTable(tableID) as StringTable;
                }

                // ユーザーテーブルを使用している場合
                if (stringTable != null && info.TableInfo.IsEnableUserTableDefinition(tableID))
                {
                    // When a user table is in use, the length is that table's record number digit
                    // count.
                    return stringTable.RecordNoDigit;
                }

                // 端末No最大値から桁数を取得する.
                int printerNoMax = info.ExtendedCommandInfo.PrinterNoMax;
                // The length is the number of decimal digits in the maximum printer number,
                // formatted with the invariant culture so the count does not depend on the current
                // culture. For example, 99 gives 2 and 255 gives 3.
                string strPrinterNo = printerNoMax.ToString(CultureInfo.InvariantCulture);
                int recordNoDigit = strPrinterNo.Length;
                return recordNoDigit;
            }
            set { }
        }

        /// <summary>
        /// データタイプの取得
        /// </summary>
        [Browsable(false)]
        public override DataTypes DataType
        {
            // Always ReferenceInput, and writes are ignored.
            get { return DataTypes.ReferenceInput; }
            set { }
        }

        #region ↓アイテムの機能分析

        /// <summary>
        /// 入力可能なアイテムであるかどうかを取得します
        /// </summary>
        public override bool IsInputFieldItem
        {
            get
            {
                // 現在他のアイテムから参照されている場合のみ入力可能になる
                return this.IsReferredTo;
            }
        }

        /// <summary>
        /// Display, print history and condition table use each follow the device's
        /// IsAvailablePrinterNo, and each is false with no device info.
        /// </summary>
        public override bool IsAllowDisplay
        {
            get
            {
                InputDeviceInfo info = this.InputDeviceInfo;
                if (info == null)
                {
                    return false;
                }
                return info.IsAvailablePrinterNo;
            }
        }

        public override bool IsAllowPrintHistory
        {
            get
            {
                InputDeviceInfo info = this.InputDeviceInfo;
                if (info == null)
                {
                    return false;
                }
                return info.IsAvailablePrinterNo;
            }
        }

        public override bool IsAllowConditionTable
        {
            get
            {
                InputDeviceInfo info = this.InputDeviceInfo;
                if (info == null)
                {
                    return false;
                }
                return info.IsAvailablePrinterNo;
            }
        }

        /// <summary>
        /// フィールドの種類を取得します
        /// </summary>
        public override FieldTypes FieldType
        {
            get
            {
                // A referenced item is a preset field; otherwise it has no field type.
                if (this.IsInputFieldItem)
                {
                    return FieldTypes.Preset;
                }

                return FieldTypes.None;
            }
        }

        /// <summary>
        /// デフォルト値の設定、入力エリアを持つのかを取得します
        /// </summary>
        public override bool IsValidDumpInputDefaultValue
        {
            get
            {
                // No default value or input area is offered in the dump for this field.
                return false;
            }
        }

        /// <summary>
        /// 入力の文字種として、適切な物を返す
        /// </summary>
        [Browsable(false)]
        public override InputCharCheckTypes InputCharCheckType
        {
            get
            {
                // Input is always checked as numeric, and writes are ignored.
                return InputCharCheckTypes.Numeric;
            }

            set
            {
                // ダミーのプロパティが必要なため
            }
        }

        /// <summary>
        /// 編集前の端末No編集フィールドを取得する。
        /// </summary>
        /// <param name="mode">編集モード</param>
        public override EditField GetPreEditField(LayoutItem.EditMode mode)
        {
            EditPrinterNo editField = EditPrinterNo.GetPreEditResult(this, mode);
            return editField;
        }

        /// <summary>
        /// 端末No編集フィールドを取得する。
        /// </summary>
        /// <param name="mode">編集モード</param>
        public override EditField GetEditField(LayoutItem.EditMode mode)
        {
            EditPrinterNo editField = EditPrinterNo.GetEditResult(this, mode);
            return editField;
        }

        /// <summary>
        /// 端末No編集フィールドを取得する。
        /// </summary>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ</param>
        public override EditField GetEditField(LayoutItem.EditMode mode, int page)
        {
            // The page is not passed to EditPrinterNo, so this returns the same result as the
            // overload without a page.
            EditPrinterNo editField = EditPrinterNo.GetEditResult(this, mode);
            return editField;
        }

        #endregion
    }
}
