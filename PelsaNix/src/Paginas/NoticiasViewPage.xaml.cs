/*
 * Shows one news item: the constructor wraps the given item in a view model, binds the page to it
 * and hands it this page's navigation, warning when offline.
 */
using PelsaNix.Models;
using PelsaNix.ViewModels;
using Plugin.Connectivity;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelsaNix.Paginas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoticiasViewPage : ContentPage
    {
        NoticiasPageViewModel viewModel;
        public NoticiasViewPage(NoticiasModel noticia)
        {
            InitializeComponent();

            // The same instance serves as binding source and is kept in the field.
            BindingContext = viewModel = new NoticiasPageViewModel(noticia);
            viewModel.Navigation = this.Navigation;
            // The alert is not awaited, so the page still builds offline.
            if (CrossConnectivity.Current.IsConnected == false)
            {
                Application.Current.MainPage.DisplayAlert("Error de conexión", "La conexión a Internet parece estar desactivada", "Ok");
            }
        }
    }
}
