using System;
using System.Collections.Generic;
using System.Globalization;
using DalleTro.Projects;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using System.ComponentModel;

#if CMD_WORDING_TYPE2
using CmdWT = DalleTro.Language2;
#else
using CmdWT = DalleTro.Language;
#endif
namespace DalleTro.Elements
{
    class TableNoConverter : Int32Converter
    {
        #region メソッド

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // 変換元
            if (value is string)
            {
                string strSource = value as string;
                if (string.IsNullOrEmpty(strSource))
                {
                    return 0;
                }

                // コンテキスト オブジェクト取得
                LayoutItem item = context?.Instance as LayoutItem;

                // プロジェクトを分析する処理
                ProjectItemFinder finder = item?.ProjectFinder;

                if (finder != null)
                {
                    IList<ProjectTable> tables = finder.Tables;
                    foreach (ProjectTable projTable in tables)
                    {
                        IList<ProjectTable> columns = projTable.Columns;
                        foreach (ProjectTable projColumn in columns)
                        {
                            if (strSource == projColumn.ToString())
                            {
                                return projColumn.No;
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
            if (value is int && destinationType == typeof(string))
            {
                int selectedTableNo = (int)value;
                if (selectedTableNo == 0)
                {
                    // テーブル「なし」が選んであった
                    return string.Empty;
                }

                // コンテキスト オブジェクト取得
                LayoutItem item = context?.Instance as LayoutItem;

                // プロジェクトを分析する処理
                ProjectItemFinder finder = item?.ProjectFinder;
                if (finder != null)
                {
                    ProjectTable selectedColumn = finder.GetProjectTable(selectedTableNo);
                    if (selectedColumn != null)
                    {
                        return selectedColumn.ToString();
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

            // プロジェクトを分析する処理
            ProjectItemFinder finder = field?.ProjectFinder;
            InputDeviceInfo deviceInfo = field?.InputDeviceInfo;
            InputDeviceTableInfo deviceTableInfo = deviceInfo?.TableInfo;
            int selectedTableNo = field != null ? field.TableNo : 0;

            List<int> list = new List<int>();
            if (finder != null)
            {
                List<ProjectTable> columns = new List<ProjectTable>();
                foreach (ProjectTable projTable in finder.Tables)
                {
                    int tableNo = projTable.No;
                    if (deviceTableInfo == null
                        || deviceTableInfo.IsEnabled(tableNo)
                        || (selectedTableNo == tableNo))
                    {
                        IList<ProjectTable> cols = projTable.Columns;
                        foreach (ProjectTable col in cols)
                        {
                            columns.Add(col);
                        }
                    }
                }

                columns.Sort();

                foreach (ProjectTable column in columns)
                {
                    list.Add(column.No);
                }
            }

            if (list.Count <= 0)
            {
                list.Add(0);
            }

            return new StandardValuesCollection(list);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // GetStandardValuesがtrueの場合に呼び出されます。

            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // GetStandardValuesの列挙値だけならtrue。もっと自由に設定できるならfalse

            return false;
        }
        #endregion
        #endregion
    }

    class GraphicTableNoConverter : TableNoConverter
    {
        #region 標準値
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // コンテキスト オブジェクト取得
            LayoutItem item = context?.Instance as LayoutItem;

            // プロジェクトを分析する処理
            ProjectItemFinder finder = item?.ProjectFinder;

            List<int> list = new List<int>();
            if (finder != null)
            {
                List<ProjectTable> graphicTables = new List<ProjectTable>();
                foreach (ProjectTable projTable in finder.Tables)
                {
                    if (projTable.TableType == TableTypes.Graphic)
                    {
                        graphicTables.Add(projTable);
                    }
                }

                graphicTables.Sort();

                foreach (ProjectTable graphicTable in graphicTables)
                {
                    list.Add(graphicTable.No);
                }
            }

            if (list.Count <= 0)
            {
                list.Add(0);
            }

            return new StandardValuesCollection(list);
        }
        #endregion
    }
}
