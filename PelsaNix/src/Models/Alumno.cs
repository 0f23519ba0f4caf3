/*
 * Holds a student record as settable string properties only. Every field, including Foto,
 * Id_Sucursal and Codigo_Nivel, stays null until assigned, and no checking is done.
 */
namespace PelsaNix.Models
{
    public class Alumno
    {
        public string Documento { get; set; }
        public string Nombre { get; set; }
        public string Apellido { get; set; }
        public string Sucursal { get; set; }
        public string Nivel { get; set; }
        public string Curso { get; set; }
        public string Division { get; set; }
        public string Foto { get; set; }
        public string Id_Sucursal { get; set; }
        public string Codigo_Nivel { get; set; }
    }
}
