/*
 * Converts a graphic item's graphic number to and from the display text of the project's
 * registered graphics. Number 0 means no graphic and is shown as empty text. Each method reaches
 * the graphic list through the LayoutItem in the context, its ProjectFinder and the project. When
 * any link in that chain is missing, conversion falls back to plain integer handling by
 * Int32Converter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using DalleTro.Finder;
using DalleTro.Projects;

namespace DalleTro.Elements
{
    /// <summary>
    /// グラフィックアイテムのグラフィック番号のコンバータ。
    /// プロジェクトに登録されたグラフィックの表示名と番号を相互に変換する。
    /// </summary>
    class GraphicNoConverter : Int32Converter
    {
        #region メソッド

        /// <summary>
        /// コンテキストのアイテムからプロジェクトのグラフィック一覧を取得します。
        /// </summary>
        private static IList<ProjectGraphic> GetGraphics(ITypeDescriptorContext context)
        {
            LayoutItem item = context?.Instance as LayoutItem;
            ProjectItemFinder finder = item?.ProjectFinder;
            // Null when the context, item, finder or project is missing.
            return finder?.Project?.Graphics;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string strSource = value as string;
            if (strSource != null)
            {
                // Only the empty string can reach here, since null was ruled out above, and it
                // maps to 0, the no-graphic number.
                if (string.IsNullOrEmpty(strSource))
                {
                    return 0;
                }
                IList<ProjectGraphic> graphics = GetGraphics(context);
                if (graphics != null)
                {
                    foreach (ProjectGraphic graphic in graphics)
                    {
                        // Matching uses each graphic's ToString, the same text ConvertTo produces,
                        // so a value round-trips. The first match wins, and unmatched text is
                        // parsed as an integer by the base class.
                        if (graphic != null && strSource == graphic.ToString())
                        {
                            return graphic.No;
                        }
                    }
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is int && destinationType == typeof(string))
            {
                int graphicNo = (int)value;
                // 0 is handled before the lookup, so it shows as empty even when no project is
                // reachable.
                if (graphicNo == 0)
                {
                    // グラフィック「なし」
                    return string.Empty;
                }
                IList<ProjectGraphic> graphics = GetGraphics(context);
                if (graphics != null)
                {
                    foreach (ProjectGraphic graphic in graphics)
                    {
                        if (graphic != null && graphic.No == graphicNo)
                        {
                            return graphic.ToString();
                        }
                    }
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion

        #region 標準値
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<int> list = new List<int>();
            IList<ProjectGraphic> graphics = GetGraphics(context);
            if (graphics != null)
            {
                foreach (ProjectGraphic graphic in graphics)
                {
                    if (graphic != null)
                    {
                        list.Add(graphic.No);
                    }
                }
            }
            list.Sort();
            // A project with no graphics still yields one value, 0, so the list is never empty;
            // when any graphic exists, 0 is not offered.
            if (list.Count <= 0)
            {
                list.Add(0);
            }
            return new StandardValuesCollection(list);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        #endregion
    }
}
