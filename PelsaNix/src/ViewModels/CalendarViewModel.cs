/*
 * Builds the highlighted dates shown by the calendar control. Today gets a red marker labelled
 * "HOY", and every date the calendar service returns for the current user gets a green one. The
 * user is the part of Settings.BasicAuth before the first colon. Loading runs from the constructor
 * and again from RefreshData. Calendario keeps the raw service entries, while Attendances holds
 * the marker list the view binds to.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Input;
using PelsaNix.Helpers;
using PelsaNix.Models;
using PelsaNix.Paginas;
using PelsaNix.Servicios;
using Xamarin.Forms;
using XamForms.Controls;

namespace PelsaNix.ViewModels
{
    public class CalendarViewModel : ViewModelBase
    {
        private ApiServicesManager ServicesManager = new ApiServicesManager(new ApiServices());

        private DateTime? _date;
        public DateTime? Date
        {
            get { return _date; }
            set
            {
                SetProperty(ref _date, value);
            }

        }

        private List<SpecialDate> _attendances;
        public List<SpecialDate> Attendances
        {
            get { return _attendances; }
            set
            {
                SetProperty(ref _attendances, value);
            }
        }

        private List<CalendarioModel> _calendario;
        public List<CalendarioModel> Calendario
        {
            get { return _calendario; }
            set
            {
                SetProperty(ref _calendario, value);
            }
        }

        public INavigation Navigation { get; set; }

        private string _message;
        public string Message
        {
            get { return _message; }
            set
            {
                SetProperty(ref _message, value);
            }
        }

        /// <summary>
        /// A new Command is built on each read, and its handler only writes the tapped date to the
        /// debug output.
        /// </summary>
        public ICommand DateClickedCommand
        {
            get
            {
                return new Command(
                    obj =>
                    {
                        Debug.WriteLine(obj as DateTime?);
                    });
            }
        }

        public CalendarViewModel()
        {
            ObtenerCalendario();
        }

        public void RefreshData()
        {
            ObtenerCalendario();
        }

        /// <summary>
        /// Async void: a failure of the service call or of date parsing is shown as an alert, since
        /// the caller cannot catch it.
        /// </summary>
        async void ObtenerCalendario()
        {

            String user = Settings.BasicAuth;
            // For a value such as "name:pass", items[0] is "name"; a value with no colon yields
            // the whole string.
            String[] items = user.Split(':');
            string username = items[0];

            List<SpecialDate> dates = new List<SpecialDate>();

            // The pattern splits the cell into a full-width upper band at 75% height and a lower
            // band at 25% that carries the white "HOY" label.
            SpecialDate Hoy = new SpecialDate(DateTime.Now.Date)
            {
                BackgroundColor = Color.Firebrick,
                BorderColor = Color.Firebrick,
                TextColor = Color.White,
                Selectable = true,
                FontAttributes = FontAttributes.Bold,
                BackgroundPattern = new BackgroundPattern(PatternType.SpecialDate)

                {
                    Pattern = new List<Pattern>()
                    {
                        new Pattern() {WidthPercent = 1, HightPercent = .75f, Color = Color.Firebrick},
                        new Pattern() {WidthPercent = 1, HightPercent = .25f, Color = Color.Firebrick,Text = "HOY", TextColor = Color.White, TextSize = 11, TextAlign= TextAlign.Center }
                    }
                }
            };
            dates.Add(Hoy);

            try
            {
                Calendario = await ServicesManager.GetCalendarioAsync(username);

                // Fecha must have a two-digit day and month and a four-digit year separated by
                // slashes. Any entry that does not match throws, the catch shows the alert, and no
                // markers from this call are published.
                for (var i = 0; i < Calendario.Count; i++)
                {
                    SpecialDate specialDate = new SpecialDate(DateTime.ParseExact(Calendario[i].Fecha, "dd/MM/yyyy", CultureInfo.InvariantCulture))
                    {
                        BackgroundColor = Color.MediumSeaGreen,
                        TextColor = Color.Black,
                        FontAttributes = FontAttributes.Bold,
                        Selectable = true,
                        BorderColor = Color.MediumSeaGreen
                    };
                    dates.Add(specialDate);

                }

                // This is set only after the loop, so today's marker is published together with
                // the service dates; when the request fails, Attendances keeps its earlier value.
                Attendances = new List<SpecialDate>(dates);
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error de conexión", ex.Message, "Ok");
            }

        }
    }
}
