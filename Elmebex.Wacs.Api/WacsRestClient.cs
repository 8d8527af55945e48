/*
 * Wraps a RestSharp client to call a versioned JSON REST API over HTTP or HTTPS. The constructor
 * fixes the base URL, default headers, serializer and timeout, and most members then build a
 * RestRequest whose resource is relative to that base. Login posts credentials and, on a 200
 * reply, reads the returned JWT, installs it as the bearer authenticator and copies its claims
 * into the session properties; later requests carry that token until the next Login clears it.
 * Typed calls go through Execute<T> or the async variants, which install a pre-deserialization
 * hook that rewrites error bodies. Untyped Execute hands back the raw response, so callers such as
 * Delete and the bulk methods judge success from the status code themselves.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Extensions;
using RestSharp.Serialization;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Claims;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Elmebex.Wacs.Api.Model;
using Elmebex.Wacs.Api.Utility;

namespace Elmebex.Wacs.Api
{
    #region RestClient

    /// <summary>
    /// Holds one authenticated session per instance: the token, the user and company identity, and
    /// the messaging-server settings taken from the login token all live in this object's
    /// properties.
    /// </summary>
    internal class WacsRestClient : IWacsDataProvider
    {
        #region Helpers

        /// <summary>
        /// Backing field for AuthToken; it must be written through the property so the client's
        /// authenticator stays in step with it.
        /// </summary>
        private string _authToken;

        /// <summary>
        /// Created once in the constructor and shared by every request; all synchronous and
        /// asynchronous calls reuse its base URL, headers, serializer and authenticator.
        /// </summary>
        protected RestClient _client;

        /// <summary>
        /// Status code the login endpoint returns when an account is locked after repeated failed
        /// attempts; ParseLoginError checks it after the switch so it overrides the default result.
        /// </summary>
        private readonly int consecutiveFailureStatusCode = 423;

        /// <summary>
        /// Text written into the body of an empty DELETE reply by Execute&lt;T&gt;, so that
        /// deserializing to bool gives true.
        /// </summary>
        private readonly bool _successIfNoContent = true;

        /// <summary>
        /// Raw host taken from the login token's claim; MessagingServerHost decides whether to
        /// return it or the REST server host.
        /// </summary>
        private string _messagingServerHost = string.Empty;

        #endregion

        #region For Login & Change Password Request

        /// <summary>
        /// Returns Success only when the server answers 200 and the body is a token that
        /// VerifyAndSetToken accepts; other statuses are mapped by ParseLoginError, and a null
        /// response leaves FailedWithUnknowResult.
        /// </summary>
        public virtual AuthResponseCode Login(string username, string password)
        {
            var code = AuthResponseCode.FailedWithUnknowResult;

            var request = new RestRequest();
            request.Method = Method.POST;
            var user = new WacsUser();
            user.loginId = username;
            // A null or whitespace password is sent as an empty string, so the JSON body always
            // carries the field.
            user.password = string.IsNullOrWhiteSpace(password) ? string.Empty : password;
            request.Resource = user.Uri;
            request.RequestFormat = DataFormat.Json;
            request.AddBody(user);
            // Session state is cleared before the request is sent, so a failed login leaves the
            // client logged out instead of keeping the previous user's token; setting AuthToken to
            // null also removes the authenticator, so the login call goes out without a bearer
            // header.
            AuthToken = null;
            UserName = string.Empty;
            this.password = string.Empty;
            UserRole = 0;
            UserCompanyId = -1;

            // Uses the untyped Execute, so none of the error hooks of Execute<T> run and a 401
            // here does not raise InvalidSession.
            var response = Execute(request);
            if (response != null)
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    code = VerifyAndSetToken(response);
                }
                else
                {
                    code = ParseLoginError(response);
                }
            }

            if (code == AuthResponseCode.Success)
            {
                // Runs after VerifyAndSetToken, so the username passed in replaces any loginId
                // claim read from the token.
                UserName = username;
                this.password = password;
            }

            return code;
        }

        /// <summary>
        /// Maps the HTTP status of a failed login or password change to an AuthResponseCode;
        /// statuses not listed in the switch stay FailedWithUnknowResult.
        /// </summary>
        private AuthResponseCode ParseLoginError(IRestResponse response)
        {
            var ret = AuthResponseCode.FailedWithUnknowResult;
            if (response == null) return ret;

            switch (response.StatusCode)
            {
                case HttpStatusCode.RequestTimeout:
                    ret = AuthResponseCode.RequestTimedOut;
                    break;
                case HttpStatusCode.Unauthorized:
                    ret = AuthResponseCode.UnAuthorized;
                    break;
                case HttpStatusCode.PaymentRequired:
                    ret = AuthResponseCode.LicenseError;
                    break;
                case HttpStatusCode.Forbidden:
                    ret = AuthResponseCode.RequirePasswordChange;
                    break;
                // A 400 reply is read as an empty password being rejected.
                case HttpStatusCode.BadRequest:
                    ret = AuthResponseCode.EmptyPassword;
                    break;
                default:
                    break;
            }

            // These checks run after the switch and override its result; for example, status 423
            // is not a case of the switch, so it passes through default and becomes
            // RestrictByConsecutiveFailure here.
            if ((int)response.StatusCode == consecutiveFailureStatusCode)
            {
                ret = AuthResponseCode.RestrictByConsecutiveFailure;
            }
            else if ((int)response.StatusCode == 0)
            {
                ret = AuthResponseCode.RequestTimedOut;
            }

            return ret;
        }

        /// <summary>
        /// Parses the login reply body as a JWT and accepts it only if its issuer equals a fixed
        /// string and it carries claims; any parse or cast failure is caught and leaves
        /// InvalidToken, with nothing stored.
        /// </summary>
        private AuthResponseCode VerifyAndSetToken(IRestResponse response)
        {
            var returnValue = AuthResponseCode.InvalidToken;

            if (response != null)
            {
                try
                {
                    var token = response.Content;
                    var handler = new JwtSecurityTokenHandler();
                    // ReadToken only decodes the token; a malformed string throws and a token that
                    // is not a JwtSecurityToken fails the cast, and both land in the catch below.
                    var securityToken = (JwtSecurityToken)handler.ReadToken(token);

                    if (securityToken != null &&
                            securityToken.Issuer == "Elmebex Vision" &&
                            securityToken.Claims != null)
                    {
                        // Storing the token through AuthToken also installs the JwtAuthenticator,
                        // so every request sent after this carries it.
                        AuthToken = token;
                        returnValue = AuthResponseCode.Success;

                        // Each known claim type fills one session property; unknown claim types
                        // are ignored, and a claim that is absent leaves the value set earlier by
                        // Login or the constructor.
                        foreach (var info in securityToken.Claims)
                        {
                            switch (info.Type)
                            {
                                case "loginId":
                                    this.UserName = info.Value;
                                    break;
                                case "companyId":
                                    // Numeric and boolean claims are converted from their string
                                    // values; a value that does not convert throws into the catch
                                    // below.
                                    this.UserCompanyId = Convert.ToInt32(info.Value);
                                    break;
                                case "role":
                                    this.UserRole = Convert.ToInt32(info.Value);
                                    break;
                                case "isAdminGroup":
                                    this.IsAdminGroup = Convert.ToBoolean(info.Value);
                                    break;
                                case "mqHost":
                                    this._messagingServerHost = info.Value;
                                    break;
                                case "mqPort":
                                    this.MessagingServerPort = Convert.ToInt32(info.Value);
                                    break;
                                case "mqUsername":
                                    this.MessagingServerUsername = info.Value;
                                    break;
                                case "mqPassword":
                                    this.MessagingServerPassword = info.Value;
                                    break;
                                case "license":
                                    WacsLicense = info.Value;
                                    break;
                                case "maxDoorCount":
                                    MaxDoorCount = Convert.ToInt32(info.Value);
                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }

            return returnValue;
        }

        #endregion

        #region [V3.0] Change Password

        /// <summary>
        /// Sends a PUT to the user resource with the new password and the old one; returns Success
        /// on 200, otherwise the same mapping as a failed login, or FailedWithUnknowResult when no
        /// response object comes back.
        /// </summary>
        public virtual AuthResponseCode ChangePassword(string username, string oldPassword, string newPassword)
        {
            var request = new RestRequest();
            request.Method = Method.PUT;
            var user = new WacsUser();
            user.loginId = username;
            user.password = newPassword;
            // A null or whitespace old password is sent as an empty string, in the same way Login
            // treats its password.
            user.oldPassword = string.IsNullOrWhiteSpace(oldPassword) ? string.Empty : oldPassword;
            request.Resource = user.Uri;
            request.RequestFormat = DataFormat.Json;
            request.AddBody(user);

            // Goes through the untyped Execute, so the JSON error hooks do not run and the status
            // code alone decides the result.
            var response = Execute(request);
            if (response != null)
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return AuthResponseCode.Success;
                }
                else
                {
                    return ParseLoginError(response);
                }
            }
            else return AuthResponseCode.FailedWithUnknowResult;
        }

        #endregion

        #region Client Property

        /// <summary>
        /// Set only in the constructor and used to build BaseUrl.
        /// </summary>
        protected string ApiVersion { get; private set; }

        protected string BaseUrl { get; private set; }

        /// <summary>
        /// Date pattern applied to requests by the asynchronous typed execute methods.
        /// </summary>
        protected string DateFormat { get; set; }

        /// <summary>
        /// Holds the password of the last successful Login; it is cleared at the start of every
        /// Login attempt.
        /// </summary>
        protected string password { get; set; }

        public string UserName { get; protected set; }

        public int UserRole { get; protected set; }

        public int UserCompanyId { get; protected set; }

        /// <summary>
        /// True for any company id other than 0.
        /// </summary>
        public bool IsCompanyAdmin { get { return UserCompanyId != 0; } }

        public bool IsAdminGroup { get; set; }

        public string MessagingServerHost
        {
            get
            {
                if (_messagingServerHost.ToLower().Equals("localhost")
                    || string.IsNullOrWhiteSpace(_messagingServerHost)
                    || _messagingServerHost.Equals("127.0.0.1"))
                {
                    return ServerHost;
                }
                return _messagingServerHost;
            }
        }
        public int MessagingServerPort { get; protected set; }

        public string MessagingServerUsername { get; protected set; }

        public string MessagingServerPassword { get; protected set; }

        public string ServerHost { get; protected set; }

        public int ServerPort { get; protected set; }

        public string WacsLicense { get; protected set; }

        /// <summary>
        /// Parses the license claim text into the enum; when the text is null or names no member,
        /// FreeLicense is returned.
        /// </summary>
        public WacsLicenseType WacsLicenseType
        {
            get
            {
                WacsLicenseType result = WacsLicenseType.FreeLicense;
                if (Enum.TryParse(WacsLicense, out result))
                {
                    return result;
                }
                return WacsLicenseType.FreeLicense;
            }
        }

        public int MaxDoorCount { get; protected set; }

        #endregion

        #region RestClient

        /// <summary>
        /// Setting this keeps the client's authenticator in step: a non-blank token installs a
        /// JwtAuthenticator, while null or whitespace removes authentication from later requests.
        /// </summary>
        public string AuthToken
        {
            get
            {
                return _authToken;
            }
            set
            {
                _authToken = value;
                // The null check covers the case where no client has been created yet.
                if (_client != null)
                {
                    if (!string.IsNullOrWhiteSpace(_authToken))
                    {
                        _client.Authenticator = new JwtAuthenticator(_authToken);
                    }
                    else
                    {
                        _client.Authenticator = null;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the base URL from host, port and scheme, and configures the shared client's
        /// headers, serializer and timeout.
        /// </summary>
        public WacsRestClient(string hostAddress, int port, bool useSecure = true)
        {
            // Session identity starts as not logged in: company -1, role 0, not admin group.
            IsAdminGroup = false;
            UserCompanyId = -1;
            UserRole = 0;

            ServerHost = hostAddress;
            ServerPort = port;

            var secureKey = useSecure ? "https" : "http";

            ApiVersion = "v1";

            BaseUrl = $"{secureKey}://{hostAddress}:{port}/api/{ApiVersion}";
            // Passed to requests by the async typed methods so dates are formatted to this
            // pattern.
            DateFormat = "yyyy-MM-dd HH:mm:ss.S";

            var assembly = Assembly.GetExecutingAssembly();
            if (assembly == null)
            {
                return;
            }

            // The executing assembly's version goes into the User-Agent string below.
            AssemblyName assemblyName = new AssemblyName(assembly.FullName);
            Version version = assemblyName.Version;

            //  build client with unified settings and deserializer as well
            //  mentioned from rest sharp wiki for json deserialization
            //  https://github.com/restsharp/RestSharp/wiki/Deserialization#json

            _client = new RestClient();
            // The agent string is "wacs-net/" followed by this library's version and the .NET
            // runtime version.
            _client.UserAgent = "wacs-net/" + version + " (.NET " + Environment.Version + ")";
            _client.AddDefaultHeader("Accept-charset", "utf-8");
            _client.AddDefaultHeader("Accept", "Application/json");
            // Default headers are added to every request, so JSON is asked for and declared even
            // when a request sets no format.
            _client.AddDefaultHeader("Content-Type", "Application/json");
            // JSON.NET customizing
            _client.UseSerializer(() => new RestSharpCustomSerializer());

            if (useSecure)
            {
                // ServicePointManager is process-wide, so forcing TLS 1.2 here affects every HTTP
                // connection the process opens, not only this client's.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }

            _client.BaseUrl = new Uri(BaseUrl);

            if (_authToken != null)
            {
                _client.Authenticator = new JwtAuthenticator(_authToken);
            }

            // Timeout in milliseconds, about 30.5 seconds, applied to every request that does not
            // set its own; CreateBulk overrides it.
            _client.Timeout = 30500;
        }

        /// <summary>
        /// Raised from the Execute&lt;T&gt; hook whenever a typed synchronous call gets a 401
        /// reply.
        /// </summary>
        public event EventHandler InvalidSession;

        public event EventHandler ReloadData;

        /// <summary>
        /// Runs a request synchronously and returns the deserialized body, or the default of T when
        /// deserialization fails. The hook set here runs before deserialization and decides what
        /// happens on error statuses; the license and alert exceptions it throws are carried on
        /// response.ErrorException and rethrown after the call.
        /// </summary>
        public virtual T Execute<T>(IRestRequest request) where T : new()
        {
            // Assigning the hook replaces any hook the caller set on the request, so the same
            // request object sent through another execute method gets that method's hook instead.
            request.OnBeforeDeserialization = resp =>
            {
                if ((int)resp.StatusCode >= 400)
                {
                    // A 401 raises InvalidSession and then still falls through to the generic
                    // wrapping below, so the caller gets a default result and no exception.
                    if (resp.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        if (this.InvalidSession != null)
                        {
                            this.InvalidSession(this, EventArgs.Empty);
                        }
                    }

                    if (resp.StatusCode == HttpStatusCode.PaymentRequired)
                    {
                        throw new WacsLicenseException(((int)resp.StatusCode).ToString(), resp.StatusCode.ToString());
                    }

                    // A 409 body must be JSON with a "type" field naming a WacsExceptionType
                    // member and a "message" field; these become a WacsAlertException. A body that
                    // fails to parse throws its own exception type, which is not rethrown below.
                    if (resp.StatusCode == HttpStatusCode.Conflict)
                    {
                        var parsed = JObject.Parse(resp.Content);
                        throw new WacsAlertException((WacsExceptionType)Enum.Parse(typeof(WacsExceptionType), parsed.GetValue("type")?.ToString()), parsed.GetValue("message")?.ToString());
                    }

                    // Braces are doubled so String.Format emits literal ones; for example, a raw
                    // body {"code":1} becomes { "WacsException" : {"code":1} }, which the
                    // serializer then reads as the error wrapper instead of as T.
                    var json = "{{ \"WacsException\" : {0} }}";

                    // set json
                    string rawExceptionString =
                    System.Text.Encoding.UTF8.GetString(resp.RawBytes);
                    var jsonStr = String.Format(json, rawExceptionString);
                    // Content is cleared and RawBytes replaced, so deserialization reads the
                    // rewritten bytes rather than the original text.
                    resp.Content = null;
                    resp.RawBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                }
                else
                {
                    // A successful DELETE that answers 204 has no body; the body is replaced with
                    // "true" so that Execute<bool> on a delete returns true instead of false.
                    if (request.Method == Method.DELETE)
                    {
                        if (resp.StatusCode == HttpStatusCode.NoContent)
                        {
                            resp.Content = null;
                            resp.RawBytes = System.Text.Encoding.UTF8.GetBytes(
                            _successIfNoContent.ToString().ToLower());
                        }
                    }
                }
            };

            var response = _client.Execute<T>(request);

            // Only the two exception types thrown by the hook are rethrown; any other transport or
            // deserialization error is swallowed and the method returns response.Data.
            if (response.ErrorException != null)
            {
                var type = response.ErrorException.GetType();
                if (type == typeof(WacsLicenseException) || type == typeof(WacsAlertException))
                {
                    throw response.ErrorException;
                }
            }

            return response.Data;
        }

        /// <summary>
        /// Raw pass-through with no hook: callers read StatusCode and Content themselves, and a
        /// failed connection shows up as status 0, not as an exception.
        /// </summary>
        public virtual IRestResponse Execute(IRestRequest request)
        {
            return _client.Execute(request);
        }

        /// <summary>
        /// Asynchronous typed call whose callback receives only the deserialized data; on an error
        /// status the body is wrapped under "RestException", so the callback gets a default or
        /// empty object, and no event is raised or exception thrown.
        /// </summary>
        public virtual void ExecuteAsync<T>(IRestRequest request, Action<T> callback) where T : new()
        {
            request.OnBeforeDeserialization = resp =>
            {
                if ((int)resp.StatusCode >= 400)
                {
                    var json = "{{ \"RestException\" : {0} }}";

                    // set json
                    string rawExceptionString =
                    System.Text.Encoding.UTF8.GetString(resp.RawBytes);
                    var jsonStr = String.Format(json, rawExceptionString);
                    resp.Content = null;
                    resp.RawBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                }
            };

            // Sets the date pattern on the request; the synchronous Execute<T> does not do this.
            request.DateFormat = DateFormat;

            _client.ExecuteAsync<T>(request, response =>
            {
                // The callback runs on whatever thread RestSharp completes the request on, and
                // never sees the status code.
                callback.Invoke(response.Data);
            });
        }

        /// <summary>
        /// Untyped asynchronous pass-through; the callback gets the full response, including the
        /// status code.
        /// </summary>
        public virtual void ExecuteAsync(IRestRequest request, Action<IRestResponse> callback)
        {
            _client.ExecuteAsync(request, callback);
        }

        /// <summary>
        /// Task-based form of the typed async call, with the same "RestException" wrapping of error
        /// bodies and the same loss of status information.
        /// </summary>
        public virtual async Task<T> ExecuteTaskAsync<T>(IRestRequest request) where T : new()
        {
            request.OnBeforeDeserialization = resp =>
            {
                if ((int)resp.StatusCode >= 400)
                {
                    var json = "{{ \"RestException\" : {0} }}";

                    // set json
                    string rawExceptionString =
                    System.Text.Encoding.UTF8.GetString(resp.RawBytes);
                    var jsonStr = String.Format(json, rawExceptionString);
                    resp.Content = null;
                    resp.RawBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                }
            };

            request.DateFormat = DateFormat;

            return (await _client.ExecuteTaskAsync<T>(request)).Data;
        }

        /// <summary>
        /// Same as the overload above, but the token lets the caller cancel the pending request.
        /// </summary>
        public virtual async Task<T> ExecuteTaskAsync<T>(IRestRequest request, CancellationToken token) where T : new()
        {
            request.OnBeforeDeserialization = resp =>
            {
                if ((int)resp.StatusCode >= 400)
                {
                    var json = "{{ \"RestException\" : {0} }}";

                    // set json
                    string rawExceptionString =
                    System.Text.Encoding.UTF8.GetString(resp.RawBytes);
                    var jsonStr = String.Format(json, rawExceptionString);
                    resp.Content = null;
                    resp.RawBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                }
            };

            request.DateFormat = DateFormat;

            return (await _client.ExecuteTaskAsync<T>(request, token)).Data;
        }
        /// <summary>
        /// Untyped task form; the caller inspects the returned response.
        /// </summary>
        public virtual Task<IRestResponse> ExecuteTaskAsync(IRestRequest request)
        {
            return _client.ExecuteTaskAsync(request);
        }

        /// <summary>
        /// Fetches a resource and writes its raw bytes to path, throwing a WacsException carrying
        /// the numeric and named status when the reply is not 200.
        /// </summary>
        public virtual void DownloadFile(IRestRequest request, string path)
        {
            request.OnBeforeDeserialization = resp =>
            {
                if (resp.StatusCode != HttpStatusCode.OK)
                {
                    throw new WacsException(((int)resp.StatusCode).ToString(), resp.StatusCode.ToString());
                }
            };
            // DownloadData runs no deserialization hook, so the status check is run here.
            var response = _client.Execute(request);
            // The hook is called directly on the response, so its exception reaches the caller
            // before anything is written to the file.
            request.OnBeforeDeserialization(response);
            // SaveAs is the RestSharp byte-array extension that writes the bytes to the given
            // path.
            response.RawBytes.SaveAs(path);
            return;
        }

        /// <summary>
        /// Resolves the request's resource and parameters against the client's base URL, giving the
        /// absolute URI a raw WebRequest can use.
        /// </summary>
        public virtual Uri BuildUri(IRestRequest request)
        {
            return _client.BuildUri(request);
        }
        #endregion

        #region Generic CRUD Task Async

        /// <summary>
        /// Fetches the whole collection at the endpoint named by a throwaway instance's Uri; the
        /// instance is created only to read that property.
        /// </summary>
        public virtual async Task<List<T>> GetAllTaskAsync<T>() where T : WacsBase, new()
        {
            var request = new RestRequest();
            var instance = new T();
            request.Resource = instance.Uri;

            return await ExecuteTaskAsync<List<T>>(request);
        }

        public virtual async Task<List<T>> GetAllTaskAsync<T>(CancellationToken token) where T : WacsBase, new()
        {
            var request = new RestRequest();
            var instance = new T();
            request.Resource = instance.Uri;

            return await ExecuteTaskAsync<List<T>>(request, token);
        }

        #endregion

        #region Generic CRUD Async

        /// <summary>
        /// Callback form of GetAll; failures reach the callback as default or empty data.
        /// </summary>
        public virtual void GetAll<T>(Action<List<T>> callback) where T : WacsBase, new()
        {
            var request = new RestRequest();
            var instance = new T();
            request.Resource = instance.Uri;

            ExecuteAsync<List<T>>(request, response =>
            {
                callback(response);
            });
        }

        /// <summary>
        /// The id is appended to Uri with no separator, so Uri must already end with one; for
        /// example, "system/doors/" and id 7 give "system/doors/7".
        /// </summary>
        public virtual void GetById<T>(int id, Action<T> callback) where T : WacsBase, new()
        {
            var request = new RestRequest();
            var instance = new T();
            request.Resource = $"{instance.Uri}{id}";

            ExecuteAsync<T>(request, response =>
            {
                callback(response);
            });
        }

        /// <summary>
        /// POSTs the object to its collection Uri and passes the server's returned copy to the
        /// callback.
        /// </summary>
        public virtual void Create<T>(T obj, Action<T> callback) where T : WacsBase, new()
        {
            var request = new RestRequest(Method.POST);
            request.Resource = obj.Uri;
            request.RequestFormat = DataFormat.Json;
            request.AddBody(obj);

            ExecuteAsync<T>(request, response =>
            {
                callback(response);
            });
        }

        /// <summary>
        /// PUTs to Uri followed by the object's Key, so the key chooses which record the server
        /// updates.
        /// </summary>
        public virtual void Update<T>(T obj, Action<T> callback) where T : WacsBase, new()
        {
            var request = new RestRequest(Method.PUT);
            request.Resource = $"{obj.Uri}{obj.Key}";
            request.RequestFormat = DataFormat.Json;
            request.AddBody(obj);

            ExecuteAsync<T>(request, response =>
            {
                callback(response);
            });
        }

        /// <summary>
        /// Uses the untyped async call, so the callback gets Success for 200 or 204 and Failed for
        /// any other status, including status 0 when no reply arrives.
        /// </summary>
        public virtual void Delete<T>(int id, Action<DeleteStatus> callback) where T : WacsBase, new()
        {
            var request = new RestRequest(Method.DELETE);
            var instance = new T();
            request.Resource = $"{instance.Uri}{id}";

            ExecuteAsync(request, response =>
            {
                callback(response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.NoContent ? DeleteStatus.Success : DeleteStatus.Failed);
            });
        }

        #endregion

        #region Generic CRUD

        /// <summary>
        /// Synchronous fetch of the collection; errors give null or an empty list, except for the
        /// license and alert exceptions thrown by Execute&lt;T&gt;.
        /// </summary>
        public virtual List<T> GetAll<T>(bool useCache = true) where T : WacsBase, new()
        {
            var request = new RestRequest();
            var instance = new T();
            request.Resource = instance.Uri;

            return Execute<List<T>>(request);
        }

        /// <summary>
        /// Same URI rule as the callback overload: the id is appended directly after Uri.
        /// </summary>
        public virtual T GetById<T>(int id) where T : WacsBase, new()
        {
            var request = new RestRequest();
            var instance = new T();
            request.Resource = $"{instance.Uri}{id}";

            return Execute<T>(request);
        }

        /// <summary>
        /// Returns the object as the server sends it back after creation, which may include fields
        /// the server fills in.
        /// </summary>
        public virtual T Create<T>(T obj) where T : WacsBase, new()
        {
            var request = new RestRequest(Method.POST);
            request.Resource = obj.Uri;
            request.RequestFormat = DataFormat.Json;
            request.AddBody(obj);

            return Execute<T>(request);
        }

        public virtual T Update<T>(T obj) where T : WacsBase, new()
        {
            var request = new RestRequest(Method.PUT);
            request.Resource = $"{obj.Uri}{obj.Key}";
            request.RequestFormat = DataFormat.Json;
            request.AddBody(obj);

            return Execute<T>(request);
        }

        /// <summary>
        /// Both 200 and 204 count as success; any other status, including 0 when no reply arrives,
        /// gives Failed.
        /// </summary>
        public virtual DeleteStatus Delete<T>(int id) where T : WacsBase, new()
        {
            var request = new RestRequest(Method.DELETE);
            var instance = new T();
            request.Resource = $"{instance.Uri}{id}";

            var response = Execute(request);

            return response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.NoContent ?
              DeleteStatus.Success : DeleteStatus.Failed;
        }

        /// <summary>
        /// POSTs the condition dictionary to the type's search URI and returns the matches.
        /// </summary>
        public List<T> Search<T>(Dictionary<string, object> searchConditions) where T : WacsBase, new()
        {
            var request = new RestRequest(Method.POST);
            var instance = new T();
            request.Resource = instance.SearchUri;

            // AddJsonBody creates the body parameter; it is then taken out, its value swapped for
            // Json.NET's serialization of the dictionary, and put back, so the body text comes
            // from Json.NET while the parameter keeps its body type and content type.
            request.AddJsonBody(searchConditions);
            var parameter =
              request.Parameters.First(p => p.Type == ParameterType.RequestBody);
            request.Parameters.Remove(parameter);
            parameter.Value = JsonConvert.SerializeObject(searchConditions);
            request.Parameters.Add(parameter);

            return Execute<List<T>>(request);
        }

        #endregion

        #region Bulk Create/Update

        /// <summary>
        /// Posts the whole list to the type's batch URI in one request; true only on 201 Created,
        /// so a 200 reply counts as failure.
        /// </summary>
        public bool CreateBulk<T>(List<T> objects) where T : WacsBase, ISupportBatchOperations, new()
        {
            var request = new RestRequest(Method.POST);
            var instance = new T();
            request.Resource = $"{instance.BatchUri}";
            request.RequestFormat = DataFormat.Json;
            request.AddBody(objects);
            // A per-request timeout of 120 seconds overrides the client's 30.5 seconds for this
            // call.
            request.Timeout = 120000; // engineer can restore backup file by using WACC Monitor, which takes long time to process.

            var response = Execute(request);

            return response.StatusCode == HttpStatusCode.Created;
        }

        /// <summary>
        /// PUTs the list to the batch URI and sends each entry of updateFieldsAndValues as an HTTP
        /// header named by its key; true only on 200.
        /// </summary>
        public bool UpdateBulk<T>(List<T> objects, Dictionary<string, object> updateFieldsAndValues) where T : WacsBase, ISupportBatchOperations, new()
        {
            var request = new RestRequest(Method.PUT);
            var instance = new T();
            request.Resource = $"{instance.BatchUri}";
            request.RequestFormat = DataFormat.Json;
            request.AddBody(objects);

            foreach (var item in updateFieldsAndValues)
            {
                // Entries with a blank key are skipped, since a header needs a name.
                if (!string.IsNullOrWhiteSpace(item.Key))
                {
                    // The final argument marks the value as already encoded, so RestSharp does not
                    // escape it again.
                    var parameter = new Parameter(item.Key, item.Value, ParameterType.HttpHeader, true);
                    request.Parameters.Add(parameter);
                }
            }

            var response = Execute(request);

            return response.StatusCode == HttpStatusCode.OK;
        }

        /// <summary>
        /// Same header scheme as UpdateBulk, but targets the type's Uri followed by "update/" and
        /// does not require batch support on the type.
        /// </summary>
        public bool UpdateAllAck<T>(List<T> objects, Dictionary<string, object> updateFieldsAndValues) where T : WacsBase, new()
        {
            var request = new RestRequest(Method.PUT);
            var instance = new T();
            request.Resource = instance.Uri + "update/";
            request.RequestFormat = DataFormat.Json;
            request.AddBody(objects);

            foreach (var item in updateFieldsAndValues)
            {
                if (!string.IsNullOrWhiteSpace(item.Key))
                {
                    var parameter = new Parameter(item.Key, item.Value, ParameterType.HttpHeader, true);
                    request.Parameters.Add(parameter);
                }
            }

            var response = Execute(request);

            return response.StatusCode == HttpStatusCode.OK;
        }

        #endregion

        #region Download Backup file of client database

        /// <summary>
        /// Streams the server's backup file to path and returns true when the copy ends; a failure
        /// throws rather than returning false.
        /// </summary>
        public bool DownloadDatabaseBackupFile(string path)
        {
            var request = new RestRequest(Method.GET);
            // The server-side file name is the text after the last backslash; for example,
            // "C:\\bk\\db.bak" gives "db.bak" and resource "system/files/backup/db.bak". With no
            // backslash, LastIndexOf gives -1 and the whole path is used.
            var insertPos = path.LastIndexOf("\\");
            var fileName = path.Substring(insertPos + 1);
            request.Resource = "system/files/backup/" + fileName;

            // A raw WebRequest is used instead of the shared client, so the bearer header is added
            // by hand from AuthToken and the client's timeout and other defaults do not apply.
            var file = System.Net.WebRequest.Create(BuildUri(request).ToString());
            file.Method = "GET";
            file.Headers.Add("Authorization", "Bearer " + AuthToken);
            file.ContentType = "application/json; charset=utf-8";

            int bufferSize = 16384; // 16K
            // A 16 KB buffer is used for both the file stream and the copy loop; the usings
            // dispose the file, the response and its stream in reverse order.
            using (var fileStream = System.IO.File.Create(path, bufferSize))
            using (var resp = file.GetResponse() as System.Net.HttpWebResponse)
            using (var respStream = resp.GetResponseStream())
            {
                var buffer = new byte[bufferSize];
                int read;

                do
                {
                    read = respStream.Read(buffer, 0, bufferSize);
                    // The last Read returns 0, so the final pass writes nothing and the loop then
                    // ends.
                    fileStream.Write(buffer, 0, read);
                } while (read > 0);
            }
            return true;
        }

        #endregion

        #region Upload with restoring client database

        /// <summary>
        /// Uploads the file at path as the multipart field "file" to the restore endpoint; true
        /// only on 200, and false on any other status or a null response.
        /// </summary>
        public bool UploadDatabaseBackupFile(string path)
        {
            var request = new RestRequest(Method.POST);
            request.Resource = "system/files/restore";
            request.AddFile("file", path);
            request.AddHeader("Content-Type", "multipart/form-data");

            IRestResponse response = Execute(request);

            if (response == null || response.StatusCode != HttpStatusCode.OK)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region EventLog Management

        /// <summary>
        /// Asks the server to delete event logs as configured in conf; success is only a 204 reply,
        /// so a 200 counts as failure.
        /// </summary>
        public bool DeleteEventLogManually(EventAutoDelete conf)
        {
            var request = new RestRequest(Method.POST);
            request.Resource = "infra/eventlog/manualdelete";
            request.AddJsonBody(conf);

            IRestResponse response = Execute(request);

            if (response == null || response.StatusCode != HttpStatusCode.NoContent)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes a visitor's visit history; the id goes into the URL segment and is also sent as
        /// the JSON body. True only on 200.
        /// </summary>
        public bool DeleteVisitHistory(int visitorId)
        {
            var request = new RestRequest();
            request.Method = Method.DELETE;
            request.Resource = "apps/vm/visitors/{id}/visits";
            request.AddParameter("id", visitorId, ParameterType.UrlSegment);
            request.AddJsonBody(visitorId);

            IRestResponse response = Execute(request);
            if (response == null || response.StatusCode != HttpStatusCode.OK)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// GETs the same visits path used by DeleteVisitHistory, filling the segment with psnId,
        /// and deserializes the reply as a Visitor.
        /// </summary>
        public Visitor GetVisitorByPsnId(int psnId)
        {
            var request = new RestRequest();
            request.Method = Method.GET;
            request.Resource = "apps/vm/visitors/{id}/visits";
            request.AddParameter("id", psnId, ParameterType.UrlSegment);


            return Execute<Visitor>(request);
        }


        #endregion

        #region GuardTourHistory Management

        /// <summary>
        /// Fetches every guard tour history record; errors give null or an empty list.
        /// </summary>
        public List<GuardTourHistory> GetAllGuardTourHistory()
        {
            var request = new RestRequest();
            request.Method = Method.GET;
            request.Resource = "advanced/guardtourhistory/all";


            return Execute<List<GuardTourHistory>>(request);
        }


        #endregion

        #region LDAP

        /// <summary>
        /// Posts the LDAP settings to their status URI and reads the reply body as an
        /// HttpStatusCode; a null argument or any exception gives InternalServerError.
        /// </summary>
        public HttpStatusCode CheckLDAPStatus(LDAP ldap)
        {
            try
            {
                if (ldap != null)
                {
                    var request = new RestRequest(Method.POST);
                    request.Resource = $"{ldap.StatusUri}";
                    request.RequestFormat = DataFormat.Json;
                    request.AddBody(ldap);

                    return Execute<HttpStatusCode>(request);
                }
            }
            catch (Exception)
            {
                return HttpStatusCode.InternalServerError;
            }
            return HttpStatusCode.InternalServerError;
        }

        /// <summary>
        /// The empty list is replaced by whatever Execute&lt;T&gt; returns, so it survives only
        /// when an exception is thrown; a failed call without an exception can still give null.
        /// </summary>
        public List<LDAPGroup> GetGroupsByLDAPServer()
        {
            var ret = new List<LDAPGroup>();
            try
            {
                var request = new RestRequest(Method.GET);
                request.Resource = "operations/ldap/group";
                request.RequestFormat = DataFormat.Json;

                ret = Execute<List<LDAPGroup>>(request);
            }
            catch (Exception)
            {
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// Triggers an LDAP sync and returns the server's LDAP object, or null when any exception
        /// is thrown.
        /// </summary>
        public LDAP SyncLDAP()
        {
            try
            {
                var request = new RestRequest(Method.GET);
                request.Resource = "operations/ldap/sync";
                request.RequestFormat = DataFormat.Json;

                return Execute<LDAP>(request);
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

        #region GenericEvent

        /// <summary>
        /// Same pattern as the LDAP group fetch: an exception gives an empty list, otherwise the
        /// Execute&lt;T&gt; result is returned as is.
        /// </summary>
        public List<GenericEventRule> GetGenericEventSelect()
        {
            var ret = new List<GenericEventRule>();
            try
            {
                var request = new RestRequest(Method.GET);
                request.Resource = "wave/genericevent/simple";
                request.RequestFormat = DataFormat.Json;

                ret = Execute<List<GenericEventRule>>(request);
            }
            catch (Exception)
            {
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// Sends the rule list in one PUT and returns the server's boolean reply; any exception
        /// gives false.
        /// </summary>
        public bool UpdateWaveId(List<GenericEventRule> genEventRules)
        {
            bool ret = false;
            try
            {
                var request = new RestRequest(Method.PUT);
                request.Resource = "wave/genericevent/mutiplewaruleid";
                request.RequestFormat = DataFormat.Json;
                request.AddBody(genEventRules);

                ret = Execute<bool>(request);
            }
            catch (Exception)
            {
                return false;
            }

            return ret;
        }

        public bool DeleteForceByWaveIds(List<string> ids)
        {
            bool ret = false;
            // Null input becomes an empty list and blank ids are dropped, so only real ids are
            // sent.
            ids = (ids ?? new List<string>()).FindAll(x => !string.IsNullOrWhiteSpace(x));

            // With nothing left to delete there is no request, and the call counts as a success.
            if (ids == null || ids.Count == 0) return true;

            try
            {
                var request = new RestRequest(Method.DELETE);
                request.Resource = "wave/genericevent/deleterulesbywaveruleids";
                request.RequestFormat = DataFormat.Json;
                request.AddBody(ids);

                // A 204 reply to this DELETE is turned into true by the Execute<T> hook, so an
                // empty success body still reports success.
                ret = Execute<bool>(request);
            }
            catch (Exception)
            {
                return false;
            }

            return ret;
        }

        public List<GenericEventCode> GetGenericEventCodeSynced(string id)
        {
            var ret = new List<GenericEventCode>();
            try
            {
                var request = new RestRequest(Method.GET);
                request.Resource = "wave/genericevent/event/synced/";
                // With no parameter type given, RestSharp sends this on a GET as a query string,
                // giving ".../event/synced/?serverWAVEId=" followed by the id.
                request.AddParameter("serverWAVEId", id);
                request.RequestFormat = DataFormat.Json;

                ret = Execute<List<GenericEventCode>>(request);
            }
            catch (Exception)
            {
                return ret;
            }

            return ret;
        }

        #endregion

        #region Not Implemented or User Specific

        public List<Door> GetAuthorizedDoors(UserDoorPermissionType permissionType, bool useCache = true)
        {
            return null;
        }


        public void ReloadCachedData()
        {

        }

        #endregion

        #region WAVE TS API

        /// <summary>
        /// Fetches every soft-trigger rule with its details; errors give null or an empty list.
        /// </summary>
        public virtual List<SoftTriggerEventRule> GetAllSoftTriggerDetail()
        {
            var request = new RestRequest(Method.GET);
            request.Resource = "wave/softtrigger/all";
            request.RequestFormat = DataFormat.Json;
            return Execute<List<SoftTriggerEventRule>>(request);
        }

        /// <summary>
        /// Sends the ids object as the body of a DELETE; true on 200 or 204.
        /// </summary>
        public virtual bool DeleteEventRules(object ids)
        {
            var request = new RestRequest(Method.DELETE);
            request.Resource = "/wave/softtrigger";
            request.RequestFormat = DataFormat.Json;
            request.AddBody(ids);

            IRestResponse response = Execute(request);

            // && binds tighter than ||, so this reads as: null response, or a status that is
            // neither 200 nor 204.
            if (response == null || response.StatusCode != HttpStatusCode.OK &&
                response.StatusCode != HttpStatusCode.NoContent)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Posts a new soft-trigger rule to its Uri and returns the server's copy.
        /// </summary>
        public SoftTriggerEventRule CreateSoftTrigger(SoftTriggerEventRule obj)
        {
            var request = new RestRequest(Method.POST);
            request.Resource = obj.Uri;
            request.RequestFormat = DataFormat.Json;
            request.AddBody(obj);
            return Execute<SoftTriggerEventRule>(request);
        }

        /// <summary>
        /// Replaces the rule mappings with the given content in one PUT; true on 200 or 204, false
        /// on any other status or a null response.
        /// </summary>
        public virtual bool UpdateMapperEventRules(object jsonContent)
        {
            var request = new RestRequest(Method.PUT);
            request.Resource = "/wave/softtrigger/updateAll";
            request.RequestFormat = DataFormat.Json;
            request.AddBody(jsonContent);


            IRestResponse response = Execute(request);

            if (response == null || response.StatusCode != HttpStatusCode.OK &&
                response.StatusCode != HttpStatusCode.NoContent)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike GetAllSoftTriggerDetail, this reads the base soft-trigger resource.
        /// </summary>
        public List<SoftTriggerEventRule> GetAllSoftTrigger()
        {
            var request = new RestRequest(Method.GET);
            request.Resource = "/wave/softtrigger";
            return Execute<List<SoftTriggerEventRule>>(request);
        }

        /// <summary>
        /// paramKey is appended to the path unescaped, so a key containing '/' or '?' changes the
        /// URI.
        /// </summary>
        public virtual List<Model.EventRule.WAVESourceControllerWacs> GetEventRuleByParam(string paramKey)
        {
            var request = new RestRequest(Method.GET);
            request.Resource = "/wave/softtrigger/getRuleByParam/" + paramKey;

            return Execute<List<Model.EventRule.WAVESourceControllerWacs>>(request);
        }

        /// <summary>
        /// Sends the bool as the JSON body and returns the server's boolean reply.
        /// </summary>
        public bool UpdateWAVETSConnectionStatus(bool status)
        {
            var request = new RestRequest(Method.PUT);
            request.Resource = "/wave/configuration/updateStatus";
            request.RequestFormat = DataFormat.Json;
            request.AddBody(status);
            return Execute<bool>(request);
        }

        #endregion

        /// <summary>
        /// Sends every additional setting in one PUT and returns the list the server sends back.
        /// </summary>
        public List<AdditionalSetting> UpdateAdditionalSettings(List<AdditionalSetting> additionalSettings)
        {
            var request = new RestRequest(Method.PUT);
            request.Resource = $"tools/additionalsetting/";
            request.RequestFormat = DataFormat.Json;
            request.AddBody(additionalSettings);

            return Execute<List<AdditionalSetting>>(request);
        }
        #region Extended CRUD API without generics

        //operations/companies/{id}/assets
        public virtual CompanyAssets GetCompanyAssets(int companyId)
        {
            // RestSharp replaces the {id} token with the given value; for example, company 5 gives
            // "operations/companies/5/assets".
            var request = new RestRequest();
            request.Resource = "operations/companies/{id}/assets";
            request.AddParameter("id", companyId, ParameterType.UrlSegment);

            return Execute<CompanyAssets>(request);
        }

        //operations/companies/{id}/assets
        public virtual CompanyAssets SetCompanyAssets(CompanyAssets assets)
        {
            var request = new RestRequest();
            request.Method = Method.PUT;
            request.Resource = "operations/companies/{id}/assets";
            // The segment id comes from the object's companyId, so the body and the URI name the
            // same company.
            request.AddParameter("id", assets.companyId, ParameterType.UrlSegment);
            request.AddJsonBody(assets);

            return Execute<CompanyAssets>(request);
        }
        ////system/sites/{id}/controllers
        public virtual List<Controller> GetControllersBySite(int siteId)
        {
            // Each of the lookups below follows one pattern: a GET whose {id} segment is filled
            // with the argument, with the reply deserialized as a typed list.
            var request = new RestRequest();
            request.Resource = "system/sites/{id}/controllers";
            request.AddParameter("id", siteId, ParameterType.UrlSegment);

            return Execute<List<Controller>>(request);
        }

        ////system/controllers/{id}/ptpcontrollers
        public virtual List<Controller> GetPTPControllersByController(int controllerId)
        {
            var request = new RestRequest();
            request.Resource = "system/controllers/{id}/ptpcontrollers";
            request.AddParameter("id", controllerId, ParameterType.UrlSegment);

            return Execute<List<Controller>>(request);
        }

        ////system/controllers/{id}/boards
        public virtual List<Board> GetBoardsByController(int controllerId)
        {
            var request = new RestRequest();
            request.Resource = "system/controllers/{id}/boards";
            request.AddParameter("id", controllerId, ParameterType.UrlSegment);

            return Execute<List<Board>>(request);
        }

        ////system/controllers/{id}/globaldoors
        public virtual List<Door> GetGlobalDoorsByController(int controllerId)
        {
            var request = new RestRequest();
            request.Resource = "system/controllers/{id}/globaldoors";
            request.AddParameter("id", controllerId, ParameterType.UrlSegment);

            return Execute<List<Door>>(request);
        }

        ////system/controllers/{id}/doors
        public virtual List<Door> GetDoorsByController(int controllerId)
        {
            var request = new RestRequest();
            request.Resource = "system/controllers/{id}/doors";
            request.AddParameter("id", controllerId, ParameterType.UrlSegment);

            return Execute<List<Door>>(request);
        }

        ////system/controllers/{id}/lifts
        public virtual List<Lift> GetLiftsByController(int controllerId)
        {
            var request = new RestRequest();
            request.Resource = "system/controllers/{id}/lifts";
            request.AddParameter("id", controllerId, ParameterType.UrlSegment);

            return Execute<List<Lift>>(request);
        }

        ////system/degradedoptions
        public virtual DegradedModeOption GetDegradedModeByController()
        {
            // No id is sent; the degraded-mode options are read from one fixed resource.
            var request = new RestRequest();
            request.Resource = "system/degradedoptions";

            return Execute<DegradedModeOption>(request);
        }

        /// <summary>
        /// A call with only a permission type binds to this overload, since C# prefers a candidate
        /// that needs no default arguments. It finds the account whose loginId equals UserName,
        /// loads its asset control, and keeps the doors whose asset entry has at least one
        /// permission bit in common with the requested type; for example, a permission of 3 against
        /// a type of 2 gives 3 &amp; 2 = 2, so the door is kept. Returns null when no account or
        /// asset record is found.
        /// </summary>
        public virtual List<Door> GetAuthorizedDoors(UserDoorPermissionType permissionType)
        {
            // Loads every user account and matches by login id, so this costs a full account fetch
            // on each call.
            var account = GetAll<UserAccount>(true).Find(user => user.loginId.Equals(UserName));

            if (account != null)
            {
                var userAssets = GetUserAssets(account.id);
                if (userAssets != null)
                {
                    return GetAll<Door>(true).Where(
                      door => userAssets.doors.Exists(asset => asset.doorId == door.id &&
                        (asset.permission & (int)permissionType) != 0)).ToList();
                }
            }

            return null;
        }

        ////system/controllers/{id}/inputs
        public virtual List<Input> GetInputsByController(int controllerId)
        {
            var request = new RestRequest();
            request.Resource = "system/controllers/{id}/inputs";
            request.AddParameter("id", controllerId, ParameterType.UrlSegment);

            return Execute<List<Input>>(request);
        }

        ////system/controllers/{id}/outputs
        public virtual List<Output> GetOutputsByController(int controllerId)
        {
            var request = new RestRequest();
            request.Resource = "system/controllers/{id}/outputs";
            request.AddParameter("id", controllerId, ParameterType.UrlSegment);

            return Execute<List<Output>>(request);
        }


        ////system/controllers/{id}/iolinks
        public virtual List<IOLink> GetIOLinksByController(int controllerId)
        {
            var request = new RestRequest();
            request.Resource = "system/controllers/{id}/iolinks";
            request.AddParameter("id", controllerId, ParameterType.UrlSegment);

            return Execute<List<IOLink>>(request);
        }

        ////system/controllers/{id}/cards
        public virtual List<CardHolderCard> GetCardsByController(int controllerId)
        {
            var request = new RestRequest();
            request.Resource = "system/controllers/{id}/cards";
            request.AddParameter("id", controllerId, ParameterType.UrlSegment);

            return Execute<List<CardHolderCard>>(request);
        }

        ////system/controllers/{id}/bioreaders
        public virtual List<Board> GetBioReadersByController(int controllerId)
        {
            var request = new RestRequest();
            request.Resource = "system/controllers/{id}/bioreaders";
            request.AddParameter("id", controllerId, ParameterType.UrlSegment);

            return Execute<List<Board>>(request);
        }

        ////system/controllers/{id}/iolinks/firegroups
        public virtual List<FireGroup> GetFireGroupsByController(int controllerId)
        {
            var request = new RestRequest();
            request.Resource = "system/controllers/{id}/iolinks/firegroups";
            request.AddParameter("id", controllerId, ParameterType.UrlSegment);

            return Execute<List<FireGroup>>(request);
        }

        ////system/controllers/{id}/iolinks/interlocks
        public virtual List<Interlock> GetInterlocksByController(int controllerId)
        {
            var request = new RestRequest();
            request.Resource = "system/controllers/{id}/iolinks/interlocks";
            request.AddParameter("id", controllerId, ParameterType.UrlSegment);

            return Execute<List<Interlock>>(request);
        }

        //system/boards/{id}/inputs
        public virtual List<Input> GetInputsByBoard(int boardId)
        {
            var request = new RestRequest();
            request.Resource = "system/boards/{id}/inputs";
            request.AddParameter("id", boardId, ParameterType.UrlSegment);

            return Execute<List<Input>>(request);
        }

        //system/boards/{id}/outputs
        public virtual List<Output> GetOutputsByBoard(int boardId)
        {
            var request = new RestRequest();
            request.Resource = "system/boards/{id}/outputs";
            request.AddParameter("id", boardId, ParameterType.UrlSegment);

            return Execute<List<Output>>(request);
        }

        //system/users/{id}/assetcontrol
        public virtual UserAssetControl GetUserAssets(int userId)
        {
            // The {id} segment is the user account id, as passed in from GetAuthorizedDoors.
            var request = new RestRequest();
            request.Resource = "system/users/{id}/assetcontrol";
            request.AddParameter("id", userId, ParameterType.UrlSegment);

            return Execute<UserAssetControl>(request);
        }

        //system/users/{id}/assetcontrol
        public virtual UserAssetControl SetUserAssets(UserAssetControl assets)
        {
            var request = new RestRequest();
            request.Method = Method.PUT;
            request.Resource = "system/users/{id}/assetcontrol";
            // The URI id is taken from assets.id, so it must hold the user's id before the call.
            request.AddParameter("id", assets.id, ParameterType.UrlSegment);
            request.AddJsonBody(assets);

            return Execute<UserAssetControl>(request);
        }

        //system/boards/{boardId}/outputs/{id}
        public virtual Output UpdateOutput(Output op)
        {
            var request = new RestRequest();
            request.Method = Method.PUT;
            // Both segments come from the output itself; for example, board 2 and output 9 give
            // "system/boards/2/outputs/9".
            request.Resource = "system/boards/{boardId}/outputs/{id}";
            request.AddParameter("boardId", op.boardId, ParameterType.UrlSegment);
            request.AddParameter("id", op.id, ParameterType.UrlSegment);
            request.AddJsonBody(op);

            return Execute<Output>(request);
        }

        //system/boards/{boardId}/inputs/{id}
        public virtual Input UpdateInput(Input ip)
        {
            var request = new RestRequest();
            request.Method = Method.PUT;
            // Same two-segment pattern as UpdateOutput, using the input's boardId and id.
            request.Resource = "system/boards/{boardId}/inputs/{id}";
            request.AddParameter("boardId", ip.boardId, ParameterType.UrlSegment);
            request.AddParameter("id", ip.id, ParameterType.UrlSegment);
            request.AddJsonBody(ip);

            return Execute<Input>(request);
        }
        #endregion
    }

    #endregion
}
