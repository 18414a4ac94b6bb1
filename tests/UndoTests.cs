/*
 * Checks that a field edit made inside a nested transaction is undone and redone as one step, and
 * that a rollback restores the field at once with nothing left to undo.
 */
using DalleTro.Undo;
using Xunit;

namespace Tests
{
	public class UndoTests
	{
		private class Item
		{
			public string mName = "before";
		}

		[Fact]
		public void NestedEditIsUndoneAndRedoneAsOneStep()
		{
			Item item = new Item();
			StringTableUndoManager manager = new StringTableUndoManager();
			UndoTransaction outer = manager.StartTransaction();
			UndoTransaction inner = manager.StartTransaction();
			inner.ExecuteCommand(new LayoutChangeItemFieldCommand(item, "mName", "after"));
			// Only the outer transaction is committed, yet the next assert expects no transaction
			// still working.
			manager.CommitTransaction(outer);
			Assert.Equal("after", item.mName);
			Assert.False(manager.IsTransactionWorking);

			Assert.Same(outer, manager.Undo());
			Assert.Equal("before", item.mName);
			// A second Undo returning null shows the nested edit was recorded as a single step.
			Assert.Null(manager.Undo());
			manager.Redo();
			Assert.Equal("after", item.mName);
		}

		[Fact]
		public void RollbackRevertsAtOnceAndLeavesNothingToUndo()
		{
			Item item = new Item();
			StringTableUndoManager manager = new StringTableUndoManager();
			UndoTransaction transaction = manager.StartTransaction();
			transaction.ExecuteCommand(new LayoutChangeItemFieldCommand(item, "mName", "after"));
			manager.RollbackTransaction(transaction);
			Assert.Equal("before", item.mName);
			// After the rollback, undo is expected to be unavailable.
			Assert.False(manager.IsEnabledUndo);
		}
	}
}
