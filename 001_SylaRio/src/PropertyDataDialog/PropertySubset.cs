/*
 * Exposes only the named properties of an object, in the order the names are given. Both
 * GetProperties overloads filter the target's own descriptor list, and GetPropertyOwner returns
 * the target so edits reach it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SylaRio.PropertyDataDialog {
    /// <summary>
    /// 対象オブジェクトのうち、名前を指定したプロパティだけを見せる型記述子
    /// </summary>
    internal class PropertySubset : CustomTypeDescriptor {
        private object mTarget;
        private string[] mPropertyNames;

        public PropertySubset(object target, string[] propertyNames)
            : base(TypeDescriptor.GetProvider(target).GetTypeDescriptor(target)) {
            mTarget = target;
            mPropertyNames = propertyNames;
        }

        public override PropertyDescriptorCollection GetProperties() {
            return Filter(base.GetProperties());
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
            return Filter(base.GetProperties(attributes));
        }

        public override object GetPropertyOwner(PropertyDescriptor pd) {
            return mTarget;
        }

        private PropertyDescriptorCollection Filter(PropertyDescriptorCollection properties) {
            var list = new List<PropertyDescriptor>();
            // Output order follows mPropertyNames, not the base collection's order.
            foreach (string name in mPropertyNames) {
                // Matching is case-sensitive; names without a matching property are skipped, and a
                // repeated name adds the same descriptor again.
                PropertyDescriptor property = properties.Find(name, false);
                if (property != null) {
                    list.Add(property);
                }
            }
            // The returned collection is read-only.
            return new PropertyDescriptorCollection(list.ToArray(), true);
        }
    }
}
