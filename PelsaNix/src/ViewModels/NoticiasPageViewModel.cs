/*
 * Serves both the news list and a single news item. The parameterless constructor loads the list
 * from the service, as does RefreshData, while the constructor taking a NoticiasModel only keeps
 * that item and makes no request. TapCommand opens a link from a news entry in the system browser.
 */
using System.Collections.Generic;
using PelsaNix.Helpers;
using PelsaNix.Models;
using PelsaNix.Paginas;
using PelsaNix.Servicios;
using Xamarin.Forms;

namespace PelsaNix.ViewModels
{
    using Android.Runtime;
    using System;
    using System.Windows.Input;
    using Xamarin.Essentials;

    [Preserve]
    public class NoticiasPageViewModel : ViewModelBase
    {
        private ApiServicesManager ServicesManager = new ApiServicesManager(new ApiServices());

        private List<NoticiasModel> _noticias;
        public List<NoticiasModel> Noticias
        {
            get { return _noticias; }
            set
            {
                SetProperty(ref _noticias, value);
            }
        }
        private NoticiasModel _noticia;
        public NoticiasModel Noticia
        {
            get { return _noticia; }
            set
            {
                SetProperty(ref _noticia, value);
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

        public NoticiasPageViewModel()
        {
            ObtenerNoticias();
        }
        
        /// <summary>
        /// Noticias stays null in this instance, since nothing is loaded.
        /// </summary>
        public NoticiasPageViewModel(NoticiasModel noticia)
        {
            Noticia = noticia;
        }

        public void RefreshData()
        {
            ObtenerNoticias();
        }

        /// <summary>
        /// Async void: a failure is shown as an alert, since no caller could catch it.
        /// </summary>
        private async void ObtenerNoticias()
        {
            try
            {
                Noticias = await ServicesManager.GetNoticiasAsync();
            }
            catch (Exception ex)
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
                    if (!url.Trim().StartsWith("http", StringComparison.OrdinalIgnoreCase))
                        url = "http://" + url;

                    await Browser.OpenAsync(new Uri(url), BrowserLaunchMode.SystemPreferred);

                }
            }
            catch (System.Exception)
            {
            }
        });
    }
}
