using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json.Linq;
using Xamarin.Forms.Internals;
using System.Linq;
using XamForms.Controls;
using PelsaNix.ViewModels;
using Plugin.Connectivity;
using PelsaNix.Models;

namespace PelsaNix.Paginas
{
	// Learn more about making custom code visible in the Xamarin.Forms previewer
	// by visiting https://aka.ms/xamarinforms-previewer
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CalendarioPage : ContentPage
	{
        /// <summary>
        /// Page for the month calendar: shows event days and lists the tapped day's events sorted
        /// by time.
        /// </summary>
        private CalendarViewModel viewModel;
		private double width;
		private double height;
		public CalendarioPage ()
		{
			InitializeComponent ();

            this.viewModel = new CalendarViewModel();

            base.BindingContext = viewModel;

			this.viewModel.Navigation = this.Navigation;
            

			//Seleccionar hoy por defecto
			this.calendario.StartDate = DateTime.Today;

            //Controlar la conectividad con internet
            if (!CrossConnectivity.Current.IsConnected)
            {
                Application.Current.MainPage.DisplayAlert("Error de conexión", "La conexión a Internet parece estar desactivada", "Ok");
            }

        }
        protected override bool OnBackButtonPressed()
        {

            //Segunda vista desde el menu
            Application.Current.MainPage = new MainPage();
            // Returning true stops the default back navigation after swapping to the main menu.
            return true;
        }

        protected void Calendar_DateClicked(object sender, EventArgs e)
        {
            var date = calendario.SelectedDate;
            // The "dd/MM/yyyy" format, with slashes whatever the device's culture, must match how
            // Fecha is stored, because the filter compares strings; for example 5 March 2024
            // becomes "05/03/2024".
            string fecha = date.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            List<CalendarioModel> calendarios = viewModel.Calendario;
           
            li.Text = fecha;

            // Hora is also ordered as text, so times sort correctly only if they share one fixed
            // format.
            listView.ItemsSource = calendarios.FindAll(r => r.Fecha == fecha).OrderBy(x => x.Hora);
            
            
        }
        

       
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // OnSizeAllocated can fire repeatedly with the same size; the cached width and height
            // skip relayout unless the size actually changed.
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;

                // Wider than tall is treated as landscape, so the calendar and the list sit side
                // by side; otherwise they stack.
                if (width > height)
                {
                    
                    outerLayout.Orientation = StackOrientation.Horizontal;

                    calendario.WidthRequest = 450; //Pasamos a modo landscape del calendario

                }
                else
                {
                    
                    outerLayout.Orientation = StackOrientation.Vertical;

                    calendario.WidthRequest = 450; //Pasamos a modo portrait del calendario
                }
            }

        }

        /// <summary>
        /// Reloads data and resets the selection to today whenever the page reappears.
        /// </summary>
        protected override void OnAppearing()
        {
            var viewModel = BindingContext as CalendarViewModel;
            viewModel?.RefreshData();

            this.calendario.SelectedDates.Clear();
            this.calendario.StartDate = DateTime.Today;
            base.OnAppearing();
        }
    }

}
