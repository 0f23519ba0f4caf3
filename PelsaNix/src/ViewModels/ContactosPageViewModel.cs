/*
 * Loads the contact list from the contacts service once, when the view model is created, and
 * exposes it as Contactos for binding; the request takes no user argument. There is no RefreshData
 * here, so reloading needs a new instance.
 */
using System.Collections.Generic;

using PelsaNix.Helpers;
using PelsaNix.Models;
using PelsaNix.Paginas;
using PelsaNix.Servicios;
using Xamarin.Forms;

namespace PelsaNix.ViewModels
{
    public class ContactosPageViewModel: ViewModelBase
    {
        private readonly ApiServicesManager ServicesManager = new ApiServicesManager(new ApiServices());

        private List<ContactosModel> _contactos;
        public List<ContactosModel> Contactos
        {
            get { return _contactos; }
            set
            {
                SetProperty(ref _contactos, value);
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

        public ContactosPageViewModel()
        {
            ObtenerContactos();
        }

        /// <summary>
        /// Async void: an exception from the request is shown as an alert, and Contactos stays null.
        /// </summary>
        private async void ObtenerContactos()
        {
            try
            {
                // The list is replaced as a whole, so the bound view is notified once, after the
                // request completes.
                Contactos = await ServicesManager.GetContactosAsync();
            }
            catch (System.Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error de conexión", ex.Message, "Ok");
            }
        }
    }
}
