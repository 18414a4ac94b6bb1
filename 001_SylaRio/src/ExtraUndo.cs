/*
 * Keeps bounded undo and redo stacks of setting changes for an import settings dialog. The Add
 * methods wrap a value in an operation, push it onto the undo list, trim the oldest entry past ten
 * and optionally clear redo. Undo first clones the newest undo entry into the redo list and hands
 * the clone the dialog, then applies the original entry to the dialog and pops it. Redo mirrors
 * this: it records the dialog's current value for the same kind of setting on the form's undo list
 * without clearing redo, then applies and pops the newest redo entry.
 */
namespace SylaRio
{
    #region ExtraUndo class
    public class ExtraUndo : System.MarshalByRefObject
    {
        /// <summary>
        /// Cap on each list: with ten entries stored, adding an eleventh removes index 0, so the
        /// oldest change is lost.
        /// </summary>
        private const int                               UNDOMAX = 10;

        /// <summary>
        /// Undo stack: the end of the list holds the newest change and is undone first.
        /// </summary>
        protected System.Collections.Generic.List<
           ExtraUndoOperation>                          mUndoBuf;
        /// <summary>
        /// Redo stack, filled only by SetRedo and emptied by redo replays or ResetRedo.
        /// </summary>
        protected System.Collections.Generic.List<
           ExtraUndoOperation>                          mRedoBuf;

        public ExtraUndo()
        {
            mUndoBuf = new System.Collections.Generic.
               List<ExtraUndoOperation>();
            mRedoBuf = new System.Collections.Generic.
               List<ExtraUndoOperation>();
        }

        /// <summary>
        /// Shared by every Add method. A new user edit passes true, since old redo entries no
        /// longer follow from the new state. Redo replays pass false to keep the remaining redo
        /// list.
        /// </summary>
        private void AddOperation( ExtraUndoOperation operation,
           bool resetRedo )
        {
            mUndoBuf.Add( operation );
            if ( mUndoBuf.Count > UNDOMAX )          // maybe limit undo/redo   
               mUndoBuf.RemoveAt( 0 );

            if ( resetRedo )                        // reset redo-buffer
               ResetRedo();
        }

        public void AddTextMergeTypeUndoOperation(
           DalleTro.Files.TextMergeType textMergeType, bool resetRedo )
        {
            ExtraUndoOperation operation = 
               new ExtraUndoOperation( textMergeType );
            AddOperation( operation, resetRedo );
        }

        public void AddMethodUndoOperation(
           DalleTro.Elements.LayoutTextMerge.ImportMethodTypes method,
           bool resetRedo )
        {
            ExtraUndoOperation operation = new ExtraUndoOperation( method );
            AddOperation( operation, resetRedo );
        }

        public void AddUseHeaderUndoOperation( bool useHeader, 
           bool resetRedo )
        {
            ExtraUndoOperation operation = 
               new ExtraUndoOperation( ExtraUndoOperation.OperationType.
               UseHeaderChange, useHeader );
            AddOperation( operation, resetRedo );
        }

        public void AddAutomaticNumberingUndoOperation(
           bool automaticNumbering, bool resetRedo )
        {
            ExtraUndoOperation operation = 
               new ExtraUndoOperation( ExtraUndoOperation.OperationType.
               AutomaticNumberingChange, automaticNumbering );
            AddOperation( operation, resetRedo );
        }

        public void AddExistingDataHandlingUndoOperation(
           DalleTro.Files.ExistingDataHandlingType existingDataHandling,
           bool resetRedo )
        {
            ExtraUndoOperation operation = 
               new ExtraUndoOperation( existingDataHandling );
            AddOperation( operation, resetRedo );
        }

        public void AddDataUndoOperation( System.Data.DataTable data,
           bool resetRedo )
        {
            ExtraUndoOperation operation = new ExtraUndoOperation( data );
            AddOperation( operation, resetRedo );
        }

        /// <summary>
        /// SetRedo must run while the newest undo entry is still in the list, because it clones
        /// that entry before it is applied and removed.
        /// </summary>
        public void UndoOperation( ImportSettingsDialog form )
        {
            if ( mUndoBuf.Count == 0 ) return;

            // add Redo operation
            SetRedo( form );

            // do undo operation
            mUndoBuf[ mUndoBuf.Count - 1 ].UndoOperation( form );
            mUndoBuf.RemoveAt( mUndoBuf.Count - 1 );
        }

        public bool CanUndoOperation()
        {
            return ( mUndoBuf.Count > 0 );
        }

        /// <summary>
        /// Redo replays a stored state through the same UndoOperation call used for undo. SetUndo
        /// first saves the dialog's current value so that the redo can itself be undone.
        /// </summary>
        public void RedoOperation( ImportSettingsDialog form )
        {
            if ( mRedoBuf.Count == 0 ) return;

            // add Undo operation
            SetUndo( form );

            // do undo operation (Undo --> Redo)
            mRedoBuf[ mRedoBuf.Count - 1 ].UndoOperation( form );
            mRedoBuf.RemoveAt( mRedoBuf.Count - 1 );
        }

        public bool CanRedoOperation()
        {
            return ( mRedoBuf.Count > 0 );
        }

        /// <summary>
        /// Requires a non-empty undo list; on an empty one the index is -1 and the List indexer
        /// throws. The clone keeps the entry's type and receives the form before the undo is
        /// applied.
        /// </summary>
        public void SetRedo( ImportSettingsDialog form )
        {
            // copy last operation
            mRedoBuf.Add( (ExtraUndoOperation)mUndoBuf[ mUndoBuf.Count - 1 ].
               Clone() );

            // add Redo operation
            mRedoBuf[ mRedoBuf.Count - 1 ].SetRedo( form );

            if ( mRedoBuf.Count > UNDOMAX )          // maybe limit undo/redo   
                mRedoBuf.RemoveAt( 0 );
        }

        /// <summary>
        /// Requires a non-empty redo list. Reads the form value matching the type of the newest
        /// redo entry and records it with resetRedo false, so the other redo entries survive. A
        /// type not listed in the switch records nothing.
        /// </summary>
        public void SetUndo( ImportSettingsDialog form )
        {
            ExtraUndoOperation.OperationType operationType = 
               mRedoBuf[ mRedoBuf.Count - 1 ].Type;

            switch ( operationType )
            {
               case ExtraUndoOperation.OperationType.TextMergeTypeChange:
                  form.UndoList.AddTextMergeTypeUndoOperation( form.
                     TextMergeType, false );
                  break;

               case ExtraUndoOperation.OperationType.MethodChange:
                  form.UndoList.AddMethodUndoOperation( form.Method, false );
                  break;

               case ExtraUndoOperation.OperationType.UseHeaderChange:
                  form.UndoList.AddUseHeaderUndoOperation( form.UseHeader, 
                     false );
                  break;

               case ExtraUndoOperation.OperationType.
                  AutomaticNumberingChange:
                  form.UndoList.AddAutomaticNumberingUndoOperation( form.
                     AutomaticNumbering, false  );
                  break;

               case ExtraUndoOperation.OperationType.
                  ExistingDataHandlingChange:
                  form.UndoList.AddExistingDataHandlingUndoOperation( form.
                     ExistingDataHandling, false );
                  break;

               case ExtraUndoOperation.OperationType.DataChange:
                  form.UndoList.AddDataUndoOperation( form.DataTable, false );
                  break;
            }
        }

        private void ResetRedo()
        {
            mRedoBuf.Clear();
        }
    }
    #endregion
}
