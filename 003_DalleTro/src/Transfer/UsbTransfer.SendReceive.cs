/*
 * Moves bytes to and from the device over separate send and receive ports using overlapped Win32
 * WriteFile and ReadFile. Each operation gets its own ManualResetEvent, and when the call reports
 * ERROR_IO_PENDING, WaitIOCompletion waits on that event. SendData splits the data into chunks and
 * steps the progress value from its starting position toward progressMax. ReceiveDataOneTime does
 * a single read and returns only the bytes that arrived.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace DalleTro.Transfer
{
    /// <summary>
    /// USB通信クラス（ポートの送受信）
    /// </summary>
    public partial class UsbTransfer
    {
        #region 送受信
        /// <summary>
        /// 装置へデータを送信する
        /// </summary>
        /// <param name="data">送信するデータ</param>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）。データが進まない時間の上限</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">送信完了時のProgress.Value</param>
        /// <remarks>
        /// The data is written in chunks of at most MaxBytesToWrite bytes with overlapped WriteFile.
        /// A write that completes at once is taken as it is; a pending one is waited for with
        /// WaitIOCompletion, which moves the bar over the chunk's share.
        /// </remarks>
        private unsafe void SendData(byte[] data, int timeout, IProgress progress, int progressMax)
        {
            // 進捗の開始位置を保存しておく
            int progressMin = (progress == null) ? 0 : progress.Value;

            // An empty array skips the loop entirely, leaving only the final progress update.
            int offset = 0;
            while (offset < data.Length)
            {
                // Example: with 10000 bytes, a limit of 4096, a progress start of 0 and
                // progressMax 100, the chunks are 4096, 4096 and 1808 bytes with targets 40, 81
                // and 100. The long cast keeps the product from overflowing int.
                int length = Math.Min(MaxBytesToWrite, data.Length - offset);
                // このチャンクの送信完了時の進捗
                int chunkProgressMax = progressMin + (int)((long)(offset + length) * (progressMax - progressMin) / data.Length);

                uint written;
                // Each chunk gets a fresh, unsignalled event in its OVERLAPPED, so only the
                // completion of this write can signal it.
                using (ManualResetEvent ioEvent = new ManualResetEvent(false))
                {
                    OVERLAPPED overlapped = new OVERLAPPED();
                    overlapped.hEvent = ioEvent.SafeWaitHandle.DangerousGetHandle().ToPointer();
                    // The chunk's bytes are pinned so their address stays fixed while the system
                    // reads from them.
                    fixed (byte* buffer = &data[offset])
                    {
                        // The byte-count argument is null because with overlapped I/O the count
                        // comes from GetOverlappedResult or WaitIOCompletion instead.
                        bool result = WriteFile(mSendPort, buffer, (uint)length, null, &overlapped);
                        if (result)
                        {
                            // すぐに完了した
                            written = 0;
                            // With the wait flag true, this returns once the finished write's
                            // count has been stored in written.
                            GetOverlappedResult(mSendPort, &overlapped, &written, true);
                        }
                        else
                        {
                            // The error code is read immediately after WriteFile, before any other
                            // call can replace it.
                            int error = Marshal.GetLastWin32Error();
                            // ERROR_IO_PENDING means the write was queued and is still running,
                            // not that it failed.
                            if (error != ERROR_IO_PENDING)
                            {
                                throw new IOException(string.Format(CultureInfo.CurrentCulture, Language.ErrorMessage.UsbPortWriteErrorWithCode, error));
                            }
                            try
                            {
                                // 送信完了まで待つ
                                written = WaitIOCompletion(mSendPort, &overlapped, ioEvent, length, timeout, progress, chunkProgressMax);
                            }
                            catch (TimeoutException ex)
                            {
                                // When a write stalls for the whole timeout, it is reported as a
                                // write error, whereas a stalled read returns empty data.
                                throw new IOException(Language.ErrorMessage.UsbPortWriteError, ex);
                            }
                        }
                    }
                }

                // 全部送れなかった場合はエラー
                if (written != (uint)length)
                {
                    // A partial write, for example 1000 of 4096 bytes, aborts the whole send
                    // instead of resending the remainder.
                    throw new IOException(Language.ErrorMessage.UsbPortWriteError);
                }
                offset += length;

                if (progress != null)
                {
                    // The bar is moved to the chunk's target here as well, which covers writes
                    // that completed at once without going through WaitIOCompletion.
                    progress.Value = chunkProgressMax;
                }
            }

            // 進捗を完了にする
            if (progress != null)
            {
                // This also sets the final value for empty data, where the loop never ran.
                progress.Value = progressMax;
            }
        }

        /// <summary>
        /// 装置からデータを1回受信する
        /// </summary>
        /// <param name="timeout">通信のタイムアウト値（ミリ秒単位）。データが来ない時間の上限</param>
        /// <param name="progress">プログレスバー通知用インスタンス</param>
        /// <param name="progressMax">受信完了時のProgress.Value</param>
        /// <returns>受信したデータ。タイムアウトした場合は空の配列</returns>
        /// <remarks>
        /// One overlapped ReadFile of at most ReceiveBufferSize bytes. Nothing received within the
        /// timeout gives an empty array, which ReceiveData and ReceiveDataWaiting retry on.
        /// </remarks>
        private unsafe byte[] ReceiveDataOneTime(int timeout, IProgress progress, int progressMax)
        {
            // Every call allocates a full-size buffer, and only the received prefix is copied out
            // at the end.
            byte[] buffer = new byte[ReceiveBufferSize];
            uint received;
            using (ManualResetEvent ioEvent = new ManualResetEvent(false))
            {
                OVERLAPPED overlapped = new OVERLAPPED();
                overlapped.hEvent = ioEvent.SafeWaitHandle.DangerousGetHandle().ToPointer();
                fixed (byte* pBuffer = buffer)
                {
                    bool result = ReadFile(mReceivePort, pBuffer, (uint)buffer.Length, null, &overlapped);
                    if (result)
                    {
                        // すぐに完了した
                        received = 0;
                        GetOverlappedResult(mReceivePort, &overlapped, &received, true);
                    }
                    else
                    {
                        int error = Marshal.GetLastWin32Error();
                        if (error != ERROR_IO_PENDING)
                        {
                            throw new IOException(string.Format(CultureInfo.CurrentCulture, Language.ErrorMessage.UsbPortReadErrorWithCode, error));
                        }
                        // Catching the TimeoutException here means a device that sends nothing
                        // yields an empty array rather than an exception.
                        try
                        {
                            // 受信完了まで待つ
                            received = WaitIOCompletion(mReceivePort, &overlapped, ioEvent, buffer.Length, timeout, progress, progressMax);
                        }
                        catch (TimeoutException)
                        {
                            // 受信データなし
                            return new byte[0];
                        }
                    }
                }
            }

            // If 64 bytes arrive, the result is a 64-byte array copied from the front of the
            // larger buffer.
            byte[] data = new byte[received];
            Array.Copy(buffer, data, data.Length);
            return data;
        }
        #endregion 送受信
    }
}
