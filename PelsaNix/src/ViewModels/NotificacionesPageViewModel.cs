/*
 * Loads the notifications of the current user, whose name is the part of Settings.BasicAuth before
 * the first colon, from the constructor and again from RefreshData. The constructor taking a
 * NotificacionesModel only keeps that one item for a detail view and sends no request. TapCommand
 * opens a link from a notification in the system browser.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using PelsaNix.Helpers;
using PelsaNix.Models;
using PelsaNix.Paginas;
using PelsaNix.Servicios;
using Xamarin.Forms;

namespace PelsaNix.ViewModels
{
    public class NotificacionesPageViewModel : ViewModelBase
    {
        private ApiServicesManager ServicesManager = new ApiServicesManager(new ApiServices());

        private List<NotificacionesModel> _notificaciones;
        public List<NotificacionesModel> Notificaciones
        {
            get { return _notificaciones; }
            set
            {
                SetProperty(ref _notificaciones, value);
            }
        }

        private NotificacionesModel _notificacion;
        public NotificacionesModel Notificacion
        {
            get { return _notificacion; }
            set
            {
                SetProperty(ref _notificacion, value);
            }
        }

        public INavigation Navigation { get; set; }

        private string _message;
        public string Message
        {
            get { return _message; }
            set
            {
                SetProperty(ref _message, value);
            }
        }

        public NotificacionesPageViewModel()
        {
            ObtenerNotificiaciones();
        }

        /// <summary>
        /// Notificaciones stays null here, since nothing is loaded.
        /// </summary>
        public NotificacionesPageViewModel(NotificacionesModel notificacion)
        {
            Notificacion = notificacion;
        }

        public void RefreshData()
        {
            ObtenerNotificiaciones();
        }

        /// <summary>
        /// Async void: a failure is shown as an alert, since RefreshData and the constructor
        /// cannot catch it; an empty BasicAuth sends an empty username.
        /// </summary>
        private async void ObtenerNotificiaciones()
        {
            try
            {
                String user = Settings.BasicAuth;
                // With "name:pass" stored, items[0] is "name". The split sits inside the try, so
                // an error while reading the setting is shown as the same alert.
                String[] items = user.Split(':');
                string username = items[0];

                Notificaciones = await ServicesManager.GetNotificacionesAsync(username);
            }
            catch (System.Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error de conexión", ex.Message, "Ok");
            }
        }

        public ICommand TapCommand => new Command<string>(async (string url) =>
        {
            try
            {
                if (!string.IsNullOrEmpty(url))
                {
                    if (!url.Trim().StartsWith("http", System.StringComparison.OrdinalIgnoreCase))
                        url = "http://" + url;

                    await Xamarin.Essentials.Browser.OpenAsync(new System.Uri(url), Xamarin.Essentials.BrowserLaunchMode.SystemPreferred);
                }
            }
            catch (System.Exception)
            {
            }
        });
    }
}
