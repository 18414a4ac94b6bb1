/*
 * Supplies a fixed drop-down of five date-time add intervals for the property grid. The fourth
 * entry is chosen by the project setting reachable from the edited LayoutItem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalleTro.Files;
using DalleTro.Finder;

namespace DalleTro.Elements
{
    /// <summary>
    /// 画面表示用の追加間隔のコンバータクラス。
    /// 日の加算は、プロジェクトの設定で年中の日として扱う場合に「年中の日」、それ以外は「日」として選択肢に出す。
    /// </summary>
    class DateTimeAddIntervalForGuiConverter : DateTimeAddIntervalTypesConverter
    {
        public DateTimeAddIntervalForGuiConverter(Type type) : base(type) {}

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive, so values outside these five cannot be typed in.
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            LayoutItem item = (context == null) ? null : context.Instance as LayoutItem;
            ProjectItemFinder projectFinder = (item == null) ? null : item.ProjectFinder;
            // Without a LayoutItem context or a project finder, the flag is false and the list
            // offers Day.
            bool isOrdinal = (projectFinder != null) && projectFinder.DateTimeAdditionalDayAsOrdinal;

            List<DateTimeAddIntervalTypes> values = new List<DateTimeAddIntervalTypes>();
            values.Add(DateTimeAddIntervalTypes.NotAdd);
            values.Add(DateTimeAddIntervalTypes.Year);
            values.Add(DateTimeAddIntervalTypes.Month);
            // Day and OrdinalDay never appear together. The list always holds NotAdd, Year, Month,
            // one of those two, then Hour, in that order.
            values.Add(isOrdinal ? DateTimeAddIntervalTypes.OrdinalDay : DateTimeAddIntervalTypes.Day);
            values.Add(DateTimeAddIntervalTypes.Hour);
            return new StandardValuesCollection(values);
        }
    }
}
