using DalleTro.CommandBuilder;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// 拡張コマンド作成エラーの番号定義
    /// </summary>
    internal static class AppDefinition
    {
        /// <summary>
        /// バーコードの拡張コマンド作成エラー番号（拡張コマンド + バーコード + エラー種別）
        /// </summary>
        internal enum PGErrorIDList
        {
            /// <summary>コマンド定義がない</summary>
            COMMAND_ERROR_EX_COMMAND = BuildStatus.EXTEND_COMMAND + BuildStatus.BARCODE_EXTEND + BuildStatus.NOTHING_COMMAND_ERROR,
            /// <summary>参照項目がない</summary>
            COMMAND_ERROR_ALL_IS_NOT_READ = BuildStatus.EXTEND_COMMAND + BuildStatus.BARCODE_EXTEND + BuildStatus.JOIN_FIELD_ERROR,
            /// <summary>関連付け項目1がない</summary>
            COMMAND_ERROR_COPY_FIELD_NO = BuildStatus.EXTEND_COMMAND + BuildStatus.BARCODE_EXTEND + BuildStatus.NOTHING_FIELD1_ERROR,
            /// <summary>関連付け項目2がない</summary>
            COMMAND_ERROR_COPY_FIELD_NO_2 = BuildStatus.EXTEND_COMMAND + BuildStatus.BARCODE_EXTEND + BuildStatus.NOTHING_FIELD2_ERROR,
            /// <summary>関連付け項目3がない</summary>
            COMMAND_ERROR_COPY_FIELD_NO_3 = BuildStatus.EXTEND_COMMAND + BuildStatus.BARCODE_EXTEND + BuildStatus.NOTHING_FIELD3_ERROR,
            /// <summary>不明なパラメータ</summary>
            COMMAND_ERROR_UNKNOWN_PARAMETER = BuildStatus.EXTEND_COMMAND + BuildStatus.BARCODE_EXTEND + BuildStatus.INVALID_PARAM_ERROR,
        }
    }
}
