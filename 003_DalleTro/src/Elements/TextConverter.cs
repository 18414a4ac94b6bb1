using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using DalleTro.Finder;

#if CMD_WORDING_TYPE2
using CmdWT = DalleTro.Language2;
#else
using CmdWT = DalleTro.Language;
#endif
namespace DalleTro.Elements
{
    // TableRecordの列挙値を扱うためのクラス
    class TextConverter : StringConverter
    {
        #region メソッド
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // 変換元
            if (value is string)
            {
                string convertSource = value as string;

                if (convertSource == CmdWT.DisplayString.GraphicFieldDataNotSelected)
                {
                    //空文字を return
                    return string.Empty;
                }

                // コンテキスト オブジェクト取得
                LayoutItemField field = context?.Instance as LayoutItemField;

                // プロジェクトを分析する処理
                ProjectItemFinder finder = field?.ProjectFinder;

                // フィールドの参照先テーブル取得
                GraphicTable table = finder?.GetTable(field.TableNo) as GraphicTable;
                if (table != null)
                {
                    int maxRecordNo = table.MaxRecordNo;
                    for (int recordNo = 1; recordNo <= maxRecordNo; recordNo++)
                    {
                        GraphicTableRecord rec = table.GetRecord(recordNo);

                        string strOutput = rec.ToString();
                        if (!string.IsNullOrEmpty(strOutput))
                        {
                            if (convertSource == strOutput)
                            {
                                return rec.RegistrationNoString;
                            }
                        }
                    }
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // 変換先
            if (value is string && destinationType == typeof(string))
            {
                string convertSource = value as string;

                if (string.IsNullOrEmpty(convertSource))
                {
                    //「選択なし」を return
                    return CmdWT.DisplayString.GraphicFieldDataNotSelected;
                }

                // コンテキスト オブジェクト取得
                LayoutItemField field = context?.Instance as LayoutItemField;

                // プロジェクトを分析する処理
                ProjectItemFinder finder = field?.ProjectFinder;

                // フィールドの参照先テーブル取得
                GraphicTable table = finder?.GetTable(field.TableNo) as GraphicTable;
                if (table != null)
                {
                    int maxRecordNo = table.MaxRecordNo;
                    for (int recordNo = 1; recordNo <= maxRecordNo; recordNo++)
                    {
                        GraphicTableRecord rec = table.GetRecord(recordNo);

                        string strOutput = rec.ToString();
                        if (!string.IsNullOrEmpty(strOutput))
                        {
                            if (convertSource == rec.RegistrationNoString)
                            {
                                return strOutput;
                            }
                        }
                    }
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        #region 標準値
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // コンテキスト オブジェクト取得
            LayoutItemField field = context?.Instance as LayoutItemField;

            // レイアウトを分析する処理
            ProjectItemFinder finder = field?.ProjectFinder;

            // フィールドの参照先テーブル取得
            GraphicTable table = finder?.GetTable(field.TableNo) as GraphicTable;

            List<string> list = new List<string>();
            list.Add(string.Empty);
            if (table != null) // フィールドの参照先テーブルがグラフィックテーブルだったら
            {
                int maxRecordNo = table.MaxRecordNo;
                for (int recordNo = 1; recordNo <= maxRecordNo; recordNo++)
                {
                    GraphicTableRecord rec = table.GetRecord(recordNo);

                    // 登録No.が入力されていたら
                    if (rec.IsEnabledRegistrationNo)
                    {
                        string key = rec.RegistrationNo.ToString(CultureInfo.InvariantCulture);

                        // 重複しないように追加
                        if (!list.Contains(key))
                        {
                            list.Add(key);
                        }
                    }
                }
            }

            return new StandardValuesCollection(list);
        }

        // GetStandardValuesがtrueの場合に呼び出されます。
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        // GetStandardValuesの列挙値だけならtrue。もっと自由に設定できるならfalse
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        #endregion
        #endregion
    }
}
