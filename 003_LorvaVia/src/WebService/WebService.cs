/*
 * Wraps a JSON web API for a mobile app behind one generic request pipeline. Each public Ws*
 * method builds a URL with UrlFullMerge and a JSON body, then calls LoadData. LoadData checks
 * connectivity, opens an HttpClient over a platform handler that pins the server's public key, and
 * sends through SendHttpRequest. It retries once on 401, deserializes JSON or XML into a
 * BaseResult subtype, and reports failures through result codes, App Center crash tracking and an
 * optional alert on the main page. File upload uses a separate multipart path that returns the raw
 * response text.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Diagnostics;
using System.Text;
using System.Xml.Serialization;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorvaVia.DependencyService;
using LorvaVia.Model;
using LorvaVia.Model.DtoModel;
using LorvaVia.Model.DtoModel.Reklamace;
using LorvaVia.Model.Responses;
using LorvaVia.View;

namespace LorvaVia.WebService
{
    /// <summary>
    /// Every request goes through LoadData and gets a fresh HttpClient, so the Authorization header
    /// set in SendHttpRequest lasts only for that call and its one retry.
    /// </summary>
    public class WebService
    {
        IHttpClient httpClient;

        #region API METHODS

        /// <summary>
        /// Loads data from the given URL using GET without a token
        /// </summary>
        /// <typeparam name="T">T</typeparam>
        /// <param name="url">URL</param>
        private async Task<T> GetData<T>(string url)
            where T : BaseResult, new()
        {
            // An empty token makes SendHttpRequest skip the Authorization header, so this overload
            // sends an anonymous GET.
            return await LoadData<T>(RequestType.GET, url, string.Empty, null);
        }
        /// <summary>
        /// Loads data from the given URL using GET with a token
        /// </summary>
        /// <typeparam name="T">T</typeparam>
        /// <param name="url">URL</param>
        /// <param name="token">Token</param>
        private async Task<T> GetData<T>(string url, string token)
            where T : BaseResult, new()
        {
            // A non-empty token is sent as a Bearer header. The other LoadData defaults apply:
            // JSON body is unused for GET, the error title falls back to ErrorCommunication, and
            // error alerts are shown.
            return await LoadData<T>(RequestType.GET, url, token, null);
        }

        /// <summary>
        /// Sends a request to the web service and processes the response
        /// </summary>
        /// <typeparam name="T">T</typeparam>
        /// <param name="requestType">Request type</param>
        /// <param name="urlFull">Full url</param>
        /// <param name="token">Token</param>
        /// <param name="jsonObject">JSON Object</param>
        /// <param name="errorTitle">Error-title</param>
        /// <param name="showErrorMessages">Show Error Messages</param>
        /// <param name="needJObject">Need JObject</param>
        /// <param name="jsonString">JSON-String</param>
        public async Task<T> LoadData<T>(RequestType requestType, string urlFull, string token, JObject jsonObject,
            string errorTitle = null, bool showErrorMessages = true, bool needJObject = true, string jsonString = null)
            where T : BaseResult, new()
        {

            Stopwatch sw = new Stopwatch();
            sw.Start();

            // Stays 0 when no HTTP response arrives (no connectivity or an exception), so the
            // status check after the try block cannot fire in those cases.
            int errorCode = 0;

            // Created up front so every exit path returns a non-null result. Failure paths only
            // set its code and message; a successful JSON or XML parse replaces it entirely.
            T responseObject = new T();
            try
            {
                // Without an Internet connection, no request is sent and the result carries
                // NoConnection.
                ErrorCode errorCodeResult = IsServerAvailable();
                if (errorCodeResult != ErrorCode.Ok)
                {
                    responseObject.SetResultCode(errorCodeResult);
                }
                else
                {
                    // The handler comes from the platform dependency service. The validation
                    // callback is reassigned on each call, so the pin below always applies to this
                    // handler.
                    HttpClientHandler androidClientHandler = Microsoft.Maui.Controls.DependencyService.Get<IHttpClient>().GetHttpClientHandler();

                    // The certificate is accepted only when its public key string matches the
                    // stored key after spaces are removed and letters are uppercased. The usual
                    // chain and name checks in errors are not consulted, and a null certificate
                    // yields null, which never matches.
                    androidClientHandler.ServerCertificateCustomValidationCallback = (message, cert, chain, errors) => {
                        return ServerPublicKey.Replace(" ", "").ToUpper() == cert?.GetPublicKeyString();
                    };

                    using (HttpClient client = new HttpClient(androidClientHandler))
                    {
                        CancellationTokenSource cancellationSource = new CancellationTokenSource();

                        //WS request
                        HttpResponseMessage response = await SendHttpRequest(requestType, token, jsonObject, cancellationSource, urlFull, client, needJObject, jsonString);

                        // This records the status of the first attempt. If the retry below
                        // succeeds, errorCode still holds 401, which matters only for the
                        // greater-than-500 title check.
                        errorCode = (int)response.StatusCode;
                        if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // Sends the same request again with the stored access token. The same
                            // client is reused and the header is replaced, because SendHttpRequest
                            // sets DefaultRequestHeaders whenever the token is not empty.
                            response = await SendHttpRequest(requestType, App.Users.tokens.accessToken, jsonObject, cancellationSource, urlFull, client, needJObject, jsonString);
                        }

                        //If response details are available in success response then check it
                        if (response != null && response.IsSuccessStatusCode)
                        {
                            // Non-success responses skip this branch, so the result keeps whatever
                            // code and message new T() gave it.
                            string content = await response.Content.ReadAsStringAsync();

                            // A response without a Content-Type header throws here. The catch
                            // below turns that into ErrorCode.General with the exception message.
                            string responseMediaType = response.Content.Headers.ContentType.MediaType.ToLower();

                            // Matching is done with a substring test on the lowercased media type,
                            // so application/json and text/json both take the JSON path. Unlike
                            // the XML path, JSON gets no Default-to-Ok mapping, so the result code
                            // is whatever the payload contains.
                            if (responseMediaType.Contains("json"))
                            {
                                //Process JSON response
                                responseObject = JsonConvert.DeserializeObject<T>(content);
                            }
                            else if (responseMediaType.Contains("xml"))
                            {

                                //Process XML response
                                using (TextReader stringReader = new StringReader(content))
                                {
                                    // XmlSerializer needs T to be serializable with a public
                                    // parameterless constructor; the new() constraint on T
                                    // guarantees the constructor.
                                    var serializer = new XmlSerializer(typeof(T));
                                    responseObject = (T)serializer.Deserialize(stringReader);
                                }

                                // XML payloads that carry no result code are treated as success,
                                // so a valid XML body without a status reads as Ok.
                                if (responseObject.resultCode == ErrorCode.Default)
                                {
                                    responseObject.SetResultCode(ErrorCode.Ok);
                                }

                            }
                            else if (responseMediaType.Contains("html"))
                            {
                                // An HTML body on a 2xx status is taken as a maintenance page
                                // rather than API data. Any other media type leaves the fresh new
                                // T() result unchanged.
                                responseObject.SetResultCode(ErrorCode.ServerMaintenance);
                            }
                        }

                        if (response != null)
                        {
                            response.Dispose();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The check uses the exact type, so only a TaskCanceledException itself maps to
                // TaskCanceled. Any other exception, including other cancellation types, becomes
                // General with the exception text appended.
                if(typeof(TaskCanceledException) == e.GetType())
                {
                    responseObject.SetResultCode(ErrorCode.TaskCanceled);
                }
                else
                {
                    responseObject.SetResultCode(ErrorCode.General);
                    responseObject.AppendMessage(e.Message);
                }
                //TRACKING
                Crashes.TrackError(e);
            }

            sw.Stop();

            // The caller's title is replaced when the first status was above 500 or no title was
            // given. For example, 503 with the Notification title shows ErrorCommunication, while
            // exactly 500 keeps the caller's title.
            if ( errorCode > 500 || String.IsNullOrEmpty(errorTitle))
            {
                errorTitle = Properties.Resources.ErrorCommunication;
            }

            if (responseObject.resultCode != ErrorCode.Ok && showErrorMessages)
            {
                // Two specific server messages are matched exactly and returned without an alert.
                // Any change in wording or whitespace will show them again.
                if (responseObject.resultMessage.Equals("id_request je null !") || responseObject.resultMessage.Equals("WSO2 ERROR: Unknown error"))
                {
                    return responseObject;
                }

                // The alert is queued on the UI dispatcher and not awaited, so the method returns
                // before the dialog closes. This relies on Application.Current.MainPage being a
                // MainPage, or the cast throws on the UI thread.
                Application.Current.Dispatcher.Dispatch(async () =>
                {
                    await ((MainPage)Application.Current.MainPage).DisplayAlert(errorTitle, responseObject.resultMessage);
                });
            }

            return responseObject;
        }

        /// <summary>
        /// Only read by the certificate callback in LoadData, where it is compared after spaces are
        /// stripped and letters are uppercased. Its formatting can change freely as long as that
        /// normalized form still equals the certificate's public key string.
        /// </summary>
        private const string ServerPublicKey = "30 82 01 0a 02 82 01 01 00 fa 7d 84 fd 0e 2f 94 e1 36 e6 af 43 ed 6c e8 c2 5a d0 f9 4a 05 30 99 6d 44 3a 64 c9 39 12 30 6b 05 34 02 a5 a4 f8 77 63 96 ea 8b 32 49 c2 bd 9c 39 38 28 f7 40 08 8f ac 92 43 c9 1e 41 03 f9 f9 13 64 1b 55 67 82 9d 2f 8f 51 cd cd 4a 68 fd f4 73 3e b3 89 9b 61 83 dc 9c d2 e3 eb 1c 64 ed 21 b5 e9 8e e5 ed 77 4c 7d 0d ba c7 68 08 53 fc 62 c5 d3 64 e4 a1 ac 32 9a 1c 60 39 e9 42 6c 2b 48 7f df c0 c6 e7 3e 7c a1 ca e2 f0 bb 10 9f 1a e6 59 35 4b c8 f6 e0 0e e4 1f 0e 78 aa 28 79 d9 16 d5 d0 59 ed 93 de c0 08 f3 e0 cf e4 09 06 a7 69 8d e2 bb 3c 7f f6 23 c9 f4 9d ae 40 cf 3f f1 79 d8 d4 3a f4 01 80 26 94 0e c8 04 05 62 62 91 74 7e 8c 74 c6 18 33 36 af 44 c2 44 83 e6 45 c6 06 bf 1c 97 f8 ce 86 80 3f 5b cd 45 9e c1 0c 07 4d 66 8b 6c 2e 99 e0 2e 6b 78 e6 f9 7b 88 93 a2 b3 02 03 01 00 01";

        /// <summary>
        /// Sends HTTP request
        /// </summary>
        /// <param name="requestType">Request type</param>
        /// <param name="token">Token</param>
        /// <param name="jsonObject">JSON Object</param>
        /// <param name="cancellationSource">Cancellation source</param>
        /// <param name="urlFull">Full url</param>
        /// <param name="client">HTTP client</param>
        static async Task<HttpResponseMessage> SendHttpRequest(RequestType requestType, string token, JObject jsonObject,
            CancellationTokenSource cancellationSource, string urlFull, HttpClient client, bool needJObject = true, string jsonString = null)
        {
            // Only the empty string skips the header, so callers send "" or string.Empty for
            // anonymous endpoints. Any other token, null included, takes the header path.
            if (!string.Equals(token, string.Empty))
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }

            HttpResponseMessage response = null;
            //WS request
            if (requestType.Equals(RequestType.GET))
            {
                // ConfigureAwait(false) lets the rest of this method run off the UI context.
                // LoadData's own awaits do not use it, so LoadData resumes on its original
                // context.
                response = await client.GetAsync(urlFull, cancellationSource.Token)
                    .ConfigureAwait(false);
            }
            else if (requestType.Equals(RequestType.POST))
            {
                //Adds json content to http request
                string mediaTypeToSend = "application/json";

                // With needJObject true the body is jsonObject.ToString(); otherwise it is the
                // caller's raw jsonString. WsReklamace uses the raw path to post a JSON string it
                // already has.
                response = await client.PostAsync(urlFull,
                     new StringContent(needJObject ? jsonObject.ToString() : jsonString, Encoding.UTF8, mediaTypeToSend), cancellationSource.Token)
                    .ConfigureAwait(false);
            }

            // Returns null only for a request type other than GET or POST; LoadData null-checks
            // the response before reading it.
            return response;
        }

        /// <summary>
        /// Posts one file as multipart form data with a session cookie and returns the response
        /// body as text, whatever the status. It uses a default HttpClient rather than the handler
        /// from LoadData, and skips the connectivity check, result codes and alerts.
        /// </summary>
        static async Task<string> SendHttpRequestWithFormDataContent(string key, string path, string urlFull, string formsession)
        {
            using (var client = new HttpClient())
            {
                using (var content = new MultipartFormDataContent())
                {
                    var fileStream = System.IO.File.OpenRead(path);
                    var fileName = System.IO.Path.GetFileName(path);

                    var fileContent = new StreamContent(fileStream);

                    // The key becomes the form field name and the file name is taken from the
                    // path, so "file" with "/tmp/a.pdf" sends field file with filename a.pdf.
                    content.Add(fileContent, key, fileName);

                    // The cookie is added to the content headers, not the request headers, under
                    // the name formssession with the value from the caller.
                    content.Headers.Add("Cookie", "formssession=" + formsession);

                    using (var message = await client.PostAsync(urlFull, content))
                    {
                        return await message.Content.ReadAsStringAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether internet access is available
        /// </summary>
        ErrorCode IsServerAvailable()
        {
            // Only full Internet access passes; states such as ConstrainedInternet, Local or None
            // all give NoConnection.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                return ErrorCode.NoConnection;
            }
            return ErrorCode.Ok;
        }

        /// <summary>
        /// Joins the server URL and the service URL.
        /// </summary>
        private string UrlFullMerge(string serverUrl, string serviceUrl)
        {
            return string.Format("{0}/{1}", serverUrl, serviceUrl);
        }

        /// <summary>
        /// Posts login, device name and device UID anonymously (empty token) and returns the
        /// generic ResponseVysledek result.
        /// </summary>
        public async Task<ResponseVysledek> WsAuthorization(string userName, string deviceName, string deviceId)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/auth/mobile");

            JObject jObject = new JObject
            {
                { "login", userName },
                { "nazev", deviceName },
                { "uid", deviceId }
            };

            return await LoadData<ResponseVysledek>(RequestType.POST, urlFull, "", jObject);
        }

        /// <summary>
        /// Same anonymous device registration, but with a code instead of a login; the response is
        /// read as DeviceTokenModel.
        /// </summary>
        public async Task<DeviceTokenModel> WsRegisterDeviceWithCode(string code, string nazevZarizeni, string uidZarizeni)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/auth/mobile2");

            JObject jObject = new JObject
            {
                { "kod", code },
                { "nazev", nazevZarizeni },
                { "uid", uidZarizeni },
            };

            return await LoadData<DeviceTokenModel>(RequestType.POST, urlFull, "", jObject);
        }

        /// <summary>
        /// Sends credentials anonymously; the returned LoginModel is where the caller gets its
        /// tokens.
        /// </summary>
        public async Task<LoginModel> WsLogin(string userName, string userPass, string deviceId)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/auth/login");

            JObject jObject = new JObject
            {
                { "userName", userName },
                { "heslo", userPass },
                { "deviceId", deviceId }
            };

            return await LoadData<LoginModel>(RequestType.POST, urlFull, "", jObject);
        }

        /// <summary>
        /// Logs in with a pairing token instead of a password. The request shape and anonymous send
        /// match WsLogin, and it targets the login2 endpoint.
        /// </summary>
        public async Task<LoginModel> WsLoginWithPairToken(string deviceUid, string pairToken)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/auth/login2");

            JObject jObject = new JObject
            {
                { "loginToken", pairToken },
                { "deviceId", deviceUid }
            };

            return await LoadData<LoginModel>(RequestType.POST, urlFull, "", jObject);
        }

        public async Task<ReklamaceUrlModel> WsReklamace(string reklamaceJson)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/reklamace/nova");

            // Passes needJObject false so SendHttpRequest posts reklamaceJson verbatim; jsonObject
            // is null here and is never read.
            return await LoadData<ReklamaceUrlModel>(RequestType.POST, urlFull, "", null, null, true, false,reklamaceJson);
        }

        /// <summary>
        /// Posts the refresh token without a Bearer header, so if the server answers 401,
        /// LoadData's retry sends it again with the current access token.
        /// </summary>
        private async Task<AuthToken> WsRefresh(string refreshToken)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/auth/refresh");

            JObject jObject = new JObject
            {
                { "refreshToken", refreshToken}
            };
            return await LoadData<AuthToken>(RequestType.POST, urlFull, "", jObject);
        }

        public async Task<ResponseVysledek> WsChangePassword(string newPassHash, string oldPassHash)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/auth/heslo/zmena");

            JObject jObject = new JObject
            {
                {"aktualniHeslo", oldPassHash},
                {"noveHeslo", newPassHash}
            };
            // The request carries the current access token. The server gets both password values
            // as supplied, and no hashing happens in this method.
            return await LoadData<ResponseVysledek>(RequestType.POST, urlFull, App.Users.tokens.accessToken,
                jObject);
        }

        public async Task<VyuctovaniOsvc> WsVyuctovani(int idZastup, int rok, bool showErrorMessages = true)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl() , "ipp-platform-web/osvc/vyuctovani");

            var jObject = new JObject
            {
                {"idZastup", idZastup},
                {"rok", rok}
            };

            // Uses the Notification title for alerts unless the status is above 500. Callers can
            // pass showErrorMessages false to load quietly.
            return await LoadData<VyuctovaniOsvc>(RequestType.POST, urlFull, App.Users.tokens.accessToken, jObject,
                Properties.Resources.Notification, showErrorMessages);
        }

        public async Task<PrehledPlateb> WsPrehledPlateb(int idZastup, DateTime datumOd, DateTime datumDo, bool showErrorMessages = true)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/uhrady/prehled");

            var jObject = new JObject
            {
                {"idZastup", idZastup},
                {"datumOd", datumOd.ToString("yyyy-MM-dd") },
                {"datumDo", datumDo.ToString("yyyy-MM-dd") }
            };

            return await LoadData<PrehledPlateb>(RequestType.POST, urlFull, App.Users.tokens.accessToken, jObject,
                Properties.Resources.Notification, showErrorMessages);
        }

        public async Task<PojistneDoby> WsPrehledPojistnychDob(int idZastup, bool showErrorMessages = true)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/pojdoby/seznam");

            var jObject = new JObject
            {
                {"idZastup", idZastup}
            };

            // Passes a null title, so any alert uses ErrorCommunication instead of Notification.
            return await LoadData<PojistneDoby>(RequestType.POST, urlFull, App.Users.tokens.accessToken, jObject, null, showErrorMessages);
        }

        public async Task<ResponseVysledek> WsPrihlaskaPojistence(string idZarizeni, PrihlaskaPojistence prihlaska)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/pojistenec/prihlaska");

            var jObject = new JObject
            {
                {"idZarizeni", idZarizeni},
                {"prihlaskaPojistence", JObject.Parse(JsonConvert.SerializeObject(prihlaska))}
            };

            // Sent with an empty token, so no Authorization header; it relies on the device ID in
            // the body.
            return await LoadData<ResponseVysledek>(RequestType.POST, urlFull, "", jObject);

        }

        public async Task<PrukazPojistence> WsPrukazPojistence(int idZastup)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/pojistenec/prukaz");

            var jObject = new JObject
            {
                { "idZastup", idZastup }
            };

            // Uses all LoadData defaults, so failures always show an alert with the
            // ErrorCommunication title.
            return await LoadData<PrukazPojistence>(RequestType.POST, urlFull, App.Users.tokens.accessToken, jObject);

        }

        public async Task<OsobniUcet> WsOsobniUcet(int idZastup, DateTime datumOd, DateTime datumDo)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/pojistenec/ucet");

            var jObject = new JObject
            {
                {"idZastup", idZastup},
                {"datumOd", datumOd.ToString("yyyy-MM-dd") },
                {"datumDo", datumDo.ToString("yyyy-MM-dd") }
            };

            // Uses the same date format as WsPrehledPlateb but with default alert behaviour and
            // title.
            return await LoadData<OsobniUcet>(RequestType.POST, urlFull, App.Users.tokens.accessToken,
                jObject);

        }

        public async Task<FormulareList> WsFormulare(int idZastup, bool showErrorMessages = true)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/formular/seznam");

            var jObject = new JObject
            {
                {"idZastup", idZastup}
            };

            return await LoadData<FormulareList>(RequestType.POST, urlFull, App.Users.tokens.accessToken, jObject,
                Properties.Resources.Notification, showErrorMessages);
        }

        public async Task<FormulareList> WsFormulareBezPrihlaseni(bool showErrorMessages = true)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/formular/seznam");

            var jObject = new JObject
            {
            };

            // Posts an empty object, so the body is "{}", to the same endpoint as WsFormulare,
            // without a token or idZastup.
            return await LoadData<FormulareList>(RequestType.POST, urlFull, string.Empty, jObject,
                Properties.Resources.Notification, showErrorMessages);
        }

        public async Task<SchrankaList> WsSchrankaSeznam(int idZastup, bool showErrorMessages = true)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/schrankaApi/seznam");

            var jObject = new JObject
            {
                {"idZastup", idZastup}
            };

            // Lists mailbox entries for one representation ID with the access token. Titles and
            // alert control work as in WsFormulare.
            return await LoadData<SchrankaList>(RequestType.POST, urlFull, App.Users.tokens.accessToken, jObject,
                Properties.Resources.Notification, showErrorMessages);
        }

        public async Task<SchrankaDetailList> WsSchrankaDetail(int idSchranka, int idZastup, bool showErrorMessages = true)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/schrankaApi/detail");

            var jObject = new JObject
            {
                {"idZastup", idZastup},
                {"idSchranka", idSchranka}
            };

            // The body holds both the mailbox item and the representation ID; the server response
            // is read as a list of detail records.
            return await LoadData<SchrankaDetailList>(RequestType.POST, urlFull, App.Users.tokens.accessToken, jObject,
                Properties.Resources.Notification, showErrorMessages);
        }

        public async Task<SchrankaDokumentModel> WsSchrankaDokument(int idDokument, int idZastup, bool showErrorMessages = true)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/schrankaApi/dokument");

            var jObject = new JObject
            {
                {"idZastup", idZastup },
                {"idDokument", idDokument }
            };

            // Retrieves one document by ID for the given representation; the result type is
            // SchrankaDokumentModel.
            return await LoadData<SchrankaDokumentModel>(RequestType.POST, urlFull, App.Users.tokens.accessToken, jObject,
                Properties.Resources.Notification, showErrorMessages);
        }

        public async Task<ZakladniUdajeModel> WsZakladniUdaje(int idZastup, bool showErrorMessages = true)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/info/zaklad");

            var jObject = new JObject
            {
                {"idZastup", idZastup}
            };

            // Same request shape as the other idZastup lookups, posted to the info/zaklad
            // endpoint.
            return await LoadData<ZakladniUdajeModel>(RequestType.POST, urlFull, App.Users.tokens.accessToken, jObject, Properties.Resources.Notification, showErrorMessages);
        }

        public async Task<DluhModel> WsDluh(int idZastup, bool showErrorMessages = true)
        {
            string urlFull = UrlFullMerge(App.InMemory.GetServiceUrl(), "ipp-platform-web/info/dluh");

            var jObject = new JObject
            {
                {"idZastup", idZastup}
            };

            // Same shape again, posted to info/dluh, with the response read as DluhModel.
            return await LoadData<DluhModel>(RequestType.POST, urlFull, App.Users.tokens.accessToken, jObject, Properties.Resources.Notification, showErrorMessages);
        }

        public async Task<string> WsNahratDocasnySoubor(string path, string urlHost, string formsession)
        {
            // Builds the URL from the caller's host instead of the configured service URL, then
            // uploads through the multipart path with the form field name file.
            string urlFull = UrlFullMerge(urlHost, "Portal/FormularePojistenec/NahratDocasnySoubor");

            return await SendHttpRequestWithFormDataContent("file", path, urlFull, formsession);
        }

        /// <summary>
        /// Rest Api request type
        /// </summary>
        public enum RequestType
        {
            /// <summary>
            /// GET
            /// </summary>
            GET = 0,
            /// <summary>
            /// POST
            /// </summary>
            POST = 1,
        }

        #endregion
    }
}
