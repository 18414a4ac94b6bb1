/*
 * Converts the condition-table action values (Print, DoNotPrint, UsePropertyIsPrint) of
 * ConditionTableActionValueTypes to and from their localized DisplayString texts for property
 * display and editing. Any other type, value or text falls through to EnumConverter's default
 * handling.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using DalleTro.Language;
using DalleTro.Files;
using DalleTro.Finder;

namespace DalleTro.Elements
{
	/// <summary>
	/// 条件テーブルの判定条件から、列挙子と文字列の相互変換をサポートします。
	/// </summary>
	internal class
		JudgmentConditionValueTypesConverter : EnumConverter
	{
		/// <summary>
		/// JudgmentConditionValueTypesConverter クラスの、指定した型の新しいインスタンスを
		/// 初期化することにより、JudgmentConditionValueTypesConverter の新しいインスタンスを生成します。
		/// </summary>
		/// <param name="type">変換対象の列挙型</param>
		public
			JudgmentConditionValueTypesConverter(Type type)
			: base(type)
		{
		}

		public override object
			ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
				object value, Type destinationType)
		{
			// Only a ConditionTableActionValueTypes value bound for a string is mapped here. A
			// member not listed in the switch drops out of it and reaches the base call.
			if (destinationType == typeof(string) &&
				value is Files.ConditionTableActionValueTypes)
			{
				Files.ConditionTableActionValueTypes action =
					(Files.ConditionTableActionValueTypes)value;

				switch (action)
				{
				case ConditionTableActionValueTypes.Print:
					return (DisplayString.ConditionTableActionPrint);

				case ConditionTableActionValueTypes.DoNotPrint:
					return (DisplayString.ConditionTableActionDoNotPrint);

				case ConditionTableActionValueTypes.UsePropertyIsPrint:
					return (DisplayString.ConditionTableActionUsePropertyIsPrint);
				}
			}

			return (base.ConvertTo(context, culture, value, destinationType));
		}

		public override object
			ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// A non-string value leaves str null and skips the comparisons. The match is exact and
			// case-sensitive against the current DisplayString texts, so text in another language
			// or with extra spaces is not recognised here.
			string str = value as string;

			if (str != null)
			{
				if (str == DisplayString.ConditionTableActionPrint)
				{
					return (ConditionTableActionValueTypes.Print);
				}
				else if (str == DisplayString.ConditionTableActionDoNotPrint)
				{
					return (ConditionTableActionValueTypes.DoNotPrint);
				}
				else if (str == DisplayString.ConditionTableActionUsePropertyIsPrint)
				{
					return (ConditionTableActionValueTypes.UsePropertyIsPrint);
				}
			}

			// Unmatched text goes to EnumConverter, which parses enum member names rather than
			// display texts.
			return (base.ConvertFrom(context, culture, value));
		}
	}
}
