/*
 * Declares the asynchronous backend calls: login and name lookup by username, per-user calendar
 * and notification lists, shared contact and news lists, and updates keyed by a notification id or
 * install id that report success as a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using PelsaNix.Models;

namespace PelsaNix.Servicios
{
    public interface IApiServices
    {
        Task<string> LoginAsync(string username, string password);

        Task<string> GetNameUsuarioAsync(string username);

        Task<List<CalendarioModel>> GetCalendarioAsync(string username);

        Task<List<NotificacionesModel>> GetNotificacionesAsync(string username);

        Task<List<ContactosModel>> GetContactosAsync();

        Task<List<NoticiasModel>> GetNoticiasAsync();

        Task<bool> UpdateNotificacionAsync(int id);

        Task<bool> UpdateLogueadoAsync(string installId);

        Task<bool> UpdateDeslogueadoAsync(string installId);

        Task<bool> GuardarDispositivoAsync(string installID, string platform);
    }
}
