/*
 * Uses a PrincipalPageViewModel as its binding context and gives it the page's Navigation. Each
 * time the page appears it warns if offline, then asks the view model to refresh.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using PelsaNix.ViewModels;
using Plugin.Connectivity;

namespace PelsaNix.Paginas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrincipalPage : ContentPage
    {
        PrincipalPageViewModel viewModel;
        public PrincipalPage()
        {
            InitializeComponent();
            this.BindingContext = viewModel = new PrincipalPageViewModel();
            viewModel.Navigation = this.Navigation;
        }

        protected override void OnAppearing()
        {
            // The alert is not awaited and does not block the refresh below, which still runs
            // while offline.
            if (!CrossConnectivity.Current.IsConnected)
            {
                Application.Current.MainPage.DisplayAlert("Error de conexión", "La conexión a Internet parece estar desactivada", "Ok");
            }
            PrincipalPageViewModel item = BindingContext as PrincipalPageViewModel;
            item?.RefreshData();

            base.OnAppearing();
        }
    }
}
