/*
 * Enumerates the kinds of project view, plus two input-mode enums for the preset data entry
 * screen. Both input-mode enums offer List and Page.
 */
using System.Collections.Generic;

namespace SylaRio
{
    /// <summary>
    /// プロジェクト表示の種類
    /// </summary>
    public enum ProjectViewTypes
    {
        None,
        Project,
        Category,
        PresetLayout,
        Template,
        PresetData,
        Layout,
        Table,
        Graphic,
        ExChar,
        Internal,
    }

    /// <summary>
    /// プリセットデータ入力画面モード
    /// </summary>
    public enum PresetTableDataInputModes
    {
        // 一覧フォーム
        List,

        // ページフォーム
        Page,
    }


    /// <summary>
    /// Has the same two members, List and Page, as PresetTableDataInputModes above.
    /// </summary>
    public enum PresetInputModes
    {
        // 一覧フォーム
        List,

        // ページフォーム
        Page
    }
}
