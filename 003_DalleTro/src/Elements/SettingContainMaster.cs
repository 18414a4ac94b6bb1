/*
 * Holds a project's container-master settings (paste method, direction, conveyor flow and speed,
 * two timers and a table flag) by writing every property straight through to a
 * ProjectFileSettingContainMaster. A change flag is raised only when a value actually differs. The
 * first constructor fills the values from the selected printer's defaults, reached through a
 * cloned DeviceInfo, while the second wraps settings already loaded from a project file.
 * PasteMethodsTypesConverter shows paste methods to editors that honour TypeConverterAttribute
 * under localized names and offers only the methods the printer lists, plus the current one.
 * SetProjectFile hands the wrapped settings back to a project file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;

using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Language;

namespace DalleTro.Elements
{
    /// <summary>
    /// Maps PasteMethods values to and from localized display strings, and builds the drop-down
    /// list from the printer that the edited SettingContainMaster refers to.
    /// </summary>
    class PasteMethodsTypesConverter : EnumConverter
    {
        public PasteMethodsTypesConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Only enum-to-string conversions are localized; any other target type or an unlisted
            // enum value falls back to EnumConverter.
            if (destinationType == typeof(String) && value is PasteMethods)
            {
                switch ((PasteMethods)value)
                {
                    case PasteMethods.Roller:
                        return DisplayString.PasteMethodsRoller;
                    case PasteMethods.AirBlow:
                        return DisplayString.PasteMethodsAirBlow;
                    case PasteMethods.PressJet:
                        return DisplayString.PasteMethodsPressJet;
                    case PasteMethods.CylinderJet:
                        return DisplayString.PasteMethodsCylinderJet;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // The text must match a display string exactly; anything else, including an enum name,
            // is handed to EnumConverter.
            string text = value as string;
            if (text != null)
            {
                if (text == DisplayString.PasteMethodsRoller)
                {
                    return PasteMethods.Roller;
                }
                if (text == DisplayString.PasteMethodsAirBlow)
                {
                    return PasteMethods.AirBlow;
                }
                if (text == DisplayString.PasteMethodsPressJet)
                {
                    return PasteMethods.PressJet;
                }
                if (text == DisplayString.PasteMethodsCylinderJet)
                {
                    return PasteMethods.CylinderJet;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Works only when the edited object is a SettingContainMaster; otherwise the returned list
        /// is empty.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            SettingContainMaster instance = context == null ? null : context.Instance as SettingContainMaster;
            PrinterInfo printerInfo = instance == null ? null : instance.PrinterInfo;
            List<PasteMethods> list = new List<PasteMethods>();
            if (printerInfo != null && printerInfo.OperationInfo != null && printerInfo.OperationInfo.ContainerMasters != null)
            {
                // Printer entries may repeat a paste method, so each method is added once, in the
                // printer's order.
                foreach (PrinterOperationContainerMasterPasteMethodInfo info2 in printerInfo.OperationInfo.ContainerMasters.PasteMethodInfos)
                {
                    if (!list.Contains(info2.PasteMethod))
                    {
                        list.Add(info2.PasteMethod);
                    }
                }
            }
            PasteMethods? type = null;
            if (instance != null)
            {
                type = new PasteMethods?(instance.PasteMethod);
            }
            // The current value is appended if the printer does not list it, so a stored setting
            // still shows and stays selectable; for example, a printer listing Roller and AirBlow
            // with an instance holding PressJet gives Roller, AirBlow, PressJet.
            if ((type != null) && !list.Contains(type.Value))
            {
                list.Add(type.Value);
            }
            return new StandardValuesCollection(list);
        }
    }

    [Serializable]
    public class SettingContainMaster : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// The wrapped settings object is the storage for every property below; SetProjectFile
        /// passes this same reference on to a project file.
        /// </summary>
        protected Files.ProjectFileSettingContainMaster mProjectFileSettingContainMaster;

        /// <summary>
        /// Device info and the change flag are skipped by serialization and come back as null and
        /// false.
        /// </summary>
        [NonSerialized]
        private DeviceInfo mDeviceInfo;

        /// <summary>
        /// Set by any property setter that changes a value; nothing here resets it.
        /// </summary>
        [NonSerialized]
        private bool mIsChanged;

        /// <summary>
        /// Starts from a fresh settings object, and with no device info the object keeps that
        /// object's defaults. The device info is cloned, so later edits to the caller's copy do not
        /// reach here.
        /// </summary>
        public SettingContainMaster(DeviceInfo deviceInfo)
        {
            mProjectFileSettingContainMaster = new Files.ProjectFileSettingContainMaster();
            if (deviceInfo == null)
            {
                return;
            }

            mDeviceInfo = (DeviceInfo)deviceInfo.Clone();

            PrinterOperationContainerMasterInfo containMasterInfo = null;
            if (PrinterInfo != null)
            {
                containMasterInfo = PrinterInfo.OperationInfo.ContainerMasters;
            }
            SetInitialize(containMasterInfo);
        }

        /// <summary>
        /// The given settings object is kept by reference, not copied, and the device info is
        /// stored as is; no printer defaults are applied.
        /// </summary>
        public SettingContainMaster(ProjectFileSettingContainMaster projectFileSettingContainMaster, DeviceInfo deviceInfo)
        {
            mProjectFileSettingContainMaster = projectFileSettingContainMaster;
            if (deviceInfo == null)
            {
                mDeviceInfo = null;
                return;
            }

            mDeviceInfo = deviceInfo;
        }

        /// <summary>
        /// MemberwiseClone(false) gives the copy its own remoting identity. The settings object is
        /// cloned so the copy can be edited independently, while DeviceInfo stays shared.
        /// </summary>
        public object Clone()
        {
            SettingContainMaster ret = (SettingContainMaster)MemberwiseClone(false);
            if (mProjectFileSettingContainMaster != null)
            {
                ret.mProjectFileSettingContainMaster = (ProjectFileSettingContainMaster)mProjectFileSettingContainMaster.Clone();
            }
            return ret;
        }

        public DeviceInfo DeviceInfo
        {
            get { return mDeviceInfo; }
        }

        public PrinterInfo PrinterInfo
        {
            get
            {
                DeviceInfo deviceInfo = DeviceInfo;
                return deviceInfo == null ? null : deviceInfo.PrinterInfo;
            }
        }

        public InputDeviceInfo InputDeviceInfo
        {
            get
            {
                DeviceInfo deviceInfo = DeviceInfo;
                return deviceInfo == null ? null : deviceInfo.InputDeviceInfo;
            }
        }

        /// <summary>
        /// With no container-master info nothing changes. Direction is set before speed because the
        /// speed default comes from the up-paste or down-paste table matching it; a direction other
        /// than TopPaste or BottomPaste leaves the speed unchanged.
        /// </summary>
        private void SetInitialize(PrinterOperationContainerMasterInfo containMasterInfo)
        {
            if (containMasterInfo == null)
            {
                return;
            }

            this.PasteMethod = containMasterInfo.DefaultPastePasteMethod;
            this.SettingDirection = containMasterInfo.DefaultDirectionType;
            this.ConveyorFlow = containMasterInfo.DefaultConveyorFlowType;
            if (this.SettingDirection.Equals(SettingDirections.TopPaste))
            {
                if (containMasterInfo.UpPasteConveyorSpeed != null)
                {
                    this.ConveyorSpeed = containMasterInfo.UpPasteConveyorSpeed.DefaultUpPasteConveyorSpped;
                }
            }
            else if (this.SettingDirection.Equals(SettingDirections.BottomPaste))
            {
                if (containMasterInfo.DownPasteConveyorSpeed != null)
                {
                    this.ConveyorSpeed = containMasterInfo.DownPasteConveyorSpeed.DefaultDownPasteConveyorSpped;
                }
            }
            // Each timer is set only when the printer provides its info.
            if (containMasterInfo.CrimpingTimer != null)
            {
                this.CrimpingTimer = containMasterInfo.CrimpingTimer.DefaultCrimpingTimer;
            }
            if (containMasterInfo.SprayTimer != null)
            {
                this.ImpulseTimer = containMasterInfo.SprayTimer.DefaultSprayTimer;
            }
            // Every assignment here goes through a setter, so any default that differs from the
            // fresh object's value also sets mIsChanged.
            this.UseContainerMasterTable = true;
        }

        /// <summary>
        /// True only with a printer that has container-master info.
        /// </summary>
        public bool IsEnableSettingContainMaster
        {
            get 
            {
                PrinterInfo printerInfo = PrinterInfo;
                if (printerInfo == null)
                {
                    return false;
                }
                return printerInfo.OperationInfo.ContainerMasters != null;
            }
        }

        /// <summary>
        /// True for top paste with right flow or bottom paste with left flow; always false when the
        /// printer has no container-master info.
        /// </summary>
        public bool IsFlipInvalidAround
        {
            get
            {
                if (!IsEnableSettingContainMaster)
                {
                    return false;
                }
                return (SettingDirections.TopPaste.Equals(SettingDirection) && ConveyorFlows.RightFlow.Equals(ConveyorFlow))
                    || (SettingDirections.BottomPaste.Equals(SettingDirection) && ConveyorFlows.LeftFlow.Equals(ConveyorFlow));
            }
        }

        /// <summary>
        /// Each setter below writes only when the new value differs, so assigning the current value
        /// leaves mIsChanged untouched.
        /// </summary>
        public decimal ConveyorSpeed
        {
            get
            {
                return this.mProjectFileSettingContainMaster.ConveyorSpeed;
            }
            set
            {
                decimal current = this.mProjectFileSettingContainMaster.ConveyorSpeed;
                if (current != value)
                {
                    this.mProjectFileSettingContainMaster.ConveyorSpeed = value;
                    this.mIsChanged = true;
                }
            }
        }

        public Files.ConveyorFlows ConveyorFlow
        {
            get
            {
                return this.mProjectFileSettingContainMaster.ConveyorFlow;
            }
            set
            {
                Files.ConveyorFlows current = this.mProjectFileSettingContainMaster.ConveyorFlow;
                if (current != value)
                {
                    this.mProjectFileSettingContainMaster.ConveyorFlow = value;
                    this.mIsChanged = true;
                }
            }
        }

        public Files.SettingDirections SettingDirection
        {
            get
            {
                return this.mProjectFileSettingContainMaster.SettingDirection;
            }
            set
            {
                Files.SettingDirections current = this.mProjectFileSettingContainMaster.SettingDirection;
                if (current != value)
                {
                    this.mProjectFileSettingContainMaster.SettingDirection = value;
                    this.mIsChanged = true;
                }
            }
        }

        [TypeConverterAttribute(typeof(PasteMethodsTypesConverter))]
        public Files.PasteMethods PasteMethod
        {
            get
            {
                return this.mProjectFileSettingContainMaster.PasteMethod;
            }
            set
            {
                Files.PasteMethods current = this.mProjectFileSettingContainMaster.PasteMethod;
                if (current != value)
                {
                    this.mProjectFileSettingContainMaster.PasteMethod = value;
                    this.mIsChanged = true;
                }
            }
        }

        public decimal CrimpingTimer
        {
            get
            {
                return this.mProjectFileSettingContainMaster.CrimpingTimer;
            }
            set
            {
                decimal current = this.mProjectFileSettingContainMaster.CrimpingTimer;
                if (current != value)
                {
                    this.mProjectFileSettingContainMaster.CrimpingTimer = value;
                    this.mIsChanged = true;
                }
            }
        }

        public decimal ImpulseTimer
        {
            get
            {
                return this.mProjectFileSettingContainMaster.ImpulseTimer;
            }
            set
            {
                decimal current = this.mProjectFileSettingContainMaster.ImpulseTimer;
                if (current != value)
                {
                    this.mProjectFileSettingContainMaster.ImpulseTimer = value;
                    this.mIsChanged = true;
                }
            }
        }

        public bool UseContainerMasterTable
        {
            get
            {
                return this.mProjectFileSettingContainMaster.UseContainerMasterTable;
            }
            set
            {
                bool current = this.mProjectFileSettingContainMaster.UseContainerMasterTable;
                if (current != value)
                {
                    this.mProjectFileSettingContainMaster.UseContainerMasterTable = value;
                    this.mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// Assigns the shared settings reference, not a copy, so later edits here also change the
        /// project file; projectFile must not be null when settings exist.
        /// </summary>
        public void SetProjectFile(ProjectFile projectFile)
        {
            if (this.mProjectFileSettingContainMaster != null)
            {
                projectFile.SettingContainMaster = this.mProjectFileSettingContainMaster;
            }
        }
    }
}
