/*
 * Sends single HTTP/1.0 POST, GET and DELETE requests with a fixed user-agent and returns the raw
 * HttpWebResponse, or null when building or sending the request throws. Each send first installs a
 * process-wide certificate callback. The nested data-contract classes mirror JSON message shapes:
 * a code-and-message result, an indoor-map search result, a subscription message and a device
 * location report.
 */
using System.Net;
using System.Text;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace SelraRix
{
    public class HTTPOperation
    {
        private static readonly string DefaultUserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";

        #region http response code
        /// <summary>
        /// Explicit values fix the integer each name converts to; CodeNotFound is 404, the HTTP
        /// not-found status.
        /// </summary>
        public enum ReturnCode
        {
            CodeOK = 0,
            CodeFail = 1,
            CodeErrorParam = 2,
            CodeIOError = 3,
            CodeDBError = 4,
            CodeImageError = 5,
            CodeNotFound = 404,
        }

        #endregion

        #region access api 返回码信息
        /// <summary>
        /// Example: 2 and "bad param" give "code: 2, msg: bad param".
        /// </summary>
        public static string GetReturnCodeInfo(int code, string msg)
        {
            return string.Format("code: {0}, msg: {1}", code, msg);
        }
        #endregion

		#region access api 生成http request

		/// <summary>
		/// Accepts the server certificate only when the platform reports no policy errors; any
		/// other result fails the request, which the senders turn into null.
		/// </summary>
		private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors errors)
		{
			return errors == System.Net.Security.SslPolicyErrors.None;
		}

		/// <summary>
		/// Returns null on any exception. GetResponse throws a WebException for error statuses such
		/// as 404 or 500, so callers see those as null too. A non-null response must be closed by
		/// the caller.
		/// </summary>
		public static HttpWebResponse CreatePostHttpResponse(string url, string jsonData)
        {
            HttpWebRequest request = null;
            try
            {
				// Assigning this static property replaces any callback set elsewhere, for every
				// HTTPS request in the process.
				ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);

				// For a non-HTTP scheme such as ftp the as-cast gives null; the next line then
				// throws, and the catch returns null.
				request = WebRequest.Create(url) as HttpWebRequest;
                request.ProtocolVersion = HttpVersion.Version10;
                request.Method = "POST";
                request.ContentType = "application/json;charset=utf-8";
                request.UserAgent = DefaultUserAgent;
                // With a null or empty body the POST is sent without writing a request stream.
                if (jsonData != null && jsonData.Length > 0)
                {
                    // 把JSON数据转化为byte[]
                    byte[] data = Encoding.GetEncoding("utf-8").GetBytes(jsonData);
                    // The stream is closed before GetResponse, so the body is fully handed over
                    // before the response is awaited.
                    using (Stream stream = request.GetRequestStream())
                    {
                        // 把JSON数据写入请求流
                        stream.Write(data, 0, data.Length);
                    }
                }

                // 获得响应
                return request.GetResponse() as HttpWebResponse;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// contentType goes into the Content-Type header even though no body is sent; failures
        /// return null as in the POST method.
        /// </summary>
        public static HttpWebResponse CreateGetHttpResponse(string url, string contentType)
        {
            try
            {
				ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);

                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.ProtocolVersion = HttpVersion.Version10;
                request.Method = "GET";
                request.ContentType = contentType;
                request.UserAgent = DefaultUserAgent;

                // 获得响应
                return request.GetResponse() as HttpWebResponse;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Sends no body; the headers and null-on-failure behavior match the other two senders.
        /// </summary>
        public static HttpWebResponse CreateDeleteHttpResponse(string url)
        {
            try
            {
				ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);

				HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.ProtocolVersion = HttpVersion.Version10;
                request.Method = "DELETE";
                request.ContentType = "application/json;charset=utf-8";
                request.UserAgent = DefaultUserAgent;

                // 获得响应
                return request.GetResponse() as HttpWebResponse;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// No DataMember sets a Name, so the property names themselves, snake_case here, are the
        /// serialized keys.
        /// </summary>
        [DataContract]
        public class ReturnDataBase
        {
            [DataMember]
            public int code { get; set; }
            [DataMember]
            public string msg { get; set; }
        }

        [DataContract]
        public class MapImage
        {
            [DataMember]
            public string file_hash { get; set; }
            [DataMember]
            public int file_height { get; set; }
            [DataMember]
            public int file_size { get; set; }
            [DataMember]
            public int file_width { get; set; }
            [DataMember]
            public string image_id { get; set; }
        }

        [DataContract]
        public class IndoorMap
        {
            [DataMember]
            public MapImage image { get; set; }
            [DataMember]
            public double image_scale { get; set; }
            [DataMember]
            public double lat { get; set; }
            [DataMember]
            public double lng { get; set; }
            [DataMember]
            public string location_id { get; set; }
            [DataMember]
            public string name { get; set; }
            [DataMember]
            public int offset_x { get; set; }
            [DataMember]
            public int offset_y { get; set; }
            [DataMember]
            public string sub_location_id { get; set; }
        }

        /// <summary>
        /// Wraps an IndoorMap array together with code, message and paging counters.
        /// </summary>
        [DataContract]
        public class SearchIndoorMapData
        {
            [DataMember]
            public int code { get; set; }
            [DataMember]
            public string code_string { get; set; }
            [DataMember]
            public IndoorMap[] data { get; set; }
            [DataMember]
            public int debug { get; set; }
            [DataMember]
            public string msg { get; set; }
            [DataMember]
            public int page { get; set; }
            [DataMember]
            public int size { get; set; }
            [DataMember]
            public int total_count { get; set; }
        }
        [DataContract]
        public class PayloadData
        {
            [DataMember]
            public string[] sub_loc_id_list { get; set; }
        }

        [DataContract]
        public class SubscribeMessage
        {
            [DataMember]
            public string method { get; set; }
            [DataMember]
            public PayloadData payload { get; set; }
        }

        /// <summary>
        /// Position x, y, z of a device within a location and sub-location, with two integer
        /// timestamps.
        /// </summary>
        [DataContract]
        public class DeviceMapLocation
        {

            [DataMember]
            public string location_id { get; set; }
            [DataMember]
            public string sub_location_id { get; set; }
            [DataMember]
            public string dev_id { get; set; }
            [DataMember]
            public int data_ts { get; set; }
            [DataMember]
            public int ts { get; set; }
            [DataMember]
            public double x { get; set; }
            [DataMember]
            public double y { get; set; }
            [DataMember]
            public double z { get; set; }
        }

        [DataContract]
        public class ReportDeviceMapLocationData
        {
            [DataMember]
            public int code { get; set; }
            [DataMember]
            public string msg { get; set; }
            [DataMember]
            public string method { get; set; }
            [DataMember]
            public DeviceMapLocation payload { get; set; }
        }

        #endregion

    }
}
