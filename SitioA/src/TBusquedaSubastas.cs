using System;
using System.Data;

//
// Origen de datos de las rejillas del sitio. El servicio devuelve null en vez de una lista
// vacia, y Mono enlaza ese null como una fila; aqui se devuelve una tabla vacia.
//
public class TBusquedaSubastas
{
    private localhost.Service1 objWS = new localhost.Service1();

    // Subastas activas de la categoria elegida (0 = todas) cuyo nombre empieza por el texto
    // buscado, como BuscarSubastasPorNombre.
    public DataTable Buscar(int intIDCategoria, string strNombre)
    {
        DataTable dttSubastas = Tabla(objWS.BuscarSubastasPorCategorias(intIDCategoria));

        foreach (DataRow r in dttSubastas.Select())
        {
            if (!r["nombre"].ToString().StartsWith(strNombre ?? "", StringComparison.CurrentCultureIgnoreCase))
                dttSubastas.Rows.Remove(r);
        }
        return dttSubastas;
    }

    public DataTable BuscarMisSubastas(int intIDCategoria, int intIDUsuario)
    {
        return Tabla(objWS.BuscarMisSubastasPorCategorias(intIDCategoria, intIDUsuario));
    }

    public DataTable VerPujas(int intSubasta)
    {
        return Tabla(objWS.VerPujas(intSubasta));
    }

    private static DataTable Tabla(DataSet dts)
    {
        return dts == null ? new DataTable() : dts.Tables[0];
    }
}
