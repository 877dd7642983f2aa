using System;
using System.Collections;
using System.Collections.Generic;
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
        // Con netTcpBinding el Listener del dispatcher es un TransactionChannelListener que guarda
        // el TcpChannelListener en su campo inner_listener.
        // Tras sacar una conexion de la cola, el listener recorre sus canales aceptados
        // (accepted_channels) y lee el extremo remoto de cada uno: un canal que se esta cerrando
        // lanza una excepcion y la conexion recien sacada se pierde sin atender ni cerrar. Con
        // sesiones net.tcp ese recorrido no sirve de nada, asi que los canales no se guardan.
        //
        private static void RepetirAvisosDeConexion(ServiceHost objHost)
        {
            foreach (ChannelDispatcher objDispatcher in objHost.ChannelDispatchers)
            {
                object objListener = objDispatcher.Listener;
                FieldInfo fldInterno;
                while ((fldInterno = objListener.GetType().GetField("inner_listener", BindingFlags.NonPublic | BindingFlags.Instance)) != null)
                    objListener = fldInterno.GetValue(objListener);
                FieldInfo fldCola = objListener.GetType().GetField("accepted_clients", BindingFlags.NonPublic | BindingFlags.Instance);
                FieldInfo fldAvisos = objListener.GetType().GetField("accept_handles", BindingFlags.NonPublic | BindingFlags.Instance);
                FieldInfo fldCanales = objListener.GetType().GetField("accepted_channels", BindingFlags.NonPublic | BindingFlags.Instance);
                if (fldCola == null || fldAvisos == null || fldCanales == null)
                    continue;
                fldCanales.SetValue(objListener, Activator.CreateInstance(typeof(TCanalesSinGuardar<>).MakeGenericType(fldCanales.FieldType.GetGenericArguments())));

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

        private class TCanalesSinGuardar<TCanal> : SynchronizedCollection<TCanal>
        {
            protected override void InsertItem(int intIndice, TCanal objCanal)
            {
            }
        }
    }
}
