/*
 * Holds one calendar entry with every field, Fecha and Hora included, stored as a string.
 */
namespace PelsaNix.Models
{
    public class CalendarioModel
    {
        public string ID { get; set; }
        public string Fecha { get; set; }
        public string Hora { get; set; }
        public string Titulo { get; set; }
        public string Descripcion { get; set; }
        public string Sucursal { get; set; }
        public string Nivel { get; set; }
        public string Curso { get; set; }
        public string Division { get; set; }
        public string Lugar { get; set; }
        public string Id_Sucursal { get; set; }
        public string Codigo_Nivel { get; set; }

        /// <summary>
        /// Joins Sucursal, Curso, Nivel and Division in that order, each followed by one space. A
        /// null part adds nothing but its space still appears, so if all four are null the result
        /// is four spaces.
        /// </summary>
        public string FullDatos => Sucursal + " " + Curso + " " + Nivel + " " + Division + " ";
    }
}
