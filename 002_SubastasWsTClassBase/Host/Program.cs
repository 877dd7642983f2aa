using System;
using System.Collections;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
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
            // El WCF de Mono deja un hilo del pool esperando en cada sesion abierta (una por
            // visitante del sitio B): sin este minimo, aceptar una sesion nueva espera a que el pool crezca.
            ThreadPool.SetMinThreads(256, 256);

            using (ServiceHost objHost = new ServiceHost(typeof(Service1)))
            {
                objHost.Open();
                foreach (var objEndpoint in objHost.Description.Endpoints)
                    Console.WriteLine("WCF: " + objEndpoint.Address);
                RepetirAvisosDeConexion(objHost);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        //
        // El TcpChannelListener de Mono 6.8 mira su cola de conexiones aceptadas y despues se
        // apunta a esperar, sin bloqueo entre ambos pasos: una conexion que llega en medio queda
        // sin atender hasta que llega otra. Mientras haya conexiones en la cola, se repite el aviso.
        //
        private static void RepetirAvisosDeConexion(ServiceHost objHost)
        {
            foreach (ChannelDispatcher objDispatcher in objHost.ChannelDispatchers)
            {
                object objListener = objDispatcher.Listener;
                FieldInfo fldCola = objListener.GetType().GetField("accepted_clients", BindingFlags.NonPublic | BindingFlags.Instance);
                FieldInfo fldAvisos = objListener.GetType().GetField("accept_handles", BindingFlags.NonPublic | BindingFlags.Instance);
                if (fldCola == null || fldAvisos == null)
                    continue;

                ICollection lstCola = (ICollection)fldCola.GetValue(objListener);
                ICollection lstAvisos = (ICollection)fldAvisos.GetValue(objListener);
                new Thread(delegate ()
                {
                    while (true)
                    {
                        Thread.Sleep(50);
                        if (lstCola.Count == 0)
                            continue;
                        ManualResetEvent[] rgAvisos;
                        lock (lstAvisos.SyncRoot)
                        {
                            rgAvisos = new ManualResetEvent[lstAvisos.Count];
                            lstAvisos.CopyTo(rgAvisos, 0);
                        }
                        foreach (ManualResetEvent objAviso in rgAvisos)
                            objAviso.Set();
                    }
                }) { IsBackground = true }.Start();
            }
        }
    }
}
