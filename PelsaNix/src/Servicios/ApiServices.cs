/*
 * Talks to a REST API at Settings.ApiUrl, sending every request as an HTTP GET through one shared
 * HttpClient and reading the JSON replies with Newtonsoft.Json as strings, booleans or model
 * lists. The constructor builds that client from stored settings. A logged-in user with a stored
 * credential gets a Basic header, and a visitor gets a client with no header. LoginAsync replaces
 * the client and saves the new credentials in Settings, so later calls on the same instance send
 * them. The other methods build a path from their arguments, log any exception as a debug line and
 * return a default instead of throwing.
 */
using PelsaNix.Helpers;
using PelsaNix.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PelsaNix.Servicios
{
    public class ApiServices : IApiServices
    {
        #region Variable
        /// <summary>
        /// Shared by all request methods. It is assigned only in the constructor branches or in
        /// LoginAsync.
        /// </summary>
        private HttpClient client { get; set; }
        /// <summary>
        /// Reset to an empty list at the start of each GetCalendarioAsync call, so a failed fetch
        /// leaves it empty rather than holding older data.
        /// </summary>
        public List<CalendarioModel> Calendario { get; private set; }
        public List<NotificacionesModel> Notificaciones { get; private set; }
        /// <summary>
        /// Starts empty and is only overwritten on a successful fetch, so after a failure it still
        /// holds the previous result, unlike Calendario and Notificaciones.
        /// </summary>
        public List<ContactosModel> Contactos { get; private set; } = new List<ContactosModel>();
        public List<NoticiasModel> Noticias { get; private set; } = new List<NoticiasModel>();
        private readonly UserModel _user = new UserModel();
        /// <summary>
        /// Read once when the instance is created; a later change to Settings.ApiUrl does not reach
        /// this instance.
        /// </summary>
        private readonly string URL = Settings.ApiUrl;
        #endregion Variable

        public ApiServices()
        {
            if (Settings.IsLoggedIn)
            {
                if (Settings.BasicAuth != string.Empty)
                {
                    string authData = Settings.BasicAuth;
                    // Settings.BasicAuth holds the raw "user:password" text saved by LoginAsync,
                    // so it is encoded here exactly as LoginAsync encodes it.
                    string authHeaderValue = Convert.ToBase64String(Encoding.UTF8.GetBytes(authData));
                    client = new HttpClient();
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authHeaderValue);
                }
            }

            // Checked after the login branch, so if both flags are set the visitor client without
            // a header replaces the authenticated one.
            if (Settings.IsVisitor)
            {
                client = new HttpClient();
            }

        }

        #region Metodos
        /// <summary>
        /// Returns "no" for a 401 reply and the server's JSON string on success. Any other status
        /// makes EnsureSuccessStatusCode throw, and that exception is caught, so the result is "".
        /// </summary>
        public async Task<string> LoginAsync(string UserName, string password)
        {
            string resp = "";

            var uri = new Uri(string.Format(URL + "/login", string.Empty));
            string authData = string.Format("{0}:{1}", UserName, password);
            string authHeaderValue = Convert.ToBase64String(Encoding.UTF8.GetBytes(authData));
            var authHeader = new AuthenticationHeaderValue("Basic", authHeaderValue);

            // Stored before the request is sent, so the pair is kept even when the server rejects
            // it, and a later ApiServices constructor will reuse it.
            Settings.BasicAuth = authData;

            // Replaces any earlier client, so every later call on this instance carries these
            // credentials.
            client = new HttpClient();

            client.DefaultRequestHeaders.Authorization = authHeader;
            // The task is not awaited here. Reading response.Result inside the try blocks until
            // the request completes, and any failure is raised there and caught below.
            var response = client.GetAsync(uri);

            try
            {
                if (response.Result.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    resp = "no";
                }
                else
                {
                    response.Result.EnsureSuccessStatusCode();
                    var content = await response.Result.Content.ReadAsStringAsync();
                    // The body must be a JSON string literal; a body of "ok" in quotes comes back
                    // as ok, while a non-string body throws and leaves resp as "".
                    resp = JsonConvert.DeserializeObject<string>(content);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("ERROR {0}", ex.Message);
            }

            return resp;
        }
        /// <summary>
        /// Returns the JSON string from /login/{username}, or "" when the status is not a success
        /// or the call throws.
        /// </summary>
        public async Task<string> GetNameUsuarioAsync(string username)
        {
            string name = "";
            Uri uri = new Uri(string.Format(URL + "/login/{0}", username));

            try
            {
                HttpResponseMessage response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    name = JsonConvert.DeserializeObject<string>(content);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("ERROR {0}", ex.Message);
            }
            return name;   
        }
        /// <summary>
        /// Fetches the list for one user; on any failure it returns the empty list created first
        /// rather than null.
        /// </summary>
        public async Task<List<CalendarioModel>> GetCalendarioAsync(string username)
        {
            Calendario = new List<CalendarioModel>();
            var uri = new Uri(string.Format(URL + "/calendario/{0}", username));
            try
            {
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    Calendario = JsonConvert.DeserializeObject<List<CalendarioModel>>(content);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("\t\t\t\tERROR {0}", ex.Message);
            }

            return Calendario;
        }
        /// <summary>
        /// Works like GetCalendarioAsync, but for /notificaciones/{username}, storing the result in
        /// Notificaciones.
        /// </summary>
        public async Task<List<NotificacionesModel>> GetNotificacionesAsync(string username)
        {
            Notificaciones = new List<NotificacionesModel>();
            var uri = new Uri(string.Format(URL + "/notificaciones/{0}", username));
            try
            {
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    Notificaciones = JsonConvert.DeserializeObject<List<NotificacionesModel>>(content);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("\t\t\t\tERROR {0}", ex.Message);
            }

            return Notificaciones;
        }
        public async Task<List<ContactosModel>> GetContactosAsync()
        {
            // string.Format with no arguments returns the text unchanged, so this is just the base
            // URL plus the path.
            var uri = new Uri(string.Format(URL + "/datos/contactos"));
            try
            {
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    Contactos = JsonConvert.DeserializeObject<List<ContactosModel>>(content);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("\t\t\t\tERROR {0}", ex.Message);
            }

            return Contactos;
        }
        /// <summary>
        /// Like GetContactosAsync, it returns the previous Noticias list when the request fails.
        /// </summary>
        public async Task<List<NoticiasModel>> GetNoticiasAsync()
        {
            var uri = new Uri(string.Format(URL + "/noticias/"));
            try
            {
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    Noticias = JsonConvert.DeserializeObject<List<NoticiasModel>>(content);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("\t\t\t\tERROR {0}", ex.Message);
            }

            return Noticias;
        }
        /// <summary>
        /// Registers the install id and platform as path segments of a GET. A false result can mean
        /// either that the server answered false or that the request failed.
        /// </summary>
        public async Task<bool> GuardarDispositivoAsync(string installId, string platform)
        {
            var uri = new Uri(string.Format(URL + "/login/dispositivo/save/{0}/{1}", installId, platform));
            bool ok = false;
            try
            {
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    ok = JsonConvert.DeserializeObject<bool>(content);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("\t\t\t\tERROR {0}", ex.Message);
            }

            return ok;
        }
        /// <summary>
        /// Reports that the device with this install id is logged in; returns the server's boolean,
        /// or false on failure.
        /// </summary>
        public async Task<bool> UpdateLogueadoAsync(string installId)
        {
            var uri = new Uri(string.Format(URL + "/login/dispositivo/logueado/{0}", installId));
            bool ok = false;
            try
            {
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    ok = JsonConvert.DeserializeObject<bool>(content);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("\t\t\t\tERROR {0}", ex.Message);
            }

            return ok;
        }
        /// <summary>
        /// Counterpart of UpdateLogueadoAsync for logging out, using the same true/false
        /// convention.
        /// </summary>
        public async Task<bool> UpdateDeslogueadoAsync(string installId)
        {
            var uri = new Uri(string.Format(URL + "/login/dispositivo/deslogueado/{0}", installId));
            bool ok = false;
            try
            {
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    ok = JsonConvert.DeserializeObject<bool>(content);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("\t\t\t\tERROR {0}", ex.Message);
            }

            return ok;
        }
        /// <summary>
        /// Sends the notification id in the path; the server's boolean reply is returned, and false
        /// is also returned on any failure.
        /// </summary>
        public async Task<bool> UpdateNotificacionAsync(int id)
        {
            var uri = new Uri(string.Format(URL + "/notificaciones/update/{0}", id));
            bool ok = false;
            try
            {
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    ok = JsonConvert.DeserializeObject<bool>(content);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("\t\t\t\tERROR {0}", ex.Message);
            }

            return ok;
        }
        #endregion Metodos
    }
}
