using PelsaNix.Models;
using PelsaNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace PelsaNix.Paginas
{
    /// <summary>
    /// Esta es la página de aviso en formato xaml
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificacionesViewPage : ContentPage
    {
    }
}
