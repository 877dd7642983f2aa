using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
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
                SincronizarContextosDeSesion(objHost);
                PrepararSerializadores(objHost);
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
        // sesiones net.tcp ese recorrido no sirve de nada: la coleccion TCanalesAceptados no los guarda.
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
                fldCanales.SetValue(objListener, Activator.CreateInstance(typeof(TCanalesAceptados<>).MakeGenericType(fldCanales.FieldType.GetGenericArguments())));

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

        //
        // Coleccion accepted_channels del listener. No guarda los canales (ver arriba). Ademas, todos
        // los canales de un listener comparten un BinaryMessageEncoder, y cada uno le pone su
        // diccionario de sesion (CurrentWriterSession) al escribir, sin bloqueo: dos respuestas a la
        // vez mezclan los diccionarios y el cliente no puede leer la suya. Cada canal nuevo pasa por
        // aqui antes de abrirse y recibe su propia copia del codificador.
        //
        private class TCanalesAceptados<TCanal> : SynchronizedCollection<TCanal>
        {
            protected override void InsertItem(int intIndice, TCanal objCanal)
            {
                FieldInfo fldInfo = objCanal.GetType().GetField("info", BindingFlags.NonPublic | BindingFlags.Instance);
                object objInfo = Copiar(fldInfo.GetValue(objCanal));
                PropertyInfo prpCodificador = objInfo.GetType().GetProperty("MessageEncoder");
                prpCodificador.SetValue(objInfo, Copiar(prpCodificador.GetValue(objInfo)));
                fldInfo.SetValue(objCanal, objInfo);
            }

            private static object Copiar(object objOriginal)
            {
                return typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objOriginal, null);
            }
        }

        //
        // El proveedor de contextos por sesion de Mono 6.8 guarda el de cada sesion nueva en un
        // Dictionary sin bloqueo: dos sesiones que empiezan a la vez (dos visitantes del sitio B)
        // lo corrompen y la llamada de una de ellas se queda sin respuesta. Sus llamadas pasan a
        // hacerse de una en una.
        //
        private static void SincronizarContextosDeSesion(ServiceHost objHost)
        {
            foreach (ChannelDispatcher objDispatcher in objHost.ChannelDispatchers)
                foreach (EndpointDispatcher objEndpoint in objDispatcher.Endpoints)
                    if (objEndpoint.DispatchRuntime.InstanceContextProvider != null)
                        objEndpoint.DispatchRuntime.InstanceContextProvider = new TContextosSincronizados(objEndpoint.DispatchRuntime.InstanceContextProvider);
        }

        private class TContextosSincronizados : IInstanceContextProvider
        {
            private IInstanceContextProvider objProveedor;

            public TContextosSincronizados(IInstanceContextProvider objProveedor)
            {
                this.objProveedor = objProveedor;
            }

            public InstanceContext GetExistingInstanceContext(Message objMensaje, IContextChannel objCanal)
            {
                lock (objProveedor)
                    return objProveedor.GetExistingInstanceContext(objMensaje, objCanal);
            }

            public void InitializeInstanceContext(InstanceContext objContexto, Message objMensaje, IContextChannel objCanal)
            {
                lock (objProveedor)
                    objProveedor.InitializeInstanceContext(objContexto, objMensaje, objCanal);
            }

            public bool IsIdle(InstanceContext objContexto)
            {
                lock (objProveedor)
                    return objProveedor.IsIdle(objContexto);
            }

            public void NotifyIdle(InstanceContextIdleCallback objAviso, InstanceContext objContexto)
            {
                lock (objProveedor)
                    objProveedor.NotifyIdle(objAviso, objContexto);
            }
        }

        //
        // El formateador de cada operacion guarda los serializadores de sus partes en un Dictionary
        // que llena la primera vez que las usa, sin bloqueo: dos sesiones que usan a la vez una
        // operacion por primera vez lo corrompen y una respuesta no llega a enviarse. Se llena aqui,
        // antes de atender a nadie, y despues solo se lee.
        //
        private static void PrepararSerializadores(ServiceHost objHost)
        {
            BindingFlags bflInterno = BindingFlags.NonPublic | BindingFlags.Instance;
            foreach (ChannelDispatcher objDispatcher in objHost.ChannelDispatchers)
                foreach (EndpointDispatcher objEndpoint in objDispatcher.Endpoints)
                    foreach (DispatchOperation objOperacion in objEndpoint.DispatchRuntime.Operations)
                    {
                        FieldInfo fldFormateador = objOperacion.Formatter == null ? null : objOperacion.Formatter.GetType().GetField("impl", bflInterno);
                        object objFormateador = fldFormateador == null ? null : fldFormateador.GetValue(objOperacion.Formatter);
                        MethodInfo metSerializador = objFormateador == null ? null : objFormateador.GetType().GetMethod("GetSerializer", bflInterno);
                        if (metSerializador == null)
                            continue;
                        foreach (MessageDescription objMensaje in (MessageDescriptionCollection)objFormateador.GetType().BaseType.GetField("messages", bflInterno).GetValue(objFormateador))
                        {
                            foreach (MessagePartDescription objParte in objMensaje.Body.Parts)
                                metSerializador.Invoke(objFormateador, new object[] { objParte });
                            if (objMensaje.Body.ReturnValue != null)
                                metSerializador.Invoke(objFormateador, new object[] { objMensaje.Body.ReturnValue });
                        }
                    }
        }
    }
}
