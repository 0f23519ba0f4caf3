/*
 * Builds the compiled XAML login screen and binds it to a new LoginPageViewModel that receives
 * this page's navigation.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using PelsaNix.ViewModels;

namespace PelsaNix.Paginas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {

        private LoginPageViewModel viewModel;

        public LoginPage()
        {
            InitializeComponent();
            // One instance serves as both the field and BindingContext, so the XAML bindings see
            // the Navigation set next.
            this.BindingContext = viewModel = new LoginPageViewModel();
            viewModel.Navigation = this.Navigation;

        }

    }
}
