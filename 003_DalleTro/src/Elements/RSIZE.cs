/*
 * Width and height are 16-bit, so each can hold at most 32767.
 */
using System;
using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
    //RSIZE 描画モジュール用サイズ構造体
    [StructLayout(LayoutKind.Sequential)]
    public struct RSIZE
    {
        public Int16 Width;      // 幅
        public Int16 Height;     // 高さ
    }
}
