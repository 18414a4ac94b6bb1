/*
 * Wraps an existing PropertyDescriptor so a property grid can show a different display name or
 * treat the property as read-only, while the other overridden members (types, category,
 * description, get, set, reset and serialization check) pass straight through to the wrapped
 * descriptor. The name and read-only flag are copied from the wrapped descriptor at construction
 * and afterwards change only through SetDisplayName and SetReadOnly.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;


namespace DalleTro.PropertyDisplay
{
	[SuppressMessage("Microsoft.Maintainability", "CA1034:NestedTypesShouldNotBeVisible")]
	public class DynamicPropertyDescriptor : PropertyDescriptor
	{
		/// <summary>
		/// Target of every value operation; SetValue forwards to it whatever mIsReadOnly holds,
		/// since the flag only changes what IsReadOnly and GetEditor report.
		/// </summary>
		private PropertyDescriptor mBasePropertyDescriptor;

		protected string mDisplayName;
		protected bool mIsReadOnly;

		public DynamicPropertyDescriptor(PropertyDescriptor propertyDescriptor)
			: base(propertyDescriptor)
		{
			mBasePropertyDescriptor = propertyDescriptor;
			mDisplayName = propertyDescriptor.DisplayName;
			mIsReadOnly = propertyDescriptor.IsReadOnly;
		}

		public override Type ComponentType
		{
			get
			{
				return mBasePropertyDescriptor.ComponentType;
			}
		}

		public override Type PropertyType
		{
			get
			{
				return mBasePropertyDescriptor.PropertyType;
			}
		}

		public override string Category
		{
			get
			{
				return mBasePropertyDescriptor.Category;
			}
		}

		public override string DisplayName
		{
			get
			{
				return mDisplayName;
			}
		}

		public override string Description
		{
			get
			{
				return mBasePropertyDescriptor.Description;
			}
		}

		public override bool IsReadOnly
		{
			get
			{
				return mIsReadOnly;
			}
		}

		public override object GetValue(object component)
		{
			return mBasePropertyDescriptor.GetValue(component);
		}

		public override void SetValue(object component, object value)
		{
			mBasePropertyDescriptor.SetValue(component, value);
		}

		public override bool CanResetValue(object component)
		{
			return mBasePropertyDescriptor.CanResetValue(component);
		}

		public override void ResetValue(object component)
		{
			mBasePropertyDescriptor.ResetValue(component);
		}

		public override bool ShouldSerializeValue(object component)
		{
			return mBasePropertyDescriptor.ShouldSerializeValue(component);
		}
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "False Positive")]
		public override object GetEditor(Type editorBaseType)
		{
			// Returning null leaves the grid with no editor for the property; otherwise the lookup
			// is done by the base PropertyDescriptor, which was built from the wrapped
			// descriptor's attributes.
			if (mIsReadOnly)
			{
				return null;
			}
			else
			{
				return base.GetEditor(editorBaseType);
			}
		}
		/// <summary>
		/// Changes only what DisplayName returns from now on; the wrapped descriptor keeps its own
		/// name.
		/// </summary>
		public void SetDisplayName(string displayName)
		{
			mDisplayName = displayName;
		}
		/// <summary>
		/// Affects IsReadOnly and GetEditor only; the wrapped descriptor's flag is left as it was.
		/// </summary>
		public void SetReadOnly(bool readOnly)
		{
			mIsReadOnly = readOnly;
		}
	}
}
