/*
 * Adds custom HTTP headers to the single HttpWebRequest given at construction, one method per
 * header. Most methods write fixed values, while AddAccessToken and AddSessionId pass the caller's
 * strings through unchanged. The caller chooses which methods to call. All calls must happen
 * before the request stream or response is obtained, because HttpWebRequest then throws
 * InvalidOperationException on header changes. Each method uses Headers.Add, so calling one twice
 * appends a second value to the header instead of replacing it.
 */
using System;
using System.Net;

namespace DalleTro.Transfer.Sas {
  class RequestHeaderBuilder {

    private const string DEVICE_NAME = "X-TELRIVIA-APP-STORAGE-DEVICENAME";
    private const string OS = "X-TELRIVIA-APP-STORAGE-OS";
    private const string OS_VERSION = "X-TELRIVIA-APP-STORAGE-OS-VERSION";
    private const string DEVICE_SERIAL_NUMBER = "X-TELRIVIA-APP-STORAGE-DEVICE-SERIALNO";
    private const string APPLICATIONS = "X-TELRIVIA-APP-STORAGE-APPS";
    private const string SOFTWARE = "X-TELRIVIA-APP-STORAGE-SOFTWARE";
    private const string ALTERNATIVE_MACHINE = "X-TELRIVIA-APP-STORAGE-ALTERNATIVE-MACHINE";
    private const string ACCESS_TOKEN = "X-TELRIVIA-APP-STORAGE-ACCESS-TOKEN";
    private const string SESSION_ID = "X-TELRIVIA-APP-STORAGE-SESSION-ID";
    private const string X_MS_BLOB_TYPE = "x-ms-blob-type";

    public RequestHeaderBuilder(HttpWebRequest httpWebRequest) {
      this.HttpWebRequest = httpWebRequest;
    }

    private HttpWebRequest HttpWebRequest { get; set; }

    // リクエスト共通のヘッダーを設定する
    public void AddOs() {
      this.HttpWebRequest.Headers.Add(OS, "-");
    }
    
    public void AddOsVersion() {
      this.HttpWebRequest.Headers.Add(OS_VERSION, "-");
    }
    
    public void AddApplications() {
      this.HttpWebRequest.Headers.Add(APPLICATIONS, "dummy_apps");
    }
    
    public void AddSoftware() {
      this.HttpWebRequest.Headers.Add(SOFTWARE, "e-Labe Designer");
    }
    
    public void AddAlternativeMachine() {
      this.HttpWebRequest.Headers.Add(ALTERNATIVE_MACHINE, "0");
    }
    
    public void AddAccessToken(String accessToken) {
      this.HttpWebRequest.Headers.Add(ACCESS_TOKEN, accessToken);
    }
    
    public void AddSessionId(String sessionId) {
      this.HttpWebRequest.Headers.Add(SESSION_ID, sessionId);
    }
    
    /// <summary>
    /// x-ms-blob-type is the Azure Blob Storage header that Put Blob requires; BlockBlob stores the
    /// request body as a block blob.
    /// </summary>
    public void AddXMsBlobType() {
      this.HttpWebRequest.Headers.Add(X_MS_BLOB_TYPE, "BlockBlob");
    }
  }
}
