/*
 * Wraps a RestSharp client for the WAVE REST API and handles the session token. Connect logs in
 * and stores the token. Each Execute first asks the server how long that token still lives, and
 * logs in again if there is no token, the server rejects it, or fewer than 60 seconds remain. It
 * then sends the token in the x-runtime-guid header and the payload as JSON for POST and PUT, and
 * deserializes the reply into the caller's type.
 */
using Elmebex.Wacs.Common.Logger;
using Elmebex.Wacs.Wave.Api.Model;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Elmebex.Wacs.Wave.Api
{
    public class WaveRestClient : IWaveConnection
    {
        private readonly string _address;
        private readonly int _port;
        private readonly string _username;
        private readonly string _password;
        private readonly string _baseUrl;
        private readonly RestClient _client;
        private readonly ILogger _logger;

        /// <summary>
        /// Written only by GetSessionToken, and only on an OK login reply; a failed login keeps any
        /// earlier token.
        /// </summary>
        private string _authToken;

        public WaveRestClient(string hostAddress, int port, string username, string password, ILogger logger)
        {
            _logger = logger;
            _address = hostAddress;
            _port = port;
            _username = username;
            _password = password;
            _baseUrl = $"https://{hostAddress}:{port}";
            // Client-wide timeout of 30500 ms; the two session requests override it with 2000 ms
            // each.
            _client = new RestClient
            {
                BaseUrl = new Uri(_baseUrl),
                Timeout = 30500
            };
            _client.AddDefaultHeader("accept", "application/json");
            _client.AddDefaultHeader("Content-Type", "application/json");
            _client.UseSerializer(() => new Wacs.Api.Utility.RestSharpCustomSerializer());
#pragma warning disable CS0618
            // ServicePointManager is process-wide, so this also sets TLS 1.2 for other
            // HttpWebRequest-based traffic in the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
#pragma warning restore CS0618
        }

        public bool Connect()
        {
            GetSessionToken();
            return _authToken != null;
        }

        public T Execute<T>(string resource, object JSON, WaveRestAPIConstant.Method method)
        {
            if (!IsSessionAlive())
            {
                _logger.Debug("Wave session was invalid. get a new token");
                GetSessionToken();
            }

            string rawAPIKey = _authToken;

            if (rawAPIKey != null)
            {
                RestRequest request = new RestRequest(resource, (Method)method);
                request.AddHeader("accept", "application/json");
                request.AddHeader("Content-Type", "application/json");
                request.AddHeader("x-runtime-guid", rawAPIKey);

                request.RequestFormat = DataFormat.Json;
                // The payload is serialized with null members dropped, so optional fields left
                // null never appear in the body.
                string objText = JsonConvert.SerializeObject(JSON, Formatting.None, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });

                // Other methods get no body, so their inputs must travel in the resource path.
                if (method == WaveRestAPIConstant.Method.POST || method == WaveRestAPIConstant.Method.PUT)
                {
                    request.AddParameter("application/json", objText, ParameterType.RequestBody);
                }
                var response = _client.Execute(request);
                // The HTTP status is not checked here; whatever body came back, success or error,
                // is deserialized into T.
                return JsonConvert.DeserializeObject<T>(response.Content);
            }
            else
            {
                Console.WriteLine("Cannot get new session");
                // That is null for reference types, and zero or false for value types.
                return default(T);
            }
        }

        /// <summary>
        /// Uses a 2000 ms timeout. Any non-OK status or exception leaves the token as it was, and
        /// exceptions are logged.
        /// </summary>
        private void GetSessionToken()
        {
            _logger.Debug($"Trying to get wave session token {_username}@{_address}:{_port}");

            try
            {
                var request = new RestRequest(WaveRestAPIConstant.Resource.TokenResource, Method.POST)
                {
                    Timeout = 2000
                };

                var body = new
                {
                    username = _username,
                    password = _password,
                    setCookie = true,
                };
                request.RequestFormat = DataFormat.Json;
                request.AddJsonBody(body);
                var response = _client.Execute(request);

                _logger.Debug($"Wave response code {response.StatusCode}");


                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var responseObj = JsonConvert.DeserializeObject<ResponseToken>(response.Content);
                    _authToken = responseObj.token;
                }
            }
            catch (Exception e)
            {
                _logger.Error("Error trying to get session token");
                _logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Returns true only when the server answers OK for the token and reports at least 60
        /// seconds left; any other status, or an exception, gives false.
        /// </summary>
        private bool IsSessionAlive()
        {
            _logger.Debug("Checking if WAVE session is alive");
            // With no token it answers false without a network call, and Execute then logs in.
            if (_authToken == null)
            {
                //no way to obtain cookie now, because client is disconnected
                _logger.Debug("Wave was not connected initially");
                return false;
            }

            _logger.Debug("Wave token is valid.. checking session");
            try
            {
                var request = new RestRequest($"{WaveRestAPIConstant.Resource.TokenResource}/{_authToken}", Method.GET)
                {
                    Timeout = 2000
                };
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                var response = _client.Execute(request);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var responseObj = JsonConvert.DeserializeObject<ResponseToken>(response.Content);
                    _logger.Debug($"Wave token expires in {responseObj.expiresInS} seconds");
                    // For example, expiresInS 45 gives false and Execute logs in again, while 60
                    // or more keeps the current token.
                    return responseObj.expiresInS >= 60;
                }
            }
            catch (Exception e)
            {
                _logger.Error("Error checking wave session");
                _logger.Error(e.Message);
            }

            return false;
        }

        /// <summary>
        /// Shape of the session JSON; only token and expiresInS are read.
        /// </summary>
        private class ResponseToken
        {
            public string username { get; set; }
            public string token { get; set; }
            public int ageS { get; set; }
            public int expiresInS { get; set; }
        }
    }
}
