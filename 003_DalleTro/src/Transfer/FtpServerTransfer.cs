/*
 * Uploads files to an FTP or FTPS server through FtpWebRequest, supplying the listing, deleting,
 * directory-creating and uploading steps that FtpTransfer's Run and Prepare call. Each operation
 * builds a fresh request from the shared destination URI, credential, SSL flag and transfer mode
 * through GetFtpWebRequest. Each one records a TransferResponse in Responses whether it succeeds
 * or throws. Constructing an instance installs its certificate check as the process-wide callback,
 * which can prompt the user and remember an accepted certificate hash. Dispose sends a closing
 * request if any call got a response, then removes the callback. ConnectionTest and
 * CreateCredential are static helpers that need no instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using DalleTro.CommandBuilder;
using DalleTro.Files;
using DalleTro.Projects;

namespace DalleTro.Transfer
{
	public class FtpServerTransfer : FtpTransfer
	{
		/// <summary>
		/// Milliseconds FtpWebRequest waits for GetResponse and GetRequestStream;
		/// ReadWriteTimeoutMin bounds each read or write on the data streams.
		/// </summary>
		private const int Timeout = 20000;
		private const int ReadWriteTimeoutMin = 10000;
		private Uri mDestinationUri;
		private NetworkCredential mCredential;
		private bool mEnableSsl;
		/// <summary>
		/// When true, certificate chain errors are accepted without a prompt as long as the
		/// certificate matches mTrustedCertificateHash.
		/// </summary>
		private bool mIsServerCertificateTrusted;
		/// <summary>
		/// Hex hash of the certificate accepted so far; null until the first accepted handshake
		/// that had chain errors.
		/// </summary>
		private string mTrustedCertificateHash;
		/// <summary>
		/// Set once any request in this instance gets a response; Dispose uses it to decide whether
		/// Disconnect must run.
		/// </summary>
		private bool mConnected;
		private FtpTransferModes mFtpTransferMode;

		/// <summary>
		/// The base leaves the source path and project null, so Run throws
		/// InvalidOperationException, while Prepare and the listing and deleting members still
		/// work; trust starts false, so the first certificate with chain errors prompts.
		/// </summary>
		public FtpServerTransfer(Uri destinationUri, NetworkCredential credential,
			bool enableSsl, bool deleteFiles, FtpTransferModes ftpTransferMode) :
			base(deleteFiles)
		{
			mDestinationUri = destinationUri;
			mCredential = credential;
			mEnableSsl = enableSsl;
			mFtpTransferMode = ftpTransferMode;
			// Replaces the process-wide certificate callback, so it affects every
			// ServicePointManager TLS connection in the process, not just this transfer. Dispose
			// clears it.
			ServicePointManager.ServerCertificateValidationCallback =
				new RemoteCertificateValidationCallback(ValidateServerCertificateForServerTransfer);
		}

		public FtpServerTransfer(string sourceDirectoryRelativePath,
			Uri destinationUri, NetworkCredential credential, bool enableSsl,
			bool isServerCertificateTrusted,
			Project project, bool deleteFiles, FtpTransferModes ftpTransferMode) :
			base(sourceDirectoryRelativePath, project, deleteFiles)
		{
			mDestinationUri = destinationUri;
			mCredential = credential;
			mEnableSsl = enableSsl;
			// Passing true accepts, without asking, the first certificate that has chain errors
			// and pins its hash.
			mIsServerCertificateTrusted = isServerCertificateTrusted;
			mFtpTransferMode = ftpTransferMode;
			ServicePointManager.ServerCertificateValidationCallback =
				new RemoteCertificateValidationCallback(ValidateServerCertificateForServerTransfer);
		}

		/// <summary>
		/// Runs under a lock on the instance and only on the first call; the closing request is
		/// sent on both the Dispose and the finalizer path, and the callback is reset before the
		/// base marks the object disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			lock (this)
			{
				if (!mDisposed)
				{
					if (mConnected)
					{
						Disconnect();
					}
					// Null restores default certificate validation for the whole process,
					// including for any other live instance that installed its own callback.
					ServicePointManager.ServerCertificateValidationCallback = null;
				}
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// サーバへの証明書が受け入れ可能かチェックする(接続テスト用)
		/// </summary>
		public static bool ValidateServerCertificateForConnectionTest(
			object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			if (sslPolicyErrors == SslPolicyErrors.None)
			{
				return true;
			}
			if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors)
			{
				string statusInformation = string.Empty;
				// Joins every chain status text, adding a line break after any entry that lacks
				// one, so each status shows on its own line of the message.
				foreach (var chainStatus in chain.ChainStatus)
				{
					statusInformation += chainStatus.StatusInformation;
					if (!chainStatus.StatusInformation.EndsWith(Environment.NewLine, StringComparison.Ordinal))
					{
						statusInformation += Environment.NewLine;
					}
				}
				string message = string.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.RemoteCertificateChainError, statusInformation);
				DialogResult result = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle,
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
				if (result == DialogResult.Yes)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// サーバへの証明書が受け入れ可能かチェックする(サーバ転送用)
		/// </summary>
		public bool ValidateServerCertificateForServerTransfer(object sender,
			X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			if (sslPolicyErrors == SslPolicyErrors.None)
			{
				return true;
			}
			if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors)
			{
				// Once the user accepts, or the caller passed true, later handshakes in this
				// transfer that present the same certificate skip the prompt.
				if (mIsServerCertificateTrusted)
				{
					string hash = certificate.GetCertHashString();
					// With trust granted by the caller but no hash yet, the first certificate seen
					// becomes the pinned one; a later, different certificate falls through to the
					// prompt.
					if (mTrustedCertificateHash == null)
					{
						mTrustedCertificateHash = hash;
					}
					// Case is ignored because the hash is a hex string.
					if (string.Equals(mTrustedCertificateHash, hash, StringComparison.OrdinalIgnoreCase))
					{
						return true;
					}
				}
				string statusInformation = string.Empty;
				foreach (var chainStatus in chain.ChainStatus)
				{
					statusInformation += chainStatus.StatusInformation;
					if (!chainStatus.StatusInformation.EndsWith(Environment.NewLine, StringComparison.Ordinal))
					{
						statusInformation += Environment.NewLine;
					}
				}
				string message = string.Format(CultureInfo.InvariantCulture,
					Language.ErrorMessage.RemoteCertificateChainError, statusInformation);
				DialogResult result = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle,
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
				if (result == DialogResult.Yes)
				{
					mIsServerCertificateTrusted = true;
					// Overwrites any earlier pin, so after a Yes only the newest accepted
					// certificate skips the prompt.
					mTrustedCertificateHash = certificate.GetCertHashString();
					return true;
				}
			}
			return false;
		}

		public override bool IsServerCertificateTrusted
		{
			get { return mIsServerCertificateTrusted; }
		}

		/// <summary>
		/// Only defers to the base, which, when deletion is on, lists the destination and asks the
		/// user before existing files are removed.
		/// </summary>
		public override bool Prepare()
		{
			bool flag = base.Prepare();

			return flag;
		}

		/// <summary>
		/// No name check applies to server uploads, which leaves Run's CheckPath pass with nothing
		/// to reject here.
		/// </summary>
		protected override void CheckFilePath(string fileName) { }

		/// <summary>
		/// Lists the destination directory in detail over a kept-alive connection and reads the
		/// whole reply as UTF-8 for FtpFileList to parse. When isRemoveDirectory is true, directory
		/// entries are dropped, otherwise they are kept; entries with empty names are always
		/// dropped.
		/// </summary>
		protected override string[] GetFiles(bool isRemoveDirectory)
		{
			string responseContent;
			Uri uri = mDestinationUri;
			FtpWebRequest request = GetFtpWebRequest(uri, mCredential,
				WebRequestMethods.Ftp.ListDirectoryDetails, mEnableSsl, true, mFtpTransferMode);
			var response = new TransferResponse(TransferMethod.List, string.Empty);
			try
			{
				// Any failure rethrows after recording the server's status text and the exception
				// message, so the parsing below runs only on success, with responseContent
				// assigned.
				using (FtpWebResponse ftpResponse = (FtpWebResponse)request.GetResponse())
				{
					mConnected = true;
					using (Stream responseStream = ftpResponse.GetResponseStream())
					{
						using (StreamReader reader = new StreamReader(responseStream, Encoding.UTF8))
						{
							responseContent = reader.ReadToEnd();
						}
					}
					// StatusDescription is read after Close so it carries the server's final reply
					// for the transfer rather than the opening one.
					ftpResponse.Close();
					response.ResponseMessage = ftpResponse.StatusDescription;
				}
			}
			catch (WebException ex)
			{
				FtpWebResponse ftpResponse = ex.Response as FtpWebResponse;
				if (ftpResponse != null)
				{
					string serverMessage = ftpResponse.StatusDescription;
					if (!string.IsNullOrEmpty(serverMessage))
					{
						response.ResponseMessage = serverMessage;
					}
				}
				response.ErrorMessage = ex.Message;
				throw;
			}
			catch (Exception ex)
			{
				response.ErrorMessage = ex.Message;
				throw;
			}
			finally
			{
				// Added in finally so the log holds one entry per request, failed or not.
				Responses.Add(response);
			}

			FtpFileList fileList = new FtpFileList(responseContent);
			List<string> fileNames = new List<string>();
			foreach (var listRecord in fileList)
			{
				string fileName = listRecord.Name;
				if (!listRecord.IsDirectory && !string.IsNullOrEmpty(fileName))
				{
					fileNames.Add(fileName);
				}
				else if (!isRemoveDirectory && !string.IsNullOrEmpty(fileName))
				{
					fileNames.Add(fileName);
				}
			}

			return fileNames.ToArray();
		}

		protected override void DeleteFile(string fileName)
		{
			Uri uri = new Uri(mDestinationUri, fileName);
			FtpWebRequest request = GetFtpWebRequest(uri,
				mCredential, WebRequestMethods.Ftp.DeleteFile,
				mEnableSsl, true, mFtpTransferMode);
			var response = new TransferResponse(TransferMethod.DeleteFile, fileName);
			try
			{
				using (FtpWebResponse ftpResponse = (FtpWebResponse)request.GetResponse())
				{
					mConnected = true;
					ftpResponse.Close();
					response.ResponseMessage = ftpResponse.StatusDescription;
				}
			}
			catch (WebException ex)
			{
				FtpWebResponse ftpResponse = ex.Response as FtpWebResponse;
				if (ftpResponse != null)
				{
					string serverMessage = ftpResponse.StatusDescription;
					if (!string.IsNullOrEmpty(serverMessage))
					{
						response.ResponseMessage = serverMessage;
					}
				}
				response.ErrorMessage = ex.Message;
				throw;
			}
			catch (Exception ex)
			{
				response.ErrorMessage = ex.Message;
				throw;
			}
			finally
			{
				Responses.Add(response);
			}
		}

		/// <summary>
		/// Lists the destination with directories included and returns early when an entry equals
		/// directoryName (case-sensitive), so an existing folder gets no MKD and only the listing
		/// is logged.
		/// </summary>
		protected override void MakeDirectory(string directoryName)
		{
			string[] fileNames = GetFiles(false);
			foreach (var fileName in fileNames)
			{
				if (fileName.Equals(directoryName))
				{
					return;
				}
			}

			Uri uri = new Uri(mDestinationUri, directoryName);
			FtpWebRequest request = GetFtpWebRequest(uri,
				mCredential, WebRequestMethods.Ftp.MakeDirectory,
				mEnableSsl, true, mFtpTransferMode);
			// Logged with the Upload method and the directory name, so directory creation appears
			// among uploads in Responses.
			var response = new TransferResponse(TransferMethod.Upload, directoryName);
			try
			{
				using (FtpWebResponse ftpResponse = (FtpWebResponse)request.GetResponse())
				{
					mConnected = true;
					ftpResponse.Close();
					response.ResponseMessage = ftpResponse.StatusDescription;
				}
			}
			catch (WebException ex)
			{
				FtpWebResponse ftpResponse = ex.Response as FtpWebResponse;
				if (ftpResponse != null)
				{
					string serverMessage = ftpResponse.StatusDescription;
					if (!string.IsNullOrEmpty(serverMessage))
					{
						response.ResponseMessage = serverMessage;
					}
				}
				response.ErrorMessage = ex.Message;
				throw;
			}
			catch (Exception ex)
			{
				response.ErrorMessage = ex.Message;
				throw;
			}
			finally
			{
				Responses.Add(response);
			}
		}

		protected override void PutFile(string addDirectory, string fileName, Stream sourceStream)
		{
			Uri uri;
			if (!string.IsNullOrEmpty(addDirectory))
			{
				// Path.Combine joins the subfolder and file name before the result is resolved
				// against the destination.
				uri = new Uri(mDestinationUri, Path.Combine(addDirectory, fileName));
			}
			else
			{
				uri = new Uri(mDestinationUri, fileName);
			}
			FtpWebRequest request = GetFtpWebRequest(uri,
				mCredential, WebRequestMethods.Ftp.UploadFile,
				mEnableSsl, true, mFtpTransferMode);
			var response = new TransferResponse(TransferMethod.Upload, fileName);
			try
			{
				using (Stream requestStream = request.GetRequestStream())
				{
					// Rewinds first so a stream read earlier is sent from its start; the stream
					// therefore has to support seeking.
					sourceStream.Seek(0, SeekOrigin.Begin);
					// Copies in 1 KB chunks until Read returns 0; disposing the request stream
					// ends the upload data.
					byte[] buffer = new byte[1024];
					int length = sourceStream.Read(buffer, 0, buffer.Length);
					while (length > 0)
					{
						requestStream.Write(buffer, 0, length);
						length = sourceStream.Read(buffer, 0, buffer.Length);
					}
				}
				// The response is requested only after the data stream is closed, so it reports
				// the server's reply for the completed upload.
				using (FtpWebResponse ftpResponse = (FtpWebResponse)request.GetResponse())
				{
					mConnected = true;
					ftpResponse.Close();
					response.ResponseMessage = ftpResponse.StatusDescription;
				}
			}
			catch (WebException ex)
			{
				FtpWebResponse ftpResponse = ex.Response as FtpWebResponse;
				if (ftpResponse != null)
				{
					string serverMessage = ftpResponse.StatusDescription;
					if (!string.IsNullOrEmpty(serverMessage))
					{
						response.ResponseMessage = serverMessage;
					}
				}
				response.ErrorMessage = ex.Message;
				throw;
			}
			catch (Exception ex)
			{
				response.ErrorMessage = ex.Message;
				throw;
			}
			finally
			{
				Responses.Add(response);
			}
		}

		/// <summary>
		/// Lists the destination once to prove that the address, login and TLS settings work, on a
		/// connection that is not kept alive; errors reach the caller, and the callback is reset to
		/// null in finally whether or not the listing succeeds.
		/// </summary>
		public static void ConnectionTest(Uri destinationUri,
			NetworkCredential credential, bool enableSsl, FtpTransferModes ftpTransferMode)
		{
			ServicePointManager.ServerCertificateValidationCallback =
				new RemoteCertificateValidationCallback(ValidateServerCertificateForConnectionTest);
			try
			{
				FtpWebRequest request = GetFtpWebRequest(destinationUri,
					credential, WebRequestMethods.Ftp.ListDirectory,
					enableSsl, false, ftpTransferMode);
				using (FtpWebResponse ftpResponse = (FtpWebResponse)request.GetResponse())
				{
					ftpResponse.Close();
				}
			}
			finally
			{
				ServicePointManager.ServerCertificateValidationCallback = null;
			}
		}

		/// <summary>
		/// 切断する
		/// </summary>
		private void Disconnect()
		{
			try
			{
				FtpWebRequest request = GetFtpWebRequest(mDestinationUri,
					mCredential, WebRequestMethods.Ftp.PrintWorkingDirectory,
					mEnableSsl, false, mFtpTransferMode);
				using (FtpWebResponse ftpResponse = (FtpWebResponse)request.GetResponse())
				{
					ftpResponse.Close();
					mConnected = false;
				}
			}
			catch { }
		}

		/// <summary>
		/// Uses the given user name and password when a user name is present. Otherwise it takes
		/// the default Credentials of a throwaway FtpWebRequest and, only if those carry a user
		/// name, sets the password to password or, when that is empty, to anonymousPassword; an
		/// empty NetworkCredential is returned if there is no credential object.
		/// </summary>
		public static NetworkCredential CreateCredential(
			string userName, string password, string anonymousPassword)
		{
			NetworkCredential credential;
			if (string.IsNullOrEmpty(userName))
			{
				// The request is created only to read its Credentials and is never sent.
				FtpWebRequest request = (FtpWebRequest)WebRequest.Create(
					"ftp://ftpserver/");
				credential = request.Credentials as NetworkCredential;
				if (credential == null)
				{
					credential = new NetworkCredential();
				}
				if (!string.IsNullOrEmpty(credential.UserName))
				{
					if (!string.IsNullOrEmpty(password))
					{
						credential.Password = password;
					}
					else if (!string.IsNullOrEmpty(anonymousPassword))
					{
						credential.Password = anonymousPassword;
					}
				}
			}
			else
			{
				credential = new NetworkCredential(userName, password);
			}
			return credential;
		}

		/// <summary>
		/// Builds one request per call. The path gets a leading /%2f unless it already starts with
		/// // or /%2f, and FtpWebRequest reads that escaped slash as the server root rather than
		/// the login directory: /up/ becomes /%2fup/.
		/// </summary>
		private static FtpWebRequest GetFtpWebRequest(Uri destinationUri,
			NetworkCredential credential, string method,
			bool enableSsl, bool keepAlive, FtpTransferModes ftpTransferMode)
		{
			UriBuilder builder = new UriBuilder(destinationUri);
			if (!builder.Path.StartsWith("//") && !builder.Path.StartsWith("/%2f",
				StringComparison.CurrentCultureIgnoreCase))
			{
				if (builder.Path.StartsWith("/"))
				{
					builder.Path = builder.Path.Remove(0, 1);
					builder.Path = "/%2f" + builder.Path;
				}
				else
				{
					builder.Path = "/%2f" + builder.Path;
				}
			}
			FtpWebRequest request = (FtpWebRequest)WebRequest.Create(builder.Uri);
			if (credential != null)
			{
				request.Credentials = credential;
			}
			request.Method = method;

			switch (method)
			{
				case WebRequestMethods.Ftp.ListDirectory:
				case WebRequestMethods.Ftp.ListDirectoryDetails:
					// Listings use ASCII mode since they are text; uploads, deletes, directory
					// creation and PWD use binary.
					request.UseBinary = false;
					break;
				default:
					request.UseBinary = true;
					break;
			}
			// Any mode other than PassiveMode gives active FTP.
			request.UsePassive = ftpTransferMode == FtpTransferModes.PassiveMode;

			request.EnableSsl = enableSsl;
			request.Timeout = Timeout;
			request.ReadWriteTimeout = ReadWriteTimeoutMin;
			// Transfer operations pass true so later requests can reuse the control connection;
			// ConnectionTest and Disconnect pass false.
			request.KeepAlive = keepAlive;
			return request;
		}
	}
}
