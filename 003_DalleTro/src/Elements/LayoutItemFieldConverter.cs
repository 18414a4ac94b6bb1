/*
 * Decides, for layout field objects, which properties the property grid shows and which it locks.
 * DynamicPropertyConverter.GetProperties calls IsBrowsableProperty to filter when a Browsable
 * attribute is in the filter. It then calls ChangePropertyDescription on each kept descriptor,
 * wrapped as a DynamicPropertyDescriptor. Both methods switch on the property name and read the
 * field's enable flags, font type, project configuration or layout kind. Names not handled here
 * fall through to LayoutItemConverter and then to the base defaults of visible and writable, and
 * values that are not a LayoutItemField go straight to the base class.
 */
using System;
using System.ComponentModel;
using DalleTro.Files;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    /// <summary>
    /// Provides a type converter to convert the object to another type.
    /// </summary>
    public class LayoutItemFieldConverter : LayoutItemConverter
    {
        /// <summary>
        /// Returns whether this object is display target to the property window.
        /// </summary>
        /// <param name="value">Object to get properties</param>
        /// <param name="propertyDescriptor">The target property for a given value</param>
        /// <returns>Whether true the property will be displayed.</returns>
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            bool result;
            // The cast decides the path: any other value, including null, gets the inherited
            // answer unchanged.
            var needObject = value as LayoutItemField;
            if (needObject == null)
            {
                result = base.IsBrowsableProperty(value, propertyDescriptor);
            }
            else
            {
                switch (propertyDescriptor.Name)
                {
                    // At most one of the two font properties is shown, the one matching the
                    // selected FontType, so changing FontType swaps which of them appears.
                    case ("WindowsFontForProperty"):
                        result = (needObject.FontType == PrinterInfos.FontTypes.WindowsFont);
                        break;
                    case ("PrinterFont"):
                        result = (needObject.FontType == PrinterInfos.FontTypes.PrinterFont);
                        break;
                    // Visible when any of three holds: no project finder is available, the
                    // project's user configuration uses Windows fonts, or this field's FontType is
                    // WindowsFont. For example, a project whose configuration does not use Windows
                    // fonts and a field set to PrinterFont give false || false, so both properties
                    // are hidden.
                    case ("FontWidth"):
                    case ("FontCharset"):
                        var projectFinder = needObject.ProjectFinder;
                        result = false;
                        // Without a project finder there is no configuration to consult, so the
                        // properties are shown rather than hidden.
                        if (projectFinder == null)
                        {
                            result = true;
                        }
                        else
                        {
                            result = result || projectFinder.UserConfiguration.IsUsingWindowsFont;
                        }
                        result = result || (needObject.FontType == PrinterInfos.FontTypes.WindowsFont);
                        break;
                    // Shown only inside a layout that is a template or a preset layout; a field
                    // without a layout finder hides it.
                    case ("DataSet"):
                        var layoutFinder = needObject.LayoutFinder;
                        if (layoutFinder == null)
                        {
                            result = false;
                        }
                        else
                        {
                            result = layoutFinder.IsTemplate || layoutFinder.IsPresetLayout;
                        }
                        break;
                    // Narrower than DataSet: a template alone does not show it, only a preset
                    // layout does.
                    case ("PresetTableDefinitionName"):
                        var tableDefinitionLayoutFinder = needObject.LayoutFinder;
                        if (tableDefinitionLayoutFinder == null)
                        {
                            result = false;
                        }
                        else
                        {
                            result = tableDefinitionLayoutFinder.IsPresetLayout;
                        }
                        break;
                    // Both copy properties share one flag, so they appear and disappear together.
                    case ("FieldCopyEditType"):
                    case ("FieldCopyObject"):
                        result = needObject.IsEnabledDataTypeReferenceUserDefinition;
                        break;
                    // Visibility here depends on the runtime type rather than on a flag: only
                    // LayoutItemText instances show AutoAdjust, while ChangePropertyDescription
                    // separately uses IsEnabledAutoAdjust to decide whether it is locked.
                    case ("AutoAdjust"):
                        result = (needObject is LayoutItemText);
                        break;
                    // Unlisted names keep the inherited answer, which the chain through
                    // LayoutItemConverter resolves to true.
                    default:
                        result = base.IsBrowsableProperty(value, propertyDescriptor);
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Change the property attribute.
        /// </summary>
        /// <param name="value">Object to get properties</param>
        /// <param name="propertyDescriptor">The target property for a given value</param>
        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            // Only LayoutItemField values are handled here; others, including null, get the
            // inherited read-only rules.
            var needObject = value as LayoutItemField;
            if (needObject == null)
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
                return;
            }
            // Most cases lock a property when the field's matching IsEnabled flag is false; the
            // property stays visible but cannot be edited.
            switch (propertyDescriptor.Name)
            {
                case ("VariableLength"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledVariableLength);
                    break;
                case ("Length"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledLength);
                    break;
                case ("FontType"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledFontType);
                    break;
                // For command fields and for fields with no project finder, the flag alone
                // decides. Other fields also need the project's user configuration to use Windows
                // fonts. For example, IsEnabledWindowsFont true with a configuration not using
                // Windows fonts gives false, so the property is locked.
                case ("WindowsFontForProperty"):
                    bool isEnabledWindowsFont = needObject.IsEnabledWindowsFont;
                    var commandItem = needObject as LayoutItemCommandField;
                    if (commandItem == null)
                    {
                        var projectFinder = needObject.ProjectFinder;
                        if (projectFinder != null)
                        {
                            if (isEnabledWindowsFont)
                            {
                                isEnabledWindowsFont = projectFinder.UserConfiguration.IsUsingWindowsFont;
                            }
                        }
                    }
                    propertyDescriptor.SetReadOnly(!isEnabledWindowsFont);
                    break;
                case ("PrinterFont"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledPrinterFont);
                    break;
                case ("FontWidth"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledFontWidth);
                    break;
                case ("FontCharset"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledFontCharset);
                    break;
                case ("FontVertical"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledFontVertical);
                    break;
                case ("CharPitch"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledCharPitch);
                    break;
                case ("HorizontalAlignment"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledHorizontalAlignment);
                    break;
                case ("VerticalAlignment"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledVerticalAlignment);
                    break;
                case ("Filling"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledFilling);
                    break;
                case ("DataSet"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledDataSet);
                    break;
                case ("PresetTableDefinitionName"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledPresetTableDefinitionName);
                    break;
                case ("Text"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledText);
                    break;
                case ("TextUseage"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledTextUseage);
                    break;
                // The lock for BinaryDataString comes from IsEnabledBinaryData, a flag whose name
                // differs from the property name.
                case ("BinaryDataString"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledBinaryData);
                    break;
                case ("ExCharNo"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledExCharNo);
                    break;
                case ("TableConversion"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledTableConversion);
                    break;
                case ("TableNo"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledTableNo);
                    break;
                case ("InputCharCheckType"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledInputCharCheckType);
                    break;
                case ("InputLengthCheck"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledInputLengthCheck);
                    break;
                case ("ReferenceFieldName"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledReferenceFieldName);
                    break;
                case ("AutoAdjust"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledAutoAdjust);
                    break;
                case ("SaveInputValue"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledSaveInputValue);
                    break;
                case ("ClearTimingInput"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledClearTimingInput);
                    break;
                case ("SetPassCheckValue"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledSetPassCheckValue);
                    break;
                // Join properties have one generated name per element of the Join array, so they
                // cannot be listed as fixed cases. The loop compares the descriptor's name with
                // LayoutItemField.GetJoinPropertyName for each index and stops at the first match.
                default:
                    bool isLoopVariableName = false;
                    int joinIndex = -1;
                    int maxIndex = needObject.Join.Length;
                    // Example: with Join holding 3 elements and a descriptor named
                    // GetJoinPropertyName(1), the loop stops at index 1 and GetIsEnabledJoin(1)
                    // decides the lock. A name matching none of the three leaves
                    // isLoopVariableName false. An empty Join array skips the loop entirely.
                    for (int index = 0; index < maxIndex; index++)
                    {
                        string joinPropertyName = LayoutItemField.GetJoinPropertyName(index);
                        if (propertyDescriptor.Name == joinPropertyName)
                        {
                            isLoopVariableName = true;
                            joinIndex = index;
                            break;
                        }
                    }
                    if (isLoopVariableName)
                    {
                        propertyDescriptor.SetReadOnly(!needObject.GetIsEnabledJoin(joinIndex));
                    }
                    else
                    {
                        // A name that is neither listed above nor a Join name goes to
                        // LayoutItemConverter, which handles Name, position, size and the other
                        // shared layout properties.
                        base.ChangePropertyDescription(value, propertyDescriptor);
                    }
                    break;
            }
        }
    }
}
