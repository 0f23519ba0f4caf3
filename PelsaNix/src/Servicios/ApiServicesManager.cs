/*
 * Passes each call straight to the IApiServices given to its constructor, adding no logic of its
 * own. Callers therefore depend on this manager, and the service behind it, such as ApiServices,
 * can be swapped. Results, defaults and exceptions reach the caller exactly as the service
 * produces them.
 */
using PelsaNix.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelsaNix.Servicios
{
    public class ApiServicesManager
    {
        /// <summary>
        /// Set once in the constructor and never replaced; a null service makes every method throw
        /// when called.
        /// </summary>
        IApiServices ApiServices;
        public ApiServicesManager(IApiServices service)
        {
            ApiServices = service;
        }
        #region Metodos
        public Task<string> LoginAsync(string username, string password) => ApiServices.LoginAsync(username, password);
        public Task<string> GetNameUsuarioAsync(string username) => ApiServices.GetNameUsuarioAsync(username);
        /// <summary>
        /// The parameter is named documento here, but it is passed as the username path segment of
        /// the service call.
        /// </summary>
        public Task<List<CalendarioModel>> GetCalendarioAsync(string documento) => ApiServices.GetCalendarioAsync(documento);
        public Task<List<NotificacionesModel>> GetNotificacionesAsync(string documento) => ApiServices.GetNotificacionesAsync(documento);
        public Task<List<ContactosModel>> GetContactosAsync() => ApiServices.GetContactosAsync();
        public Task<List<NoticiasModel>> GetNoticiasAsync() => ApiServices.GetNoticiasAsync();
        public Task<bool> UpdateNotificacionAsync(int id) => ApiServices.UpdateNotificacionAsync(id);
        public Task<bool> UpdateLogueadoAsync(string installId) => ApiServices.UpdateLogueadoAsync(installId);
        public Task<bool> UpdateDeslogueadoAsync(string installId) => ApiServices.UpdateDeslogueadoAsync(installId);
        public Task<bool> GuardarDispositivoAsync(string installId, string platform) => ApiServices.GuardarDispositivoAsync(installId, platform);
        #endregion Metodos  
    }
}
