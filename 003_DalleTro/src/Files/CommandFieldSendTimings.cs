using DalleTro.Elements;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DalleTro.Files
{
    /// <summary>
    /// 前処理・後処理コマンド項目送出タイミング
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [DefaultValue(CommandFieldSendTimings.Data)]
    [TypeConverter(typeof(CommandFieldSendTimingsConverter))]
    public enum CommandFieldSendTimings
    {
        /// <summary>そのまま</summary>
        Data,
        /// <summary>前処理</summary>
        Before,
        /// <summary>後処理</summary>
        After,
    }
}
