using System;
using System.ComponentModel;

namespace DalleTro.PropertyDisplay
{
    /// <summary>
    /// Provides a type converter whose properties can be shown and locked dynamically.
    /// </summary>
    public class DynamicPropertyConverter : TypeConverter
    {
        /// <summary>
        /// Initialize an object.
        /// </summary>
        public DynamicPropertyConverter() : base()
        {
        }

        /// <summary>
        /// Returns the supported properties based on the given context aspects.
        /// </summary>
        /// <param name="context">Context information from which to retrieve additional information</param>
        /// <param name="value">Object to get properties</param>
        /// <param name="attributes">An array of attribute objects to use as a filter</param>
        /// <returns>
        /// Returns collection of properties.
        /// </returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection propertyDescriptors = new PropertyDescriptorCollection(null);
            BrowsableAttribute filterAttribute = null;
            // Only the first BrowsableAttribute in the filter is used for the dynamic check below.
            // A null attributes array throws here.
            foreach (Attribute eachAttribute in attributes)
            {
                filterAttribute = eachAttribute as BrowsableAttribute;
                if (filterAttribute != null)
                {
                    break;
                }
            }
            // The filter is still passed on, so static Browsable attributes on the members are
            // also applied. The true argument skips the custom type descriptor and avoids calling
            // this converter again recursively. A custom type descriptor (a subset of another
            // object's properties) has no properties of its own: its own list is read instead.
            ICustomTypeDescriptor customTypeDescriptor = value as ICustomTypeDescriptor;
            PropertyDescriptorCollection innerPropertyDescriptors = (customTypeDescriptor != null) ? customTypeDescriptor.GetProperties(attributes) : TypeDescriptor.GetProperties(value, attributes, true);
            foreach (PropertyDescriptor eachPropertyDescriptor in innerPropertyDescriptors)
            {
                object owner = (customTypeDescriptor != null) ? customTypeDescriptor.GetPropertyOwner(eachPropertyDescriptor) : value;
                bool isAdding;
                if (filterAttribute == null)
                {
                    isAdding = true;
                }
                else
                {
                    var isBrowsableProperty = IsBrowsableProperty(owner, eachPropertyDescriptor);
                    // A Browsable(false) filter reverses the test, so it returns exactly the
                    // properties that subclasses hide.
                    if (filterAttribute.Browsable)
                    {
                        isAdding = isBrowsableProperty;
                    }
                    else
                    {
                        isAdding = !isBrowsableProperty;
                    }
                }
               if (isAdding)
               {
                    // Each descriptor is wrapped so that read-only state can be changed per
                    // instance without touching the shared descriptor.
                    var dynamicPropertyDescriptor = new DynamicPropertyDescriptor(eachPropertyDescriptor);
                    ChangePropertyDescription(owner, dynamicPropertyDescriptor);
                    propertyDescriptors.Add(dynamicPropertyDescriptor);
               }
            }
            return propertyDescriptors;
        }

        /// <summary>
        /// Returns whether this object supports properties, using the specified context.
        /// </summary>
        /// <param name="context">Context information from which to retrieve additional information</param>
        /// <returns>True</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returns whether this object is display target to the property window.
        /// </summary>
        /// <param name="value">Object to get properties</param>
        /// <param name="propertyDescriptor">The target property for a given value</param>
        /// <returns>Whether true the property will be displayed.</returns>
        public virtual bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            // Subclasses override this hook; the base shows every property.
            return true;
        }

        /// <summary>
        /// Change the property attribute.
        /// </summary>
        /// <param name="value">Object to get properties</param>
        /// <param name="propertyDescriptor">The target property for a given value</param>
        public virtual void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            // Subclasses override this hook; the base leaves the descriptor unchanged.
            return;
        }
    }
}
