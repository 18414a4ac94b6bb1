/*
 * An undoable command that appends a group to a group list. Execute adds the group only when it is
 * non-null and not already in the list, and records it in mAddedGroup. Undo removes just that
 * recorded group, so an execution that added nothing is undone as nothing.
 */
using System;
using System.Collections.Generic;

using DalleTro.Elements;

namespace DalleTro.Undo {
	/// <summary>
	/// レイアウトにグループを追加するコマンドクラスです。
	/// 実行時には、指定されたグループをコレクションに追加します。
	/// </summary>
	public class LayoutAddGroupCommand : UndoCommand {
		IList<LayoutGroup> mGroups;
		LayoutGroup mAddingGroup;
		LayoutGroup mAddedGroup ;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="groups">追加するグループコレクションオブジェクト</param>
		/// <param name="addingGroup">追加するグループオブジェクト</param>
		public LayoutAddGroupCommand(IList<LayoutGroup> groups, LayoutGroup addingGroup) {
			this.mGroups = groups;
			this.mAddingGroup = addingGroup;
		}

		#region メンバメソッド

		/// <summary>
		/// Undo操作前の状態に戻します。
		/// </summary>
		/// <remarks>追加したグループを取り除きます。</remarks>
		public override void Undo() {
			if (this.mAddedGroup != null) {
				this.mGroups.Remove(this.mAddedGroup);
			}
		}

		/// <summary>
		/// Undo操作後の状態（Redo操作前の状態）に戻します。
		/// </summary>
		/// <remarks>グループを追加します。</remarks>
		protected override bool Execute(bool redo) {
			bool result;

			// For example, executing twice with the same group adds it once. The second run finds
			// the group present, clears mAddedGroup and returns false.
			if (this.mAddingGroup == null || this.mGroups.Contains(this.mAddingGroup)) {
				this.mAddedGroup = null;
				result = false;
			}
			else {
				this.mGroups.Add(this.mAddingGroup);
				this.mAddedGroup = this.mAddingGroup;
				result = true;
			}
			return result;
		}
		#endregion
	}
}
