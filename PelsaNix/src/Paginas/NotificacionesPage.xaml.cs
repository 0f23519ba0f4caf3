/*
 * Code-behind for a notifications list: it binds a view model, reloads it whenever the page
 * appears or is pulled to refresh, marks an unread item as read through the API before opening its
 * detail page, and warns when offline at construction and after a refresh.
 */
using PelsaNix.Models;
using PelsaNix.Servicios;
using PelsaNix.ViewModels;
using Plugin.Connectivity;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelsaNix.Paginas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificacionesPage : ContentPage
    {
        NotificacionesPageViewModel viewModel;
        ApiServicesManager ServicesManager;
        public NotificacionesPage()
        {
            ServicesManager = new ApiServicesManager(new ApiServices());
            InitializeComponent();
            BindingContext = viewModel = new NotificacionesPageViewModel();
            viewModel.Navigation = Navigation;
            if (!CrossConnectivity.Current.IsConnected)
            {
                Application.Current.MainPage.DisplayAlert("Error de conexión", "La conexión a Internet parece estar desactivada", "Ok");
            }
        }

        /// <summary>
        /// Only unread items trigger the update, and it is awaited so the call completes before the
        /// detail page is pushed.
        /// </summary>
        protected async void OnTap(object sender, ItemTappedEventArgs e)
        {
            NotificacionesModel content = e.Item as NotificacionesModel;
            if(content.Leido == false)
            {
                await ServicesManager.UpdateNotificacionAsync(content.ID);
            }

            await Navigation.PushAsync(new NotificacionesViewPage(content));
        }

        protected void OnRefresh(object sender, EventArgs e)
        {
            // The indicator is set and cleared within this one synchronous handler, around a
            // RefreshData call that is not awaited.
            this.listNotificaciones.IsRefreshing = true;
            var vm = this.BindingContext as NotificacionesPageViewModel;
            vm?.RefreshData();
            if (!CrossConnectivity.Current.IsConnected)
            {
                Application.Current.MainPage.DisplayAlert("Error de conexión", "La conexión a Internet parece estar desactivada", "Ok");
            }
            this.listNotificaciones.IsRefreshing = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Replacing MainPage with a new MainPage drops this navigation stack, and returning
            // true suppresses the default back behaviour.
            Application.Current.MainPage = new MainPage();
            return true;
        }

        protected override void OnAppearing()
        {
            // This runs each time the page becomes visible, including on return from a detail
            // page, so read states are reloaded.
            var vm = this.BindingContext as NotificacionesPageViewModel;
            vm?.RefreshData();
            base.OnAppearing();
        }
    }
}
