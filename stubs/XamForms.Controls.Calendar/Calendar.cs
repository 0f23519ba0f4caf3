// Stand-in for the XamForms.Controls.Calendar package (not served here): a month calendar
// with a Button for each day of StartDate's month. A day is enabled unless DisableAllDates is
// set; a Selectable special date stays enabled and takes its own colours. Tapping an enabled
// day selects it, raises DateClicked and runs DateCommand with the date. The other properties
// the page sets are only kept.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace XamForms.Controls
{
    public enum PatternType { SpecialDate }

    public enum TextAlign { Center }

    public class Pattern
    {
        public float WidthPercent { get; set; }
        public float HightPercent { get; set; }
        public Color Color { get; set; }
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public int TextSize { get; set; }
        public TextAlign TextAlign { get; set; }
    }

    public class BackgroundPattern
    {
        // The pattern's type is only taken.
        public BackgroundPattern(PatternType tipo)
        {
        }

        public List<Pattern> Pattern { get; set; }
    }

    public class SpecialDate
    {
        public SpecialDate(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; }
        public Color BackgroundColor { get; set; }
        public Color BorderColor { get; set; }
        public Color TextColor { get; set; }
        public bool Selectable { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public BackgroundPattern BackgroundPattern { get; set; }
    }

    public class Calendar : ContentView
    {
        public static readonly BindableProperty StartDateProperty = BindableProperty.Create(nameof(StartDate), typeof(DateTime), typeof(Calendar), default(DateTime),
            propertyChanged: (b, o, n) => ((Calendar)b).CrearDias());

        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(nameof(SelectedDate), typeof(DateTime?), typeof(Calendar), null, BindingMode.TwoWay);

        public static readonly BindableProperty SpecialDatesProperty = BindableProperty.Create(nameof(SpecialDates), typeof(List<SpecialDate>), typeof(Calendar), null,
            propertyChanged: (b, o, n) => ((Calendar)b).CrearDias());

        public static readonly BindableProperty DateCommandProperty = BindableProperty.Create(nameof(DateCommand), typeof(ICommand), typeof(Calendar));

        readonly Grid dias = new Grid();

        public Calendar()
        {
            Content = dias;
        }

        /// <summary>
        /// Raised with EventArgs.Empty in this stub, unlike XamForms.Controls.Calendar, whose
        /// DateClicked carries the tapped date in a DateTimeEventArgs.
        /// </summary>
        public event EventHandler DateClicked;

        public DateTime StartDate
        {
            get => (DateTime)GetValue(StartDateProperty);
            set => SetValue(StartDateProperty, value);
        }

        public DateTime? SelectedDate
        {
            get => (DateTime?)GetValue(SelectedDateProperty);
            set => SetValue(SelectedDateProperty, value);
        }

        public List<SpecialDate> SpecialDates
        {
            get => (List<SpecialDate>)GetValue(SpecialDatesProperty);
            set => SetValue(SpecialDatesProperty, value);
        }

        public ICommand DateCommand
        {
            get => (ICommand)GetValue(DateCommandProperty);
            set => SetValue(DateCommandProperty, value);
        }

        public List<DateTime> SelectedDates { get; } = new List<DateTime>();

        public bool DisableAllDates { get; set; }
        public bool MultiSelectDates { get; set; }
        public bool ShowNumberOfWeek { get; set; }
        public bool WeekdaysShow { get; set; }
        public bool EnableTitleMonthYearView { get; set; }
        public DayOfWeek StartDay { get; set; }
        public int ShowNumOfMonths { get; set; }
        public int BorderWidth { get; set; }
        public int SelectedBorderWidth { get; set; }
        public int DisabledBorderWidth { get; set; }
        public Color TitleLabelTextColor { get; set; }
        public Color WeekdaysTextColor { get; set; }
        public FontAttributes WeekdaysFontAttributes { get; set; }
        public Color SelectedBorderColor { get; set; }
        public Color DisabledBackgroundColor { get; set; }
        public Color DisabledTextColor { get; set; }
        public Color DisabledBorderColor { get; set; }

        void CrearDias()
        {
            dias.Children.Clear();
            var primero = new DateTime(StartDate.Year, StartDate.Month, 1);
            int columna = ((int)primero.DayOfWeek - (int)StartDay + 7) % 7;
            for (var dia = primero; dia.Month == primero.Month; dia = dia.AddDays(1))
            {
                var fecha = dia;
                var especial = SpecialDates?.LastOrDefault(s => s.Date.Date == fecha);
                var boton = new Button
                {
                    Text = fecha.Day.ToString(),
                    IsEnabled = !DisableAllDates || especial?.Selectable == true,
                };
                if (especial != null)
                {
                    boton.BackgroundColor = especial.BackgroundColor;
                    boton.TextColor = especial.TextColor;
                }
                boton.Clicked += (s, e) => Elegir(fecha);
                dias.Children.Add(boton, columna % 7, columna / 7);
                columna++;
            }
        }

        void Elegir(DateTime fecha)
        {
            SelectedDate = fecha;
            SelectedDates.Add(fecha);
            DateClicked?.Invoke(this, EventArgs.Empty);
            if (DateCommand?.CanExecute(fecha) == true)
                DateCommand.Execute(fecha);
        }
    }
}
