using System;

namespace PelsaNix.Paginas
{
    /// <summary>
    /// Entrada del menú lateral: el título y el icono que se muestran, y la página que abre.
    /// </summary>
    public class MainPageMenuItem
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string IconSource { get; set; }
        public Type TargetType { get; set; }
    }
}
