/*
 * Builds the side menu once, at construction, from the visitor flag. Visitors get home, news and
 * contacts, while signed-in users also get notifications and the calendar. Each item's TargetType
 * is the page to open. The flag is read only here, so a change to it shows in the menu only when a
 * new view model is built.
 */
using System.Collections.ObjectModel;
using PelsaNix.Paginas;
using Xamarin.Forms;
using PelsaNix.Helpers;

namespace PelsaNix.ViewModels
{
    public class MainPageMasterViewModel : ViewModelBase
    {
        public ObservableCollection<MainPageMenuItem> MenuItems { get; set; }

        public MainPageMasterViewModel()
        {
            if (Settings.IsVisitor)
            {
                // Ids run from 0 in list order, so the same page has different ids in the two
                // lists: contacts is 2 for visitors and 4 otherwise.
                MenuItems = new ObservableCollection<MainPageMenuItem>(new[]
               {
                new MainPageMenuItem { Id = 0, Title = "Home", IconSource="ic_home.png" , TargetType=typeof(PrincipalPage)},
                new MainPageMenuItem { Id = 1, Title = "Noticias", IconSource = "ic_noticias.png" , TargetType=typeof(NoticiasPage)},
                new MainPageMenuItem { Id = 2, Title = "Contactos", IconSource = "ic_contactos.png", TargetType=typeof(ContactoPage) },
            });
            }
            else
            {
                MenuItems = new ObservableCollection<MainPageMenuItem>(new[]
               {
                new MainPageMenuItem { Id = 0, Title = "Home", IconSource="ic_home.png" , TargetType=typeof(PrincipalPage)},
                new MainPageMenuItem { Id = 1, Title = "Noticias", IconSource = "ic_noticias.png" , TargetType=typeof(NoticiasPage)},
                new MainPageMenuItem { Id = 2, Title = "Notificaciones", IconSource = "ic_notificaciones.png", TargetType=typeof(NotificacionesPage) },
                new MainPageMenuItem { Id = 3, Title = "Calendario", IconSource = "ic_agenda.png", TargetType=typeof(CalendarioPage) },
                new MainPageMenuItem { Id = 4, Title = "Contactos", IconSource = "ic_contactos.png", TargetType=typeof(ContactoPage) },
            });
            }
        }
    }
}
