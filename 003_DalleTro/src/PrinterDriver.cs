/*
 * Sends raw byte jobs through the Windows spooler to the printer named at construction, and can
 * count or delete that printer's queued jobs by document name. A static method lists the installed
 * printers whose driver name contains the vendor text. Each instance method opens its own printer
 * handle through Open and closes it in a finally block, so no handle is kept between calls. Both
 * enumerations use the same two-call pattern: ask for the needed size, allocate an unmanaged
 * buffer of that size, fill it, copy fixed-size records out at computed offsets, then free the
 * buffer.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;

namespace DalleTro
{
	/// <summary>
	/// プリンタドライバ。Windows のスプーラー (winspool.drv) を通して、指定のプリンタに RAW の印刷ジョブを送ります。
	/// </summary>
	public class PrinterDriver
	{
		#region 定数
		/// <summary>
		/// Installed printers whose driver name holds this text are the vendor's printers.
		/// </summary>
		private const string VendorDriverName = "Telrivia";
		/// <summary>
		/// Combined, these two flags list printers installed on this machine together with printer
		/// connections the user has added.
		/// </summary>
		private const uint PRINTER_ENUM_LOCAL = 0x00000002;
		private const uint PRINTER_ENUM_CONNECTIONS = 0x00000004;
		private const uint JOB_CONTROL_DELETE = 5;
		/// <summary>
		/// Upper bound on the number of jobs requested in one enumeration, counted from queue
		/// position 0, so a single call covers a queue of up to 65535 jobs.
		/// </summary>
		private const uint MaxJobs = 0xFFFF;
		#endregion

		#region winspool.drv
		/// <summary>
		/// Declared as a class so it is marshalled as the pointer that StartDocPrinter expects.
		/// Because pOutputFile stays null, the data goes to the printer's port and not to a file.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class DOC_INFO_1
		{
			public string pDocName;
			public string pOutputFile;
			public string pDatatype;
		}

		/// <summary>
		/// Field order and types mirror the native PRINTER_INFO_2 layout. Marshal.SizeOf of this
		/// struct is the stride through the enumeration buffer, so adding, removing or reordering
		/// fields would misread every record after the first.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct PRINTER_INFO_2
		{
			public string pServerName;
			public string pPrinterName;
			public string pShareName;
			public string pPortName;
			public string pDriverName;
			public string pComment;
			public string pLocation;
			public IntPtr pDevMode;
			public string pSepFile;
			public string pPrintProcessor;
			public string pDatatype;
			public string pParameters;
			public IntPtr pSecurityDescriptor;
			public uint Attributes;
			public uint Priority;
			public uint DefaultPriority;
			public uint StartTime;
			public uint UntilTime;
			public uint Status;
			public uint cJobs;
			public uint AveragePPM;
		}

		/// <summary>
		/// Mirrors the native JOB_INFO_1 layout and also serves as the stride through the job
		/// buffer. Submitted is eight 16-bit values so that it has the size of the native
		/// SYSTEMTIME.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct JOB_INFO_1
		{
			public uint JobId;
			public string pPrinterName;
			public string pMachineName;
			public string pUserName;
			public string pDocument;
			public string pDatatype;
			public string pStatus;
			public uint Status;
			public uint Priority;
			public uint Position;
			public uint TotalPages;
			public uint PagesPrinted;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public ushort[] Submitted;
		}

		[DllImport("winspool.drv", EntryPoint = "OpenPrinterA", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

		[DllImport("winspool.drv", EntryPoint = "ClosePrinter", SetLastError = true)]
		private static extern bool ClosePrinter(IntPtr hPrinter);

		[DllImport("winspool.drv", EntryPoint = "StartDocPrinterA", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int StartDocPrinter(IntPtr hPrinter, int level, [In] DOC_INFO_1 pDocInfo);

		[DllImport("winspool.drv", EntryPoint = "EndDocPrinter", SetLastError = true)]
		private static extern bool EndDocPrinter(IntPtr hPrinter);

		[DllImport("winspool.drv", EntryPoint = "StartPagePrinter", SetLastError = true)]
		private static extern bool StartPagePrinter(IntPtr hPrinter);

		[DllImport("winspool.drv", EntryPoint = "EndPagePrinter", SetLastError = true)]
		private static extern bool EndPagePrinter(IntPtr hPrinter);

		[DllImport("winspool.drv", EntryPoint = "WritePrinter", SetLastError = true)]
		private static extern bool WritePrinter(IntPtr hPrinter, byte[] pBytes, int dwCount, out int dwWritten);

		[DllImport("winspool.drv", EntryPoint = "EnumPrintersA", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern bool EnumPrinters(uint flags, string name, uint level, IntPtr pPrinterEnum, uint cbBuf, out uint pcbNeeded, out uint pcReturned);

		[DllImport("winspool.drv", EntryPoint = "EnumJobsA", SetLastError = true)]
		private static extern bool EnumJobs(IntPtr hPrinter, uint firstJob, uint noJobs, uint level, IntPtr pJob, uint cbBuf, out uint pcbNeeded, out uint pcReturned);

		[DllImport("winspool.drv", EntryPoint = "SetJobA", SetLastError = true)]
		private static extern bool SetJob(IntPtr hPrinter, uint jobId, uint level, IntPtr pJob, uint command);
		#endregion

		#region メンバ変数
		private string mPrinterName;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="printerName">プリンタ名</param>
		public PrinterDriver(string printerName)
		{
			mPrinterName = printerName;
		}
		#endregion

		#region メソッド
		/// <summary>
		/// インストールされている、メーカーのドライバを使うプリンタの名前を取得します。
		/// </summary>
		public static StringCollection GetInstalledTelriviaPrinters()
		{
			StringCollection printers = new StringCollection();
			uint flags = PRINTER_ENUM_LOCAL | PRINTER_ENUM_CONNECTIONS;
			uint needed;
			uint returned;
			// The first call only asks for the size of the list.
			EnumPrinters(flags, null, 2, IntPtr.Zero, 0, out needed, out returned);
			// When the size query reports 0 bytes, the empty collection is returned without making
			// the second call.
			if (needed == 0)
			{
				return printers;
			}
			// The buffer holds the PRINTER_INFO_2 array plus the strings it points into, so it
			// must stay allocated until every record has been copied out; the finally block frees
			// it even when the second call throws.
			IntPtr buffer = Marshal.AllocHGlobal((int)needed);
			try
			{
				if (!EnumPrinters(flags, null, 2, buffer, needed, out needed, out returned))
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}
				int size = Marshal.SizeOf(typeof(PRINTER_INFO_2));
				for (int i = 0; i < returned; i++)
				{
					// Record i starts at buffer + i * size. PtrToStructure copies its strings into
					// managed memory, so the names stay valid after the buffer is freed.
					PRINTER_INFO_2 info = (PRINTER_INFO_2)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(PRINTER_INFO_2));
					// Matching is a case-insensitive substring test on the driver name, and
					// printers with no driver name are skipped.
					if (info.pDriverName != null && info.pDriverName.IndexOf(VendorDriverName, StringComparison.OrdinalIgnoreCase) >= 0)
					{
						printers.Add(info.pPrinterName);
					}
				}
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}
			return printers;
		}

		/// <summary>
		/// ストリームの内容全体を1つの RAW ジョブとして送ります。
		/// </summary>
		/// <param name="docName">ジョブ (ドキュメント) 名</param>
		/// <param name="stream">送るデータ</param>
		public void SendBytes(string docName, Stream stream)
		{
			// A MemoryStream is copied whole with ToArray, whatever its current position. Any
			// other stream is rewound to 0, so it must support seeking, and is then read to its
			// end.
			MemoryStream memoryStream = stream as MemoryStream;
			byte[] bytes;
			if (memoryStream != null)
			{
				bytes = memoryStream.ToArray();
			}
			else
			{
				using (MemoryStream copy = new MemoryStream())
				{
					stream.Position = 0;
					stream.CopyTo(copy);
					bytes = copy.ToArray();
				}
			}
			SendBytes(docName, bytes);
		}

		/// <summary>
		/// バイト列を1つの RAW ジョブとして送ります。
		/// </summary>
		/// <param name="docName">ジョブ (ドキュメント) 名</param>
		/// <param name="bytes">送るデータ</param>
		public void SendBytes(string docName, byte[] bytes)
		{
			// The outer finally closes the handle after any outcome. The inner finally ends the
			// document whenever StartDocPrinter succeeded, even if the page or write step throws.
			IntPtr printer = Open();
			try
			{
				DOC_INFO_1 docInfo = new DOC_INFO_1();
				docInfo.pDocName = docName;
				docInfo.pDatatype = "RAW";
				// StartDocPrinter returns the new job id, and 0 means failure.
				if (StartDocPrinter(printer, 1, docInfo) == 0)
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}
				try
				{
					if (!StartPagePrinter(printer))
					{
						throw new Win32Exception(Marshal.GetLastWin32Error());
					}
					int written;
					bool ok = WritePrinter(printer, bytes, bytes.Length, out written);
					// The error code is captured before EndPagePrinter because that call can
					// overwrite the thread's last Win32 error.
					int error = Marshal.GetLastWin32Error();
					EndPagePrinter(printer);
					// A partial write counts as failure: sending 100 bytes with only 60 written
					// throws even when WritePrinter returned true.
					if (!ok || written != bytes.Length)
					{
						throw new Win32Exception(error);
					}
				}
				finally
				{
					EndDocPrinter(printer);
				}
			}
			finally
			{
				ClosePrinter(printer);
			}
		}

		/// <summary>
		/// 印刷待ちのジョブの数を取得します。
		/// </summary>
		/// <param name="docName">数えるジョブの名前 (null の時はすべてのジョブ)</param>
		/// <returns>ジョブの数</returns>
		public int GetPrintJobCount(string docName)
		{
			IntPtr printer = Open();
			try
			{
				// With no action, ForEachJob only counts the matching jobs.
				return ForEachJob(printer, docName, null);
			}
			finally
			{
				ClosePrinter(printer);
			}
		}

		/// <summary>
		/// 指定の名前の印刷待ちのジョブを取り消します。
		/// </summary>
		/// <param name="docName">取り消すジョブの名前</param>
		/// <returns>取り消したジョブの数</returns>
		public int CancelPrintJobs(string docName)
		{
			IntPtr printer = Open();
			try
			{
				// Only jobs that SetJob actually deleted are counted. Because a null name matches
				// every job, passing null deletes the whole queue.
				return ForEachJob(printer, docName, delegate(uint jobId)
				{
					// Level 0 with no job structure makes SetJob apply only the delete command.
					return SetJob(printer, jobId, 0, IntPtr.Zero, JOB_CONTROL_DELETE);
				});
			}
			finally
			{
				ClosePrinter(printer);
			}
		}

		/// <summary>
		/// プリンタを開きます。
		/// </summary>
		private IntPtr Open()
		{
			IntPtr printer;
			// No defaults structure is passed, so the printer's own defaults apply to the handle.
			if (!OpenPrinter(mPrinterName, out printer, IntPtr.Zero))
			{
				throw new Win32Exception(Marshal.GetLastWin32Error());
			}
			return printer;
		}

		/// <summary>
		/// Counts the queued jobs named docName (all jobs when it is null). With an action, only
		/// the jobs for which it succeeds are counted.
		/// </summary>
		private static int ForEachJob(IntPtr printer, string docName, Func<uint, bool> action)
		{
			uint needed;
			uint returned;
			// This first call only measures the job list; a size of 0 bytes returns a count of 0
			// without allocating.
			EnumJobs(printer, 0, MaxJobs, 1, IntPtr.Zero, 0, out needed, out returned);
			if (needed == 0)
			{
				return 0;
			}
			int count = 0;
			// The job buffer holds the JOB_INFO_1 records plus their strings, so it is freed only
			// after every record has been copied out.
			IntPtr buffer = Marshal.AllocHGlobal((int)needed);
			try
			{
				if (!EnumJobs(printer, 0, MaxJobs, 1, buffer, needed, out needed, out returned))
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}
				int size = Marshal.SizeOf(typeof(JOB_INFO_1));
				for (int i = 0; i < returned; i++)
				{
					JOB_INFO_1 job = (JOB_INFO_1)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(JOB_INFO_1));
					// Document names are compared with ordinal, case-sensitive equality.
					if (docName == null || docName == job.pDocument)
					{
						// The action runs only for jobs whose name matches, and a job counts when
						// the action returns true or when there is no action.
						if (action == null || action(job.JobId))
						{
							count++;
						}
					}
				}
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}
			return count;
		}
		#endregion
	}
}
