using MetroFramework;
using System.Data.SQLite;

namespace zenviBex
{
public partial class D_GeneralBD
{
    #region CONSTANTES
    /// <summary>
    /// Tipo de provedor de datos
    /// </summary>
    public enum TipoProveedorDatos
    {
        /// <summary>
        /// Names the three data providers this class builds connections for.
        /// </summary>
        SQL,
        Access,
            Lite

    }
    #endregion
}
}
