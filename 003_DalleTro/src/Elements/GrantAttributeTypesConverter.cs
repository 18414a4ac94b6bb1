/*
 * Converts GrantAttributeTypes values to and from their localized display strings, for editing in
 * a property grid. Only None and BarocdeSearchKey are offered, as a closed list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using DalleTro.Files;
using DalleTro.Language;

namespace DalleTro.Elements
{
	internal class GrantAttributeTypesConverter : EnumConverter
	{
		public GrantAttributeTypesConverter(Type type) : base(type) {}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// Values or destination types not handled by the switch go to the default
			// EnumConverter conversion.
			if ((destinationType == typeof(string)) && (value is GrantAttributeTypes)) {
				switch ((GrantAttributeTypes)value) {
					case GrantAttributeTypes.None:
						return DisplayString.GrantAttributesTypesNone;
					case GrantAttributeTypes.BarocdeSearchKey:
						return DisplayString.GrantAttributeTypesSearchBarocdeKey;
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			string stringValue = value as string;
			if (stringValue != null) {
				// The match is exact and case-sensitive against the display strings. Any other
				// string goes to EnumConverter, which parses it as an enum name.
				if (stringValue == DisplayString.GrantAttributesTypesNone) {
					return GrantAttributeTypes.None;
				} else if (stringValue == DisplayString.GrantAttributeTypesSearchBarocdeKey) {
					return GrantAttributeTypes.BarocdeSearchKey;
				}
			}
			return base.ConvertFrom(context, culture, value);
		}
        
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(
				new List<GrantAttributeTypes>() {
					GrantAttributeTypes.None,
					GrantAttributeTypes.BarocdeSearchKey
				});
		}
		
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
        
		/// <summary>
		/// Returning true restricts input to the standard values, so users cannot type other
		/// entries.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
	}
}
