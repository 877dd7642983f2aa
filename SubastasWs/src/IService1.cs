/*
 * Declares the fourteen operations the service exposes. Lookups return DataSets or TClassBase
 * entities, and writes return an int. SessionMode.Required makes the host accept only bindings
 * that carry a session, so a client's calls can share what that session holds.
 */
using System.Data;
using System.ServiceModel;

using SubastasWs.TClassBase;


namespace SubastasWs
{
    //
    // Lado servidor del contrato WCF que llama el cliente Service1.Service1Client.
    // La sesion WCF guarda el usuario validado, como la cabecera SOAP del servicio ASMX.
    //
    [ServiceContract(Namespace = "http://tempuri.org/", SessionMode = SessionMode.Required)]
    public interface IService1
    {
        [OperationContract]
        TUsuario RegistrarUsuario(TUsuario objUsuario);

        /// <summary>
        /// Takes the plain user name and password and returns the matching TUsuario.
        /// </summary>
        [OperationContract]
        TUsuario ValidarUsuario(string strUsuario, string strPassword);

        [OperationContract]
        DataSet DimeArticulos();

        [OperationContract]
        DataSet BuscarSubastasPorCategorias(int intIDCategoria);

        [OperationContract]
        DataSet BuscarMisSubastasPorCategorias(int intIDCategoria, int intIDUsuario);

        [OperationContract]
        DataSet BuscarSubastasPorNombre(string strNombre);

        [OperationContract]
        DataSet BuscarCategorias();

        [OperationContract]
        TSubasta VerDetalleSubasta(int intIDSubasta);

        [OperationContract]
        int CrearSubasta(TSubasta objSubasta);

        [OperationContract]
        int PujarSubasta(TPuja objPuja);

        [OperationContract]
        int ComprarAhora(TSubasta objSubasta);

        [OperationContract]
        TTotalComentario ConsultarComentarios(int intID);

        /// <summary>
        /// The Votar page reads a result above 0 as a created comment and anything else as a
        /// failure.
        /// </summary>
        [OperationContract]
        int CrearComentario(TComentario objComentario);

        [OperationContract]
        DataSet VerPujas(int intSubasta);
    }
}
