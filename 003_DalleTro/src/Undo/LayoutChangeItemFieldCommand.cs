/*
 * Records a change to one instance field of an object, or to one element of an array held in such
 * a field, as an undoable command. Execute finds the field by name through reflection, saves its
 * current value and writes the new one. Undo looks the field up again and writes the saved value
 * back, so it relies on Execute having run first to fill mOldValue.
 */
using System;
using System.Reflection;

namespace DalleTro.Undo
{
    public class LayoutChangeItemFieldCommand : UndoCommand
    {
        private object mTarget;
        private string mFieldName;
        /// <summary>
        /// A value of -1 means the whole field is replaced; 0 or more targets that element of an
        /// array stored in the field.
        /// </summary>
        private int mIndex;
        /// <summary>
        /// Set by Execute and null until then.
        /// </summary>
        private object mOldValue;
        private object mNewValue;
        
        public LayoutChangeItemFieldCommand(object target, string fieldName, object value)
        {
            this.mTarget = target;
            this.mFieldName = fieldName;
            this.mIndex = -1;
            this.mNewValue = value;
        }

        public LayoutChangeItemFieldCommand(object target, string fieldName, int index, object value)
        {
            this.mTarget = target;
            this.mFieldName = fieldName;
            this.mIndex = index;
            this.mNewValue = value;
        }

        #region UndoCommand メンバ
        
        /// <summary>
        /// コマンド前の状態に戻す
        /// </summary>
        public override void Undo()
        {
            Type type;
            if (mTarget == null)
            {
                type = null;
            }
            else
            {
                type = mTarget.GetType();
            }

            FieldInfo fieldInfo;
            if (type == null || string.IsNullOrEmpty(this.mFieldName))
            {
                fieldInfo = null;
            }
            else
            {
                BindingFlags dataFlag = BindingFlags.Default;
                dataFlag |= BindingFlags.Instance;
                dataFlag |= BindingFlags.Public;
                dataFlag |= BindingFlags.NonPublic;
                // Finds public and non-public instance fields by name. Private fields declared
                // only in a base class of the target's runtime type are not found.
                fieldInfo = type.GetField(this.mFieldName, dataFlag);
            }

            // A missing target or field makes Undo do nothing, whereas Execute throws in the same
            // situation.
            if (mTarget != null && fieldInfo != null)
            {
                Array array;
                if (this.mIndex >= 0)
                {
                    object value = fieldInfo.GetValue(mTarget);
                    array = value as Array;
                }
                else
                {
                    array = null;
                }

                // Restores the same element when the field still holds an array; otherwise the
                // whole field is set back.
                if (this.mIndex >= 0 && array != null)
                {
                    array.SetValue(this.mOldValue, this.mIndex);
                }
                else
                {
                    fieldInfo.SetValue(this.mTarget, this.mOldValue);
                }
            }
        }

        /// <summary>
        /// コマンド実行
        /// </summary>
        /// <param name="redo">初回実行ではなく、やり直しによるものかどうか</param>
        /// <returns>実行がヒストリに積まれるべきかどうか</returns>
        protected override bool Execute(bool redo)
        {
            bool result;

            Type type;
            if (mTarget == null)
            {
                type = null;
            }
            else
            {
                type = mTarget.GetType();
            }

            FieldInfo fieldInfo;
            if (type == null || string.IsNullOrEmpty(this.mFieldName))
            {
                fieldInfo = null;
            }
            else
            {
                BindingFlags dataFlag = BindingFlags.Default;
                dataFlag |= BindingFlags.Instance;
                dataFlag |= BindingFlags.Public;
                dataFlag |= BindingFlags.NonPublic;
                fieldInfo = type.GetField(this.mFieldName, dataFlag);
            }

            if (mTarget == null || (fieldInfo == null))
            {
                // A null target, an empty name or an unknown field makes the command fail with
                // InvalidOperationException.
                throw new InvalidOperationException();
            }

            Array array;
            object value = fieldInfo.GetValue(this.mTarget);
            if (this.mIndex >= 0)
            {
                array = value as Array;
            }
            else
            {
                array = null;
            }

            if (this.mIndex >= 0 && array != null)
            {
                this.mOldValue = array.GetValue(this.mIndex);
                array.SetValue(this.mNewValue, this.mIndex);
            }
            else
            {
                // An index was either not given, or the field does not hold an array. Resetting it
                // to -1 makes Undo restore the whole field the same way it was written.
                this.mIndex = -1;
                this.mOldValue = value;
                fieldInfo.SetValue(this.mTarget, this.mNewValue);
            }

            // True only when the value changed, judged by Equals. For example, old 5 and new 5
            // give false, old null and new "a" give true, and both null give false.
            if (this.mOldValue != null)
            {
                result = !this.mOldValue.Equals(this.mNewValue);
            }
            else if (this.mNewValue != null)
            {
                result = !this.mNewValue.Equals(this.mOldValue);
            }
            else
            {
                result = false;
            }

            return result;
        }

        #endregion

        /// <summary>
        /// フィールド名取得
        /// </summary>
        public string GetFieldName()
        {
            return this.mFieldName;
        }

        /// <summary>
        /// 値取得
        /// </summary>
        public object GetNewValue()
        {
            return this.mNewValue;
        }
    }
}
