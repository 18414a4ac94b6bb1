namespace DalleTro.Elements
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Globalization;

    using DalleTro.Files;
    using DalleTro.Language;
    using DalleTro.PrinterInfos;
    using System.Windows.Forms.Design;
    using System.Windows.Forms;

    /// <summary>
    /// Provides a user interface editor for editing Join objects.
    /// </summary>
    public class JoinEditor : UITypeEditor
    {
        /// <summary>
        /// Gets the edit style for the user interface editor.
        /// </summary>
        /// <param name="context">Object providing format information.</param>
        /// <returns>The kind of edit style to use for the user interface editor.</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal means the property grid shows an ellipsis button and opens a dialog through
            // EditValue, rather than a drop-down.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Edits the specified value using the editor style indicated by GetEditStyle.
        /// </summary>
        /// <param name="context">Object providing format information.</param>
        /// <param name="provider">Service object provider containing method for creating editor.</param>
        /// <param name="value">Initial value of a UI type editor.</param>
        /// <returns>Updated value of a UI type editor.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The editor only works for a join held by a LayoutItemField; with no context, another
            // owner or a non-join value, the value is returned unchanged.
            LayoutItemField parent = context != null ? context.Instance as LayoutItemField : null;
            LayoutFileItemJoin join = value as LayoutFileItemJoin;
            if (parent != null && join != null)
            {
                // If the join is not found by reference in parent.Join, the dialog opens at index
                // 0.
                int joinIndex = 0;
                {
                    LayoutFileItemJoin[] joins = parent.Join;
                    int length = joins.Length;
                    for (int i = 0; i < length; ++i)
                    {
                        // Reference comparison is used unless LayoutFileItemJoin overloads ==, so
                        // an equal but distinct copy is not matched.
                        if (join == joins[i])
                        {
                            joinIndex = i;
                            break;
                        }
                    }
                }
                // GetService can return null when the grid supplies no editor service, and
                // ShowDialog would then throw.
                IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                JoinDialog dialog = new JoinDialog(joinIndex, parent);
                // The dialog edits a clone, so Cancel leaves the original join untouched; only OK
                // hands back the edited copy.
                dialog.Data = (LayoutFileItemJoin)join.Clone();
                DialogResult result = editorService.ShowDialog(dialog);
                if (result == DialogResult.OK)
                {
                    // The returned object differs from the original, which lets the property grid
                    // see a change and assign it.
                    value = dialog.Data;
                }
            }
            return value;
        }
    }

    /// <summary>
    /// Provides a type converter to convert EditTypes values.
    /// </summary>
    class EditTypesConverter : EnumConverter
    {
    #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">reference type of element.</param>
        public EditTypesConverter(Type type)
            : base(type)
        {
        }

    #endregion
    #region converter

        /// <summary>
        /// Converts the specified value object to the specified type.
        /// </summary>
        /// <param name="context">Object providing format information.</param>
        /// <param name="culture">Culture information of the converted destination.</param>
        /// <param name="value">The value to convert.</param>
        /// <param name="destinationType">The type to convert the value to.</param>
        /// <returns>The converted value.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only the six listed values get localized text; other values and destination types
            // fall back to the enum name through the base converter.
            if ((destinationType == typeof(string)) && (value is EditTypes))
            {
                // Each case must stay paired with the matching check in ConvertFrom, or a value
                // shown in the grid will not parse back.
                switch ((EditTypes)value)
                {
                case EditTypes.VariableSize:
                    return DisplayString.EditTypesVariableSize;
                case EditTypes.GetLength:
                    return DisplayString.EditTypesGetLength;
                case EditTypes.NormalizeNumbers:
                    return DisplayString.EditTypesNormalizeNumbers;
                case EditTypes.Maximum:
                    return DisplayString.EditTypesMaximum;
                case EditTypes.Minimum:
                    return DisplayString.EditTypesMinimum;
                case EditTypes.Calculation:
                    return DisplayString.EditTypesCalculation;
                default:
                    break;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Converts the specified value object to Enum type object.
        /// </summary>
        /// <param name="context">Object providing format information.</param>
        /// <param name="culture">Culture information of the converted destination.</param>
        /// <param name="value">The value to convert.</param>
        /// <returns>The converted Enum type value.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Parsing compares against the localized strings, so text entered in a different UI
            // language is not recognised here and goes to the base converter.
            string v = value as string;
            if (v != null)
            {
                if (v == DisplayString.EditTypesVariableSize)
                {
                    return EditTypes.VariableSize;
                }
                if (v == DisplayString.EditTypesGetLength)
                {
                    return EditTypes.GetLength;
                }
                if (v == DisplayString.EditTypesNormalizeNumbers)
                {
                    return EditTypes.NormalizeNumbers;
                }
                if (v == DisplayString.EditTypesMaximum)
                {
                    return EditTypes.Maximum;
                }
                if (v == DisplayString.EditTypesMinimum)
                {
                    return EditTypes.Minimum;
                }
                if (v == DisplayString.EditTypesCalculation)
                {
                    return EditTypes.Calculation;
                }
            }
            // Falling through lets enum member names parse as well, and the base converter throws
            // on text it cannot map.
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Gets the standard values for the EditTypes type object.
        /// </summary>
        /// <param name="context">Object providing format information.</param>
        /// <returns>standard values for the EditTypes type object.</returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The conditional only guards the cast: a null context or non-field instance leaves
            // field null, and then only the three basic edit types are listed.
            LayoutItemField field = context != null ? context.Instance as LayoutItemField : null;
            List<EditTypes> edits = new List<EditTypes>();
            // These three edit types are always offered; the others depend on the input device's
            // format support.
            edits.Add(EditTypes.VariableSize);
            edits.Add(EditTypes.GetLength);
            edits.Add(EditTypes.NormalizeNumbers);
            InputDeviceInfo inputInfo = field != null ? field.Settings.InputDeviceInfo : null;
            // With no input device set, only the three basic edit types are listed.
            if (inputInfo != null)
            {
                // Maximum and Minimum are offered together behind one capability flag.
                if (inputInfo.FormatInfo.JoinUserDefinitionMinMaxSupport)
                {
                    edits.Add(EditTypes.Maximum);
                    edits.Add(EditTypes.Minimum);
                }
                if (inputInfo.FormatInfo.JoinUserDefinitionCalculationSupport)
                {
                    edits.Add(EditTypes.Calculation);
                }
            }
            // The list order here is the order shown in the drop-down.
            return new StandardValuesCollection(edits);
        }

        /// <summary>
        /// Gets the values whether 'GetStandardValues' is supported.
        /// </summary>
        /// <param name="context">Object providing format information.</param>
        /// <returns>True if 'GetStandardValues' method is supported.</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // True makes the property grid show GetStandardValues as a drop-down.
            return true;
        }

        /// <summary>
        /// Returns whether the value of a given object is item of list.
        /// </summary>
        /// <param name="context">Object providing format information.</param>
        /// <returns>true if value of a given object is item of list; otherwise, false.</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive means the user can only pick a listed value, not type free text.
            return true;
        }
    #endregion
    }

    /// <summary>
    /// Provides a type converter to convert timing sequence types.
    /// </summary>
    class ClearTimingSequenceTypesConverter : EnumConverter
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">reference type of element.</param>
        public ClearTimingSequenceTypesConverter(Type type)
            : base(type)
        {
        }

        #endregion
        #region converter

        /// <summary>
        /// Converts the specified value object to the specified type.
        /// </summary>
        /// <param name="context">Object providing format information.</param>
        /// <param name="culture">Culture information of the converted destination.</param>
        /// <param name="value">The value to convert.</param>
        /// <param name="destinationType">The type to convert the value to.</param>
        /// <returns>The converted value.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only None, BootCompleted and DateChanged are localized; any other value keeps the
            // base converter's enum name.
            if ((destinationType == typeof(string)) && (value is ClearTimingSequenceTypes))
            {
                switch ((ClearTimingSequenceTypes)value)
                {
                    case ClearTimingSequenceTypes.None:
                        return DisplayString.ClearTimingSequenceTypesNone;
                    case ClearTimingSequenceTypes.BootCompleted:
                        return DisplayString.ClearTimingSequenceTypesBootCompleted;
                    case ClearTimingSequenceTypes.DateChanged:
                        return DisplayString.ClearTimingSequenceTypesDateChanged;
                    default:
                        break;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Converts the specified value object to Enum type object.
        /// </summary>
        /// <param name="context">Object providing format information.</param>
        /// <param name="culture">Culture information of the converted destination.</param>
        /// <param name="value">The value to convert.</param>
        /// <returns>The converted Enum type value.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string v = value as string;
            if (v != null)
            {
                // Matching is against the current localized strings; keep these paired with the
                // cases in ConvertTo.
                if (v == DisplayString.ClearTimingSequenceTypesNone)
                {
                    return ClearTimingSequenceTypes.None;
                }
                if (v == DisplayString.ClearTimingSequenceTypesBootCompleted)
                {
                    return ClearTimingSequenceTypes.BootCompleted;
                }
                if (v == DisplayString.ClearTimingSequenceTypesDateChanged)
                {
                    return ClearTimingSequenceTypes.DateChanged;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
        #endregion
    }
    /// <summary>
    /// Derived converter that fixes the grid's drop-down to the three localized timing values.
    /// </summary>
    class ClearTimingSequenceForGuiConverter : ClearTimingSequenceTypesConverter
    {
        public ClearTimingSequenceForGuiConverter(Type type)
            : base(type)
        {
        }
        /// <summary>
        /// UI上での表示、編集に使用する値を取得します。
        /// </summary>
        /// <param name="context">Object providing format information.</param>
        /// <returns>standard values for the timing sequence types.</returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Only these three values are offered, in this order, even if the enum defines more
            // members.
            return new StandardValuesCollection(new List<ClearTimingSequenceTypes>() { ClearTimingSequenceTypes.None,  ClearTimingSequenceTypes.BootCompleted, ClearTimingSequenceTypes.DateChanged});
        }
    }

    /// <summary>
    /// Adds no behaviour of its own; it lets condition tables be given this converter type by name
    /// while using the dynamic property display.
    /// </summary>
    public class LayoutConditionTableConverter : DalleTro.PropertyDisplay.DynamicPropertyConverter
    {
        #region LayoutConditionTableConverter Constructor
        /// <summary>
        /// Initializes a new instance of the LayoutConditionTableConverter class.
        /// </summary>
        public LayoutConditionTableConverter() : base() { }
        #endregion
    }


    /// <summary>
    /// JudgmentConditionTypesの型コンバータです。
    /// </summary>
    class JudgmentConditionTypesConverter : EnumConverter
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">reference type of element.</param>
        public JudgmentConditionTypesConverter(Type type)
            : base(type)
        {
        }

        #endregion
        #region converter

        /// <summary>
        /// Converts the specified value object to the specified type.
        /// </summary>
        /// <param name="context">Object providing format information.</param>
        /// <param name="culture">Culture information of the converted destination.</param>
        /// <param name="value">The value to convert.</param>
        /// <param name="destinationType">The type to convert the value to.</param>
        /// <returns>The converted value.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Twelve judgment conditions have localized text; any other value falls back to the
            // base converter's enum name.
            if ((destinationType == typeof(string)) && (value is ConditionTableJudgmentConditionTypes))
            {
                // Each case must match a check in ConvertFrom so a displayed string converts back
                // to the same value.
                switch ((ConditionTableJudgmentConditionTypes)value)
                {
                    case ConditionTableJudgmentConditionTypes.BetweenFollowingValues:
                        return DisplayString.ConditionTableBetweenFollowingValues;
                    case ConditionTableJudgmentConditionTypes.ExceptForFollowingValues:
                        return DisplayString.ConditionTableExceptForFollowingValues;
                    case ConditionTableJudgmentConditionTypes.Equals:
                        return DisplayString.ConditionTableEquals;
                    case ConditionTableJudgmentConditionTypes.NotEqual:
                        return DisplayString.ConditionTableNotEqual;
                    case ConditionTableJudgmentConditionTypes.GreaterThan:
                        return DisplayString.ConditionTableGreaterThan;
                    case ConditionTableJudgmentConditionTypes.LessThan:
                        return DisplayString.ConditionTableLessThan;
                    case ConditionTableJudgmentConditionTypes.GreaterThanOrEqualTo:
                        return DisplayString.ConditionTableGreaterThanOrEqualTo;
                    case ConditionTableJudgmentConditionTypes.LessThanOrEqualTo:
                        return DisplayString.ConditionTableLessThanOrEqualTo;
                    case ConditionTableJudgmentConditionTypes.ContainsValue:
                        return DisplayString.ConditionTableContainsValue;
                    case ConditionTableJudgmentConditionTypes.NotContainsValue:
                        return DisplayString.ConditionTableNotContainsValue;
                    case ConditionTableJudgmentConditionTypes.StartWithAValue:
                        return DisplayString.ConditionTableStartWithAValue;
                    case ConditionTableJudgmentConditionTypes.EndWithAValue:
                        return DisplayString.ConditionTableEndWithAValue;
                    default:
                        break;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Converts the specified value object to Enum type object.
        /// </summary>
        /// <param name="context">Object providing format information.</param>
        /// <param name="culture">Culture information of the converted destination.</param>
        /// <param name="value">The value to convert.</param>
        /// <returns>The converted Enum type value.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // If two localized strings were identical, the first matching check below would win.
            string v = value as string;
            if (v != null)
            {
                if (v == DisplayString.ConditionTableBetweenFollowingValues)
                {
                    return ConditionTableJudgmentConditionTypes.BetweenFollowingValues;
                }
                if (v == DisplayString.ConditionTableExceptForFollowingValues)
                {
                    return ConditionTableJudgmentConditionTypes.ExceptForFollowingValues;
                }
                if (v == DisplayString.ConditionTableEquals)
                {
                    return ConditionTableJudgmentConditionTypes.Equals;
                }
                if (v == DisplayString.ConditionTableNotEqual)
                {
                    return ConditionTableJudgmentConditionTypes.NotEqual;
                }
                if (v == DisplayString.ConditionTableGreaterThan)
                {
                    return ConditionTableJudgmentConditionTypes.GreaterThan;
                }
                if (v == DisplayString.ConditionTableLessThan)
                {
                    return ConditionTableJudgmentConditionTypes.LessThan;
                }
                if (v == DisplayString.ConditionTableGreaterThanOrEqualTo)
                {
                    return ConditionTableJudgmentConditionTypes.GreaterThanOrEqualTo;
                }
                if (v == DisplayString.ConditionTableLessThanOrEqualTo)
                {
                    return ConditionTableJudgmentConditionTypes.LessThanOrEqualTo;
                }
                if (v == DisplayString.ConditionTableContainsValue)
                {
                    return ConditionTableJudgmentConditionTypes.ContainsValue;
                }
                if (v == DisplayString.ConditionTableNotContainsValue)
                {
                    return ConditionTableJudgmentConditionTypes.NotContainsValue;
                }
                if (v == DisplayString.ConditionTableStartWithAValue)
                {
                    return ConditionTableJudgmentConditionTypes.StartWithAValue;
                }
                if (v == DisplayString.ConditionTableEndWithAValue)
                {
                    return ConditionTableJudgmentConditionTypes.EndWithAValue;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
        #endregion
    }
}
