/*
 * Changes how internal-tool project items appear in a property grid. For a ProjectInternal value,
 * the Name row gets its own display name; every other row, and any other value, is handled by
 * ProjectBaseConverter.
 */
using System;
using System.ComponentModel;

namespace DalleTro.Elements {
    /// <summary>
    /// プロジェクトのプロパティ編集用クラス(内部ツール用).
    /// </summary>
    public class ProjectInternalConverter : ProjectBaseConverter {
        /// <summary>
        /// ブラウズ出力の判断
        /// </summary>
        /// <param name="value">展開されているオブジェクトの値</param>
        /// <param name="propertyDescriptor">調査対象の列を記述するPropertyDescriptor</param>
        /// <returns>ブラウズ出力する場合は true. それ以外は false.</returns>
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor) {
            // Internal projects add no browsability rule of their own, so the base converter's
            // answer is returned unchanged.
            return base.IsBrowsableProperty(value, propertyDescriptor);
        }

        /// <summary>プロパティの表示情報を変更します。</summary>
        /// <param name="value">プロパティ データを表示するオブジェクト。</param>
        /// <param name="propertyDescriptor">プロパティ データを表示するオブジェクトのプロパティ記述子。</param>
        public override void ChangePropertyDescription(Object value,
            PropertyDisplay.DynamicPropertyDescriptor propertyDescriptor) {
            // A value that is not a ProjectInternal casts to null here and is handed entirely to
            // the base converter.
            DalleTro.Projects.ProjectInternal valueProject =
                value as DalleTro.Projects.ProjectInternal;
            if(valueProject == null) {
                base.ChangePropertyDescription(value, propertyDescriptor);
                return;
            }

            switch(propertyDescriptor.Name) {
                // Only the Name row is relabelled; every other row keeps the base converter's
                // display text.
                case "Name":
                    propertyDescriptor.SetDisplayName(Language.DisplayString.DisplayNameInternalName);
                    break;
                default:
                    base.ChangePropertyDescription(value, propertyDescriptor);
                    break;
            }
        }
    }
}
