/*
 * Each test builds its input, runs one transfer job against a local peer and checks what arrives
 * there: a temporary folder for the device and drive copy, a zip file, a pyftpdlib process, an
 * HttpListener standing in for the storage REST service, a pair of FIFOs read by a thread playing
 * a USB printer, and a folder tree named by WPD_DEVICE_ROOT for MTP. CreateProjectWithOutput and
 * WriteArchiveFile put a command data file and a meta file under the Output folder of the project
 * archive, which most of the jobs read. FreePort gives the FTP server and the REST peer a loopback
 * port.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using DalleTro;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.Transfer;
using DalleTro.Transfer.Mtp;
using DalleTro.Transfer.ProFiles.FtpData;
using DalleTro.Transfer.Sas;
using Newtonsoft.Json.Linq;
using Util.Zip;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The transfer jobs against local peers: a folder (device and drive), a zip archive, Debian's
	/// pyftpdlib, a local REST peer for the storage service and the folder-backed MTP device.
	/// </summary>
	public class TransferTests
	{
		/// <summary>The project-relative folder the command output is written to.</summary>
		private const string OutputDirectory = "Output";

		private static int FreePort()
		{
			// Port 0 lets the system pick a free port; the listener is stopped at once so the port
			// number can be handed to another server.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>
		/// A new project on the shipped device whose command output holds one data file and the
		/// meta file, as the output generator leaves it in the project archive.
		/// </summary>
		private static Project CreateProjectWithOutput(out string dataFileName, out byte[] data)
		{
			Project project = TestProjects.NewProject();

			InputDeviceInfo inputDevice = project.InputDeviceInfo;
			// The name is relative to the device's command data directory and carries no Output
			// prefix, so callers can join it to a destination root or compare it with archive
			// entry names.
			dataFileName = Path.Combine(inputDevice.CommandDataDirectory, "FMT_01.BIN");
			data = Encoding.ASCII.GetBytes("layout 1 command data");
			WriteArchiveFile(project.ProjectArchive, Path.Combine(OutputDirectory, dataFileName), data);
			WriteArchiveFile(project.ProjectArchive, Path.Combine(OutputDirectory, inputDevice.CommandMetaInfoPath), Encoding.ASCII.GetBytes("[CommandInfo]"));
			return project;
		}

		private static void WriteArchiveFile(ProjectArchive archive, string relativePath, byte[] content)
		{
			// The stream is closed through CloseFile with the same relative path, not disposed
			// here.
			Stream stream = archive.CreateFile(relativePath);
			stream.Write(content, 0, content.Length);
			archive.CloseFile(relativePath);
		}

		#region Device and drive, archive

		[Fact]
		public void FileFinderListsTheFilesOfAFolderOnce()
		{
			string folder = TestProjects.NewFolder("transfer");
			string file = Path.Combine(folder, "a.bin");
			File.WriteAllBytes(file, new byte[5]);
			Directory.CreateDirectory(Path.Combine(folder, "sub"));

			FileFinder finder = new FileFinder();
			// The lookup ignores case; sizes and times come from the directory listing.
			FileFinder.FileInfo info = finder.GetFileInfo(Path.Combine(folder, "A.BIN"));
			// Five zero bytes were written, so the listed length must be 5; the time check allows
			// up to one second of difference from the file system's own value.
			Assert.Equal(5, info.Length);
			Assert.True(Math.Abs((info.LastWriteTimeUtc - File.GetLastWriteTimeUtc(file)).TotalSeconds) < 1);
			// A subfolder of the same name pattern gives null, so only files are looked up.
			Assert.Null(finder.GetFileInfo(Path.Combine(folder, "sub")));

			// A folder is read once: a file added later is not seen by the same finder.
			File.WriteAllBytes(Path.Combine(folder, "late.bin"), new byte[1]);
			Assert.Null(finder.GetFileInfo(Path.Combine(folder, "late.bin")));
			Assert.NotNull(new FileFinder().GetFileInfo(Path.Combine(folder, "late.bin")));
			// A path under a folder that does not exist gives null rather than an exception.
			Assert.Null(finder.GetFileInfo(Path.Combine(folder, "missing", "x.bin")));
		}

		[Fact]
		public void DeviceAndDriveCopySkipsUnchangedFilesAndRemovesStaleOnes()
		{
			string dataFileName;
			byte[] data;
			Project project = CreateProjectWithOutput(out dataFileName, out data);
			string drive = TestProjects.NewFolder("transfer");
			string dataFolder = Path.Combine(drive, project.InputDeviceInfo.CommandDataDirectory);
			Directory.CreateDirectory(dataFolder);
			// OLD.BIN is not part of the output, and its folder is passed in the list of folders
			// to clean, so the first run should delete it.
			File.WriteAllBytes(Path.Combine(dataFolder, "OLD.BIN"), new byte[3]);

			new FileTransfer(OutputDirectory, drive, new List<string> { dataFolder }, project, false).Run(null, 0);
			string copied = Path.Combine(drive, dataFileName);
			Assert.Equal(data, File.ReadAllBytes(copied));
			Assert.True(File.Exists(Path.Combine(drive, project.InputDeviceInfo.CommandMetaInfoPath)));
			Assert.False(File.Exists(Path.Combine(dataFolder, "OLD.BIN")));

			// Same length and time: taken as unchanged and left alone. Another length: copied.
			DateTime time = File.GetLastWriteTimeUtc(copied);
			// The data is 21 ASCII bytes ("layout 1 command data"), so this writes 21 zero bytes
			// and restores the old time; the second run leaves the zeros in place, showing that
			// the comparison uses length and time, not content.
			byte[] same = new byte[data.Length];
			File.WriteAllBytes(copied, same);
			File.SetLastWriteTimeUtc(copied, time);
			new FileTransfer(OutputDirectory, drive, new List<string> { dataFolder }, project, false).Run(null, 0);
			Assert.Equal(same, File.ReadAllBytes(copied));
			// One byte against 21 is a different length, so the third run copies the data again.
			File.WriteAllBytes(copied, new byte[1]);
			new FileTransfer(OutputDirectory, drive, new List<string> { dataFolder }, project, false).Run(null, 0);
			Assert.Equal(data, File.ReadAllBytes(copied));
		}

		[Fact]
		public void ArchiveHoldsTheCommandOutputAndReadsBack()
		{
			string dataFileName;
			byte[] data;
			Project project = CreateProjectWithOutput(out dataFileName, out data);
			string archivePath = Path.Combine(TestProjects.NewFolder("transfer"), "label.zip");

			new ArchiveTransfer(OutputDirectory, archivePath, project, false).Run(null, 0);

			Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();
			using (FileStream file = File.OpenRead(archivePath))
			using (ZipStream zip = new ZipStream(file, true))
			{
				// Each entry is read to its end before GetNextEntry moves on.
				for (ZipEntry entry = zip.GetFirstEntry(); entry != null; entry = zip.GetNextEntry())
				{
					MemoryStream content = new MemoryStream();
					byte[] buffer = new byte[4096];
					for (int n = zip.Read(buffer); n > 0; n = zip.Read(buffer))
					{
						content.Write(buffer, 0, n);
					}
					// Entry names are normalised to forward slashes so they match the paths built
					// with Path.Combine whichever separator the archive holds.
					entries[entry.Name.Replace('\\', '/')] = content.ToArray();
				}
			}
			Assert.Equal(data, entries[dataFileName.Replace('\\', '/')]);
			Assert.True(entries.ContainsKey(project.InputDeviceInfo.CommandMetaInfoPath.Replace('\\', '/')));
		}

		#endregion

		#region FTP

		[Fact]
		public void FtpUploadPutsTheOutputOnTheServer()
		{
			string dataFileName;
			byte[] data;
			Project project = CreateProjectWithOutput(out dataFileName, out data);
			string root = TestProjects.NewFolder("transfer");
			int port = FreePort();
			ProcessStartInfo start = new ProcessStartInfo("/usr/bin/python3",
				"-m pyftpdlib -i 127.0.0.1 -p " + port + " -w -u label -P secret -d \"" + root + "\"")
			{
				UseShellExecute = false,
				RedirectStandardError = true,
			};
			using (Process server = Process.Start(start))
			{
				// Standard error is redirected and drained asynchronously so the server's log
				// output cannot fill the pipe and block it.
				server.ErrorDataReceived += (sender, e) => { };
				server.BeginErrorReadLine();
				try
				{
					WaitForPort(port);
					using (FtpServerTransfer transfer = new FtpServerTransfer(OutputDirectory, new Uri("ftp://127.0.0.1:" + port + "/"),
						new NetworkCredential("label", "secret"), false, false, project, false, FtpTransferModes.PassiveMode))
					{
						// Prepare has to succeed before Run is called on the transfer.
						Assert.True(transfer.Prepare());
						transfer.Run(null, 0, CommandOutputTypes.FtpUpload);
						Assert.False(transfer.IsError);
					}
					// Command data goes flat into the upload folder, beside the meta file.
					Assert.Equal(data, File.ReadAllBytes(Path.Combine(root, Path.GetFileName(dataFileName))));
					Assert.True(File.Exists(Path.Combine(root, Path.GetFileName(project.InputDeviceInfo.CommandMetaInfoPath))));
				}
				finally
				{
					// The server is killed in finally so the process ends even when an assertion
					// fails.
					server.Kill();
				}
			}
		}

		[Fact]
		public void FtpUploadToALocalDiskLeavesTheArchiveInTheChosenFolder()
		{
			Project project = TestProjects.NewProject();
			// One text element gives the layout content, so the archive the command output writes
			// is not empty.
			project.CreateLayout(project.CreateGroup()).LayoutObjectForPreview.CreateText(new System.Drawing.Rectangle(10, 10, 200, 40), RotationTypes.Rotation0, false, false, 1).Text = "LOCAL1";
			string folder = TestProjects.NewFolder("localdisk");
			// File > Output command, archive over FTP, with a profile that names a local folder.
			FtpDataFile profile = new FtpDataFile { FtpUploadType = FtpUploadTypes.LocalDisk, FtpDirectory = folder, FtpFileName = "Label.spfmtz" };
			CommandOutputSettings settings = new CommandOutputSettings(CommandOutputTypes.Archive, TransferTypes.Ftp, null, profile, null, project, null, null, null, false);
			// Any dialog the output shows, such as a completion message, is answered with OK so
			// the static call returns.
			using (ModalAnswer answer = new ModalAnswer(System.Windows.Forms.DialogResult.OK))
			{
				// The private static output method is invoked through reflection with the settings
				// and a null second argument.
				typeof(SylaRio.CommandOutput).GetMethod("OutputArciveToFtp", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { settings, null });
				// A window whose texts mention "path" would be a complaint about the local folder.
				Assert.DoesNotContain(answer.Answered, text => text.Contains("path"));
			}
			// Exactly one file anywhere under the chosen folder must be the archive.
			string archive = Assert.Single(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
			using (FileStream file = File.OpenRead(archive))
			using (ZipStream zip = new ZipStream(file, true))
			{
				Assert.NotNull(zip.GetFirstEntry());
			}
			project.Close();
		}

		private static void WaitForPort(int port)
		{
			// Up to 100 connection attempts 100 ms apart, about ten seconds in all, before the
			// server counts as not started.
			for (int i = 0; i < 100; i++)
			{
				try
				{
					// A successful connection means the server is accepting; the client is closed
					// at once.
					using (TcpClient client = new TcpClient("127.0.0.1", port))
					{
						return;
					}
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
			throw new TimeoutException("FTP server did not start");
		}

		#endregion

		#region Storage REST service

		/// <summary>
		/// A local stand-in for the storage REST service: records each request (path, session
		/// header, body) and answers it with the status, JSON body and next session id the test
		/// gives for its path.
		/// </summary>
		private sealed class RestPeer : IDisposable
		{
			private readonly HttpListener mListener = new HttpListener();
			/// <summary>
			/// Maps a request path to the reply status, the JSON body and the value of the
			/// next-session header.
			/// </summary>
			private readonly Func<string, Tuple<int, string, string>> mReply;
			public readonly string Address;
			/// <summary>
			/// Each entry holds the request path, its session header and its body; the listener
			/// thread adds and the test thread reads, both under a lock on this list.
			/// </summary>
			public readonly List<Tuple<string, string, byte[]>> Requests = new List<Tuple<string, string, byte[]>>();

			public RestPeer(Func<string, Tuple<int, string, string>> reply)
			{
				mReply = reply;
				Address = "http://127.0.0.1:" + FreePort() + "/";
				mListener.Prefixes.Add(Address);
				mListener.Start();
				// The serving thread is a background thread so it cannot keep the test process
				// alive.
				new Thread(Serve) { IsBackground = true }.Start();
			}

			private void Serve()
			{
				while (mListener.IsListening)
				{
					HttpListenerContext context;
					try
					{
						// GetContext throws once Dispose closes the listener, which ends the loop.
						context = mListener.GetContext();
					}
					catch (Exception)
					{
						return;
					}
					MemoryStream body = new MemoryStream();
					// The body is read in full before the request is recorded and answered.
					context.Request.InputStream.CopyTo(body);
					string path = context.Request.Url.AbsolutePath;
					lock (Requests)
					{
						Requests.Add(Tuple.Create(path, context.Request.Headers["X-TELRIVIA-APP-STORAGE-SESSION-ID"], body.ToArray()));
					}
					Tuple<int, string, string> reply = mReply(path);
					context.Response.StatusCode = reply.Item1;
					context.Response.Headers["X-TELRIVIA-APP-STORAGE-NEXT-SESSION-ID"] = reply.Item3;
					byte[] bytes = Encoding.UTF8.GetBytes(reply.Item2);
					context.Response.ContentType = "application/json";
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				}
			}

			public Tuple<string, string, byte[]> Request(string path)
			{
				lock (Requests)
				{
					// Returns the first request with that path, or null when none came.
					return Requests.Find(r => r.Item1 == path);
				}
			}

			public void Dispose()
			{
				mListener.Close();
			}
		}

		private static TransferSettings CreateSasSettings(string address, string localFile)
		{
			return new TransferSettings
			{
				Address = address,
				CompanyId = "company",
				LoginId = "login",
				Password = "secret",
				SasFolder = "labels",
				SasFileName = "label.zip",
				LocalFilePath = localFile,
				IsUseReceiveFileNotifications = true,
				FileNotificationType = FileNotificationTypes.ForcedUpdate,
				ProxyType = ProxyTypes.None,
			};
		}

		[Fact]
		public void SasUploadChainsItsSessionsAndSendsTheFile()
		{
			string file = Path.Combine(TestProjects.NewFolder("transfer"), "label.zip");
			byte[] content = Encoding.ASCII.GetBytes("archive bytes");
			File.WriteAllBytes(file, content);
			RestPeer peer = null;
			// peer is declared first so the reply function can capture it and build the upload URL
			// from peer.Address once the constructor has set it.
			peer = new RestPeer(path =>
			{
				switch (path)
				{
					case "/sas/api/v2.0/auth":
						// The replies chain the sessions: auth hands out s1, put_begin s2,
						// put_complete s3 and any other path s4; the assertions below check that
						// each request carries the id of the reply before it.
						return Tuple.Create(200, "{\"status\":0,\"access_token\":\"token\",\"use_file_notifications\":\"1\"}", "s1");
					case "/sas/api/v3.2/put_begin":
						// The upload URL points back at this peer, so the file body arrives as the
						// /blob/7 request.
						return Tuple.Create(200, "{\"status\":0,\"files\":[{\"file_id\":\"7\",\"url\":\"" + peer.Address + "blob/7\"}]}", "s2");
					case "/blob/7":
						return Tuple.Create(201, "", "");
					default:
						return Tuple.Create(200, "{\"status\":0}", path.EndsWith("put_complete", StringComparison.Ordinal) ? "s3" : "s4");
				}
			});
			using (peer)
			{
				SasTransfer transfer = new SasTransfer();
				// The address ends in "sas/", so the service paths start with /sas/api.
				transfer.SetTransferSettings(CreateSasSettings(peer.Address + "sas/", file));
				transfer.Run(null, 0);

				JObject auth = JObject.Parse(Encoding.UTF8.GetString(peer.Request("/sas/api/v2.0/auth").Item3));
				Assert.Equal("company", (string)auth["company_id"]);
				Assert.Equal("1", (string)auth["receive_file_notifications"]);

				Tuple<string, string, byte[]> begin = peer.Request("/sas/api/v3.2/put_begin");
				Assert.Equal("s1", begin.Item2);
				// The expected checksum is the MD5 of the content as lowercase hex without dashes.
				string md5 = BitConverter.ToString(MD5.Create().ComputeHash(content)).Replace("-", "").ToLowerInvariant();
				Assert.Equal(md5, (string)JObject.Parse(Encoding.UTF8.GetString(begin.Item3))["files"][0]["md5_checksum"]);
				Assert.Equal(content, peer.Request("/blob/7").Item3);

				Tuple<string, string, byte[]> complete = peer.Request("/sas/api/v2.0/put_complete");
				Assert.Equal("s2", complete.Item2);
				Assert.Equal("7", (string)JObject.Parse(Encoding.UTF8.GetString(complete.Item3))["file_id"]);

				Tuple<string, string, byte[]> notification = peer.Request("/sas/api/v2.0/files_notification");
				Assert.Equal("s3", notification.Item2);
				Assert.Equal("1", (string)JObject.Parse(Encoding.UTF8.GetString(notification.Item3))["forced_update"]);
			}
		}

		[Fact]
		public void SasRefusalAndContractMismatchStopTheUpload()
		{
			string file = Path.Combine(TestProjects.NewFolder("transfer"), "label.zip");
			File.WriteAllBytes(file, new byte[1]);
			string notifications = null;
			// While notifications is null every reply is a 400 refusal; afterwards auth succeeds,
			// with use_file_notifications set to the given text or left out when it is empty.
			using (RestPeer peer = new RestPeer(path => notifications == null
				? Tuple.Create(400, "{\"status\":1,\"error_msg\":\"login refused\",\"errors\":{\"password\":[\"wrong\"]}}", "")
				: Tuple.Create(200, "{\"status\":0,\"access_token\":\"token\"" + (notifications.Length > 0 ? ",\"use_file_notifications\":\"" + notifications + "\"" : "") + "}", "s1")))
			{
				SasTransfer transfer = new SasTransfer();
				transfer.SetTransferSettings(CreateSasSettings(peer.Address, file));
				SasException refused = Assert.Throws<SasException>(() => transfer.Run(null, 0));
				// The exception message is the HTTP status and reason; the detail holds error_msg
				// and each field error as "field: message".
				Assert.Equal("400 Bad Request", refused.Message);
				Assert.Contains("login refused", refused.DetailMessage);
				Assert.Contains("password: wrong", refused.DetailMessage);

				// Notifications asked for but not in the service's contract.
				notifications = "0";
				Assert.Throws<WebException>(() => transfer.Run(null, 0));
				// This peer's address has no "sas/" part, so an upload would start at
				// /api/v3.2/put_begin; no such request means the mismatch stops the job before the
				// upload.
				Assert.Null(peer.Request("/api/v3.2/put_begin"));

				// A reply that leaves the flag out is the same mismatch.
				notifications = "";
				Assert.Throws<WebException>(() => transfer.Run(null, 0));
			}
		}

		#endregion

		#region USB

		/// <summary>
		/// A stand-in printer on the two FIFOs of a device folder. It reads the frames of the
		/// shipped CommandUsb table (STX, a letter, the letter's fields, ETX), keeps them, and
		/// answers as a printer does: the start frame is echoed, the end frame gets 'E', any other
		/// frame 'O', or the answer the test gives for a data frame.
		/// </summary>
		private sealed class UsbPrinter
		{
			public readonly List<string> Frames = new List<string>();
			/// <summary>
			/// The answer given to D and L frames; the second test run sets 'N' to refuse.
			/// </summary>
			public byte DataAnswer = (byte)'O';
			/// <summary>
			/// Set by the reader thread when it fails, including a failed frame assertion, and
			/// checked by the test after the run.
			/// </summary>
			public Exception Error;

			public UsbPrinter(string device)
			{
				// Opened for reading and writing, so the ends are there before the transfer opens
				// its own.
				FileStream input = new FileStream(Path.Combine(device, "PIPE01"), FileMode.Open, FileAccess.ReadWrite);
				FileStream output = new FileStream(Path.Combine(device, "PIPE00"), FileMode.Open, FileAccess.ReadWrite);
				new Thread(() =>
				{
					try
					{
						using (input)
						using (output)
						{
							// Each frame must start with STX (2); any other byte or the end of the
							// stream (-1) ends the loop.
							for (int stx = input.ReadByte(); stx == 2; stx = input.ReadByte())
							{
								char letter = (char)input.ReadByte();
								StringBuilder frame = new StringBuilder().Append(letter);
								if (letter == 'D')
								{
									// A D frame carries an 8-digit ASCII length, that many bytes
									// of data and 4 more bytes that are read and dropped.
									frame.Append(Encoding.ASCII.GetString(Read(input, int.Parse(Encoding.ASCII.GetString(Read(input, 8))))));
									Read(input, 4);
								}
								else if (letter == 'H' || letter == 'L')
								{
									// H and L frames start with a 4-digit field count; an H field
									// is 12 characters kept as they are, an L field is an 8-digit
									// length followed by that many bytes. For example the header
									// of layout 1 is count 0001 and the field "000100000021",
									// which is recorded as "H000100000021".
									int count = int.Parse(Encoding.ASCII.GetString(Read(input, 4)));
									for (int i = 0; i < count; i++)
									{
										string field = Encoding.ASCII.GetString(Read(input, letter == 'H' ? 12 : 8));
										frame.Append(letter == 'H' ? field : Encoding.ASCII.GetString(Read(input, int.Parse(field))));
									}
								}
								// Every frame must close with ETX (3).
								Assert.Equal(3, input.ReadByte());
								lock (Frames)
								{
									Frames.Add(frame.ToString());
								}
								// The start frame '6' and the end frame 'E' are echoed, D and L
								// frames get DataAnswer and all others 'O'.
								byte answer = letter == '6' || letter == 'E' ? (byte)letter : letter == 'D' || letter == 'L' ? DataAnswer : (byte)'O';
								// The answer is its own three-byte frame: STX, the answer byte,
								// ETX.
								output.Write(new byte[] { 2, answer, 3 }, 0, 3);
								output.Flush();
							}
						}
					}
					catch (Exception ex)
					{
						Error = ex;
					}
				}) { IsBackground = true }.Start();
			}

			private static byte[] Read(Stream stream, int count)
			{
				byte[] buffer = new byte[count];
				for (int done = 0; done < count;)
				{
					int n = stream.Read(buffer, done, count - done);
					// A read of 0 bytes means the writer closed the pipe; the exception ends the
					// reader thread and lands in Error.
					if (n == 0)
					{
						throw new EndOfStreamException();
					}
					done += n;
				}
				return buffer;
			}
		}

		private static string NewUsbDevice()
		{
			string device = TestProjects.NewFolder("transfer");
			// mkfifo creates the two named pipes; waiting for it ensures they exist before
			// UsbPrinter opens them.
			Process.Start("mkfifo", "\"" + Path.Combine(device, "PIPE00") + "\" \"" + Path.Combine(device, "PIPE01") + "\"").WaitForExit();
			return device;
		}

		[Fact]
		public void UsbDownloadSendsTheFramesAndStopsAtARefusal()
		{
			string dataFileName;
			byte[] data;
			Project project = CreateProjectWithOutput(out dataFileName, out data);
			InputDeviceInfo inputDevice = project.InputDeviceInfo;
			// The layout 1 output file is written with the same bytes, so the L frame below must
			// carry them.
			string layoutFile = CommandOutputLayout.GetOutputFile(OutputDirectory, inputDevice.CommandDataDirectory, 1, false, false);
			WriteArchiveFile(project.ProjectArchive, layoutFile, data);

			string device = NewUsbDevice();
			UsbPrinter printer = new UsbPrinter(device);
			using (UsbTransfer transfer = new UsbTransfer(OutputDirectory, device, project))
			{
				transfer.Run(null, 0);
			}
			// Start, the meta file, the layouts (start, header of layout 1, data), end.
			Assert.Null(printer.Error);
			// With the 21 data bytes the header frame is "H0001" plus "00000021".
			Assert.Equal(new[] { "6", "S", "D[CommandInfo]", "S", "H0001" + data.Length.ToString("D8"), "L" + Encoding.ASCII.GetString(data), "E" },
				printer.Frames.ToArray());

			// A printer that refuses the data stops the download there.
			device = NewUsbDevice();
			printer = new UsbPrinter(device) { DataAnswer = (byte)'N' };
			using (UsbTransfer transfer = new UsbTransfer(OutputDirectory, device, project))
			{
				Assert.Throws<IOException>(() => transfer.Run(null, 0));
			}
			// The first data frame sent is the meta file's D frame, so after "6", "S" and
			// "D[CommandInfo]" the 'N' answer ends the download with an IOException.
			Assert.Equal(3, printer.Frames.Count);
		}

		#endregion

		#region MTP

		[Fact]
		public void MtpUploadCreatesTheFoldersAndReplacesTheFile()
		{
			string root = TestProjects.NewFolder("transfer");
			Directory.CreateDirectory(Path.Combine(root, "Printer", "Storage"));
			// The MTP layer reads its devices from this folder: "Printer" is the device and
			// "Storage" its storage.
			Environment.SetEnvironmentVariable("WPD_DEVICE_ROOT", root);
			string first = Path.Combine(TestProjects.NewFolder("transfer"), "label.zip");
			string second = Path.Combine(TestProjects.NewFolder("transfer"), "label.zip");
			File.WriteAllText(first, "first");
			File.WriteAllText(second, "second");

			PortableDevice device = PortableDevice.MtpDeviceCount(null);
			try
			{
				Assert.Equal("Printer", device.Name);
				// The first id names the target folder and the second the existing file of that
				// name, null while no such file exists.
				string[] ids = PortableDevice.Settings_DeviceFolderIds(device, "label.zip");
				Assert.Null(ids[1]);
				PortableDevice.UpLoadFiles(device, first, ids[0], ids[1]);

				// The file of that name is found and replaced.
				ids = PortableDevice.Settings_DeviceFolderIds(device, "label.zip");
				Assert.NotNull(ids[1]);
				PortableDevice.UpLoadFiles(device, second, ids[0], ids[1]);
			}
			finally
			{
				device.Disconnect();
				// The variable is cleared so later tests do not see this device folder.
				Environment.SetEnvironmentVariable("WPD_DEVICE_ROOT", null);
			}
			string formatFiles = Path.Combine(root, "Printer", "Storage", "TELRIVIA", "FormatFiles");
			// The upload created the folders under Storage, and the second upload replaced the
			// file instead of adding a second one.
			Assert.Equal(new[] { Path.Combine(formatFiles, "label.zip") }, Directory.GetFiles(formatFiles));
			Assert.Equal("second", File.ReadAllText(Path.Combine(formatFiles, "label.zip")));
		}

		#endregion
	}
}
