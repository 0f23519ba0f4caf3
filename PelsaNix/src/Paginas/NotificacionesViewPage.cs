/*
 * Builds a page for one notification by binding it to a view model made from that notification,
 * handing that view model the page's navigation, and alerting the user when offline.
 */
using PelsaNix.ViewModels;
using PelsaNix.Models;
using Xamarin.Forms;

namespace PelsaNix.Paginas
{
    public partial class NotificacionesViewPage
    {
		private NotificacionesPageViewModel viewModel;

        public
                NotificacionesViewPage(NotificacionesModel notificacion)
        {
            InitializeComponent();
            this.BindingContext = viewModel = new NotificacionesPageViewModel(notificacion);
            // Set after the view model is created, so it can navigate from this page.
            viewModel.Navigation = Navigation;

            // The alert goes through the app's main page, and the page is still built when
            // offline.
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected) { App.Current.MainPage.DisplayAlert("Error de conexión", "La conexión a Internet parece estar desactivada", "Ok"); }    //Verifica si hay conexión
        }

    }
}
