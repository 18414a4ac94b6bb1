// Stand-in for AcrobatReaderLibrary (automation of a desktop PDF reader, which no registry serves
// and which does not run here). Only AcrobatReader.Run, which opens the PDF with the desktop's
// viewer; the viewer is not told the page.
using System;
using System.Diagnostics;
using System.IO;

namespace AcrobatReaderLibrary
{
	public static class AcrobatReader
	{
		/// <summary>Opens the PDF file with the desktop's viewer.</summary>
		/// <param name="filePath">path of the PDF file</param>
		/// <param name="page">page to show (not passed on)</param>
		public static void Run(string filePath, int page)
		{
			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException(null, filePath);
			}
			ProcessStartInfo startInfo;
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				startInfo = new ProcessStartInfo("xdg-open", "\"" + filePath + "\"");
			}
			else
			{
				startInfo = new ProcessStartInfo(filePath);
			}
			startInfo.UseShellExecute = Environment.OSVersion.Platform != PlatformID.Unix;
			Process.Start(startInfo);
		}
	}
}
