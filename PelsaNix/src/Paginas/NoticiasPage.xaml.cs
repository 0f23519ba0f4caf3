/*
 * Shows a news list bound to a NoticiasPageViewModel, reloading it on every appearance and on
 * pull-to-refresh, and alerting when no internet connection is reported. Tapping an item opens its
 * detail page, and the back button replaces the app's root page.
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
    public partial class NoticiasPage : ContentPage
    {
        private NoticiasPageViewModel viewModel;
        private ApiServicesManager ServicesManager;
        public NoticiasPage()
        {
            ServicesManager = new ApiServicesManager(new ApiServices());
            InitializeComponent();
            // OnRefresh and OnAppearing reach this view model through BindingContext, so a
            // BindingContext of another type silently skips refreshes.
            BindingContext = viewModel = new NoticiasPageViewModel();
            viewModel.Navigation = Navigation;

            if(!CrossConnectivity.Current.IsConnected)
            {
                Application.Current.MainPage.DisplayAlert("Error de conexión", "La conexión a Internet parece estar desactivada", "Ok");
            }
        }

        protected async void OnTap(object sender, ItemTappedEventArgs e)
        {
            // An item that is not a NoticiasModel becomes null and is passed on as such.
            var content = e.Item as NoticiasModel;

            await Navigation.PushAsync(new NoticiasViewPage(content));
        }

        protected void OnRefresh(object sender, EventArgs e)
        {
            listNoticias.IsRefreshing = true;
            var vm = this.BindingContext as NoticiasPageViewModel;
            vm?.RefreshData();
            if(!CrossConnectivity.Current.IsConnected)
            {
                Application.Current.MainPage.DisplayAlert("Error de conexión", "La conexión a Internet parece estar desactivada", "Ok");
            }
            listNoticias.IsRefreshing = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true cancels default back handling; the new root page discards the
            // navigation stack.
            Application.Current.MainPage = new MainPage();
            return true;
        }

        protected override void OnAppearing()
        {
            var vm = this.BindingContext as NoticiasPageViewModel;
            // Also runs when returning from a detail page, so the list reloads each time.
            vm?.RefreshData();
            base.OnAppearing();
        }
    }
}
