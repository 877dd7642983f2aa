using System;
using System.ServiceModel;
using System.Threading;

namespace SubastasWs
{
    //
    // Servidor WCF de SubastasWs.Service1 (contrato IService1, sesion por cliente en net.tcp).
    // La direccion, la cadena DBConnStr y UrlImagenes estan en App.config.
    //
    public static class Program
    {
        public static void Main()
        {
            using (ServiceHost objHost = new ServiceHost(typeof(Service1)))
            {
                objHost.Open();
                foreach (var objEndpoint in objHost.Description.Endpoints)
                    Console.WriteLine("WCF: " + objEndpoint.Address);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
