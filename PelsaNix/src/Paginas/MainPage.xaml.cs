using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelsaNix.Paginas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : MasterDetailPage
    {
        public MainPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Muestra la página del elemento elegido en el menú y cierra el menú; deja la lista sin selección para que el mismo elemento pueda elegirse otra vez.
        /// </summary>
        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem is MainPageMenuItem item)
            {
                Detail = new NavigationPage((Page)Activator.CreateInstance(item.TargetType));
                IsPresented = false;
                MenuItemsListView.SelectedItem = null;
            }
        }
    }
}
