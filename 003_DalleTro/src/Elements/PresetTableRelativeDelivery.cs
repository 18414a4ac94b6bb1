/*
 * Holds three delivery-related on/off flags in a Files.PresetTableRelativeDeliveryFile and records
 * in mIsChanged whether any setter actually changed one. SetPresetTableFile stores this instance's
 * backing object into a given PresetTableFile. Clone copies the three flags into a fresh backing
 * object instead of sharing it.
 */
using System;

namespace DalleTro.Elements
{
	[Serializable()]
	public class PresetTableRelativeDelivery : MarshalByRefObject, ICloneable
	{
		private Files.PresetTableRelativeDeliveryFile mPresetTableRelativeDeliveryFile;
		[NonSerialized]
		private bool mIsChanged;

		public PresetTableRelativeDelivery()
		{
			mPresetTableRelativeDeliveryFile = new Files.PresetTableRelativeDeliveryFile();
			// A fresh backing object, so all three flags start at that type's defaults.
			mIsChanged = false;
		}

		public PresetTableRelativeDelivery(Files.PresetTableRelativeDeliveryFile presetTableRelativeDeliveryFile)
		{
			// The passed object is kept as is, not copied.
			mPresetTableRelativeDeliveryFile = presetTableRelativeDeliveryFile;
			mIsChanged = false;
		}

        public object Clone()
        {
            // mIsChanged is carried over by the shallow copy.
            PresetTableRelativeDelivery presetTableRelativeDelivery = (PresetTableRelativeDelivery)this.MemberwiseClone(false);
            // The copy gets a new backing object, and only the three flags are copied over. Any
            // other fields of PresetTableRelativeDeliveryFile start at their defaults in the copy.
            presetTableRelativeDelivery.mPresetTableRelativeDeliveryFile = new Files.PresetTableRelativeDeliveryFile();
            presetTableRelativeDelivery.mPresetTableRelativeDeliveryFile.IsUseDeliveryAvailability = mPresetTableRelativeDeliveryFile.IsUseDeliveryAvailability;
            presetTableRelativeDelivery.mPresetTableRelativeDeliveryFile.IsUseDeliveryDate = mPresetTableRelativeDeliveryFile.IsUseDeliveryDate;
            presetTableRelativeDelivery.mPresetTableRelativeDeliveryFile.IsUseDeliveryDestination = mPresetTableRelativeDeliveryFile.IsUseDeliveryDestination;
            return presetTableRelativeDelivery;
        }

		public bool IsUseDeliveryAvailability
		{
			get
			{
				return mPresetTableRelativeDeliveryFile.IsUseDeliveryAvailability;
			}
			set
			{
				// Only a real change raises mIsChanged. The same comparison guards the other two
				// flags.
				if(mPresetTableRelativeDeliveryFile.IsUseDeliveryAvailability != value)
				{
					mPresetTableRelativeDeliveryFile.IsUseDeliveryAvailability = value;
					mIsChanged = true;
				}
			}
		}

		public bool IsUseDeliveryDate
		{
			get
			{
				return mPresetTableRelativeDeliveryFile.IsUseDeliveryDate;
			}
			set
			{
				if(mPresetTableRelativeDeliveryFile.IsUseDeliveryDate != value)
				{
					mPresetTableRelativeDeliveryFile.IsUseDeliveryDate = value;
					mIsChanged = true;
				}
			}
		}

		public bool IsUseDeliveryDestination
		{
			get
			{
				return mPresetTableRelativeDeliveryFile.IsUseDeliveryDestination;
			}
			set
			{
				if(mPresetTableRelativeDeliveryFile.IsUseDeliveryDestination != value)
				{
					mPresetTableRelativeDeliveryFile.IsUseDeliveryDestination = value;
					mIsChanged = true;
				}
			}
		}

		public bool IsChanged
		{
			get
			{
				return mIsChanged;
			}
			set
			{
				// Set directly, so callers can clear it. Nothing else in this class lowers it.
				mIsChanged = value;
			}
		}

		public void SetPresetTableFile(Files.PresetTableFile presetTableFile)
		{
			// Hands over this instance's backing object. A null presetTableFile throws
			// NullReferenceException.
			presetTableFile.PresetTableRelativeDelivery = mPresetTableRelativeDeliveryFile;
		}
	}
}
