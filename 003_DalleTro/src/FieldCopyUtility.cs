/*
 * Copies public field values from one object to another by matching field names, whatever the two
 * types are.
 */
using System;
using System.Reflection;


namespace DalleTro
{
    /// <summary>
    /// 型が違っていても、フィールド名が同じならばフィールにをコピーする
    /// </summary>
    public class FieldCopyUtility
    {
        /// <summary>
        /// public なインスタンスフィールドのみコピーする。
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        public static void CopyFields(object source, object destination)
        {
            // A null source or destination throws on GetType before anything is copied.
            Type sourceType = source.GetType();
            Type destinationType = destination.GetType();

            // public field
            // まず、コピー元
            FieldInfo[] srcFields = sourceType.GetFields();

            // コピー先
            FieldInfo[] destFields = destinationType.GetFields();
            // Type.GetFields returns public static fields as well as instance fields, and all of
            // them are read from the source. Field types are never compared, so a name match with
            // an incompatible type makes SetValue throw.
            foreach (FieldInfo srcFieldInfo in srcFields)
            {
                // コピー元フィールド値
                object val = srcFieldInfo.GetValue(source);

                // 同名のフィールドがなければ、nullのままにしておく。
                FieldInfo destFieldInfo = null;

                // The first destination field with the same name is used. Readonly, const and
                // static destination fields are then skipped, so only writable instance fields
                // receive values.
                foreach (FieldInfo destField in destFields)
                {
                    if (destField.Name == srcFieldInfo.Name)
                    {
                        // コピー先フィールド
                        destFieldInfo = destField;
                        break;
                    }
                }

                // コピー先フィールドが取得できた場合
                if (destFieldInfo != null &&
                    !destFieldInfo.IsInitOnly && !destFieldInfo.IsLiteral && !destFieldInfo.IsStatic)
                {
                    // コピーする
                    destFieldInfo.SetValue(destination, val);
                }
            }
        }
    }
}
