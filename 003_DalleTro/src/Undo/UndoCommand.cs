namespace DalleTro.Undo
{
    /// <summary>
    /// これまでのドキュメントのクラスに変更を加えるUndoコマンドの、全てのスーパー クラスです。
    /// </summary>
    public abstract class UndoCommand
    {
        /// <summary>
        /// コマンドを元に戻します。
        /// </summary>
        public abstract void Undo();

        /// <summary>
        /// コマンドを実行します。
        /// </summary>
        protected abstract bool Execute( bool redo );

        /// <summary>
        /// コマンドを実行します。
        /// </summary>
        public bool Execute()
        {
            // Both public entry points share the protected Execute; false marks a first run and
            // true a redo, so subclasses can tell them apart.
            var result = Execute( false );

            return result;
        }

        /// <summary>
        /// コマンドをやり直し（Redo）します。
        /// </summary>
        public void Redo()
        {
            // The result of a redo is discarded, so a redo that finds nothing to do passes
            // silently.
            Execute( true );
        }
    }
}
