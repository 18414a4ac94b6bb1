/*
 * Groups undo commands into one unit: commands are executed and recorded in order, undone together
 * newest first and redone together oldest first. The list is private and exposed only as a
 * read-only view.
 */
using System;
using System.Collections.Generic;

namespace DalleTro.Undo
{
    /// <summary>
    /// Undoトランザクションクラス
    /// </summary>
    public class UndoTransaction
    {
        /// <summary>Undo用コマンドのリスト</summary>
        private List<UndoCommand> mUndoCommands;

        /// <summary>
        /// コンストラクタ（常用）。
        /// </summary>
        public UndoTransaction()
        {
            mUndoCommands = new List<UndoCommand>();
        }

        /// <summary>
        /// Undo用コマンドのリストプロパティ
        /// </summary>
        public IList<UndoCommand> UndoCommands
        {
            get { return mUndoCommands.AsReadOnly(); }
        }

        /// <summary>
        /// コマンドを実行する。成功した場合はUndoコマンドリストに追加する。
        /// </summary>
        /// <param name="undoCommand">Undoコマンド</param>
        /// <returns>成功したらtrue</returns>
        public bool ExecuteCommand(UndoCommand undoCommand)
        {
            // Only a command whose Execute reports success is recorded, so a failed command is
            // never undone or redone.
            bool result = undoCommand.Execute();
            if (result)
            {
                mUndoCommands.Add(undoCommand);
            }
            return result;
        }

        /// <summary>
        /// Records the command without calling Execute, so it joins Undo and Redo regardless of any
        /// result.
        /// </summary>
        public void AddUndoCommand(UndoCommand undoCommand)
        {
            mUndoCommands.Add(undoCommand);
        }

        /// <summary>
        /// すべてのコマンドを元に戻す。
        /// 逆順にしてから、実行する。
        /// </summary>
        public void Undo()
        {
            // Reversing a copy leaves the stored order intact for Redo; with A, B, C recorded,
            // Undo runs C, B, A and Redo then runs A, B, C.
            List<UndoCommand> undoCommands = new List<UndoCommand>(mUndoCommands);
            undoCommands.Reverse();
            foreach (UndoCommand undoCommand in undoCommands)
            {
                undoCommand.Undo();
            }
        }

        /// <summary>
        /// すべてのコマンドを再実行する。
        /// </summary>
        public void Redo()
        {
            foreach (UndoCommand undoCommand in mUndoCommands)
            {
                undoCommand.Redo();
            }
        }
    }
}
