using System;
using System.ComponentModel;

namespace DalleTro.Elements
{
    /// <summary>
    /// ITypeDescriptorContextの実装クラス
    /// </summary>
    public class TypeDescriptorContext : ITypeDescriptorContext
    {
        protected ISite mSite;
        protected object mInstance;
        protected PropertyDescriptor mPropertyDescriptor;

        /// <summary>
        /// Stores the three values as given, with no null checks; Container and GetService
        /// dereference the site, so a null site only fails when those members are called.
        /// </summary>
        public TypeDescriptorContext(ISite site, object instance, PropertyDescriptor propertyDescriptor)
        {
            mSite = site;
            mInstance = instance;
            mPropertyDescriptor = propertyDescriptor;
        }

        /// <summary>
        /// Gets the container representing this System.ComponentModel.TypeDescriptor request.
        /// </summary>
        public IContainer Container
        {
            get
            {
                return mSite.Container;
            }
        }

        /// <summary>
        /// Gets the object that is connected with this type descriptor request.
        /// </summary>
        public object Instance
        {
            get
            {
                return mInstance;
            }
        }

        /// <summary>
        /// Gets the property descriptor that is connected with this type descriptor request.
        /// </summary>
        public PropertyDescriptor PropertyDescriptor
        {
            get
            {
                return mPropertyDescriptor;
            }
        }

        /// <summary>
        /// Raises the ComponentChanging event.
        /// </summary>
        /// <returns>true if this object can be changed; otherwise, false.</returns>
        public bool OnComponentChanging()
        {
            // Always allows the change and raises nothing, so callers that need a veto or change
            // notification get neither from this context.
            return true;
        }

        /// <summary>
        /// Raises the ComponentChanged event.
        /// </summary>
        public void OnComponentChanged()
        {
        }

        /// <summary>
        /// Gets the Implementation
        /// </summary>
        /// <param name="serviceType">The service Type</param>
        /// <returns>The Implement</returns>
        public object GetService(Type serviceType)
        {
            // Every service lookup is delegated to the site given to the constructor; this context
            // adds no services of its own.
            return mSite.GetService(serviceType);
        }
    }
}
