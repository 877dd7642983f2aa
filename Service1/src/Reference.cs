namespace Service1 {
    using System.Data;
    using System;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TBaseBBDD", Namespace="http://schemas.datacontract.org/2004/07/SubastasWs.TClassBase")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TSubasta))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TPuja))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TComentario))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TUsuario))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TArticulo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TTotalComentario))]
    public class TBaseBBDD : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ERRORField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ERROR {
            get {
                return this.ERRORField;
            }
            set {
                if ((object.ReferenceEquals(this.ERRORField, value) != true)) {
                    this.ERRORField = value;
                    this.RaisePropertyChanged("ERROR");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TSubasta", Namespace="http://schemas.datacontract.org/2004/07/SubastasWs.TClassBase")]
    [System.SerializableAttribute()]
    public class TSubasta : TBaseBBDD {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TArticulo ArticuloField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TUsuario CompradorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime FechaFinField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime FechaInicioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDArticuloField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDCompradorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDEstadoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDSubastaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDVendedorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumeroPujasField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double PrecioActualField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double PrecioComprarAhoraField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double PrecioInicialField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TUsuario VendedorField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TArticulo Articulo {
            get {
                return this.ArticuloField;
            }
            set {
                if ((object.ReferenceEquals(this.ArticuloField, value) != true)) {
                    this.ArticuloField = value;
                    this.RaisePropertyChanged("Articulo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TUsuario Comprador {
            get {
                return this.CompradorField;
            }
            set {
                if ((object.ReferenceEquals(this.CompradorField, value) != true)) {
                    this.CompradorField = value;
                    this.RaisePropertyChanged("Comprador");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime FechaFin {
            get {
                return this.FechaFinField;
            }
            set {
                if ((this.FechaFinField.Equals(value) != true)) {
                    this.FechaFinField = value;
                    this.RaisePropertyChanged("FechaFin");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime FechaInicio {
            get {
                return this.FechaInicioField;
            }
            set {
                if ((this.FechaInicioField.Equals(value) != true)) {
                    this.FechaInicioField = value;
                    this.RaisePropertyChanged("FechaInicio");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDArticulo {
            get {
                return this.IDArticuloField;
            }
            set {
                if ((this.IDArticuloField.Equals(value) != true)) {
                    this.IDArticuloField = value;
                    this.RaisePropertyChanged("IDArticulo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDComprador {
            get {
                return this.IDCompradorField;
            }
            set {
                if ((this.IDCompradorField.Equals(value) != true)) {
                    this.IDCompradorField = value;
                    this.RaisePropertyChanged("IDComprador");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDEstado {
            get {
                return this.IDEstadoField;
            }
            set {
                if ((this.IDEstadoField.Equals(value) != true)) {
                    this.IDEstadoField = value;
                    this.RaisePropertyChanged("IDEstado");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDSubasta {
            get {
                return this.IDSubastaField;
            }
            set {
                if ((this.IDSubastaField.Equals(value) != true)) {
                    this.IDSubastaField = value;
                    this.RaisePropertyChanged("IDSubasta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDVendedor {
            get {
                return this.IDVendedorField;
            }
            set {
                if ((this.IDVendedorField.Equals(value) != true)) {
                    this.IDVendedorField = value;
                    this.RaisePropertyChanged("IDVendedor");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumeroPujas {
            get {
                return this.NumeroPujasField;
            }
            set {
                if ((this.NumeroPujasField.Equals(value) != true)) {
                    this.NumeroPujasField = value;
                    this.RaisePropertyChanged("NumeroPujas");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double PrecioActual {
            get {
                return this.PrecioActualField;
            }
            set {
                if ((this.PrecioActualField.Equals(value) != true)) {
                    this.PrecioActualField = value;
                    this.RaisePropertyChanged("PrecioActual");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double PrecioComprarAhora {
            get {
                return this.PrecioComprarAhoraField;
            }
            set {
                if ((this.PrecioComprarAhoraField.Equals(value) != true)) {
                    this.PrecioComprarAhoraField = value;
                    this.RaisePropertyChanged("PrecioComprarAhora");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double PrecioInicial {
            get {
                return this.PrecioInicialField;
            }
            set {
                if ((this.PrecioInicialField.Equals(value) != true)) {
                    this.PrecioInicialField = value;
                    this.RaisePropertyChanged("PrecioInicial");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TUsuario Vendedor {
            get {
                return this.VendedorField;
            }
            set {
                if ((object.ReferenceEquals(this.VendedorField, value) != true)) {
                    this.VendedorField = value;
                    this.RaisePropertyChanged("Vendedor");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TArticulo", Namespace="http://schemas.datacontract.org/2004/07/SubastasWs.TClassBase")]
    [System.SerializableAttribute()]
    public class TArticulo : TBaseBBDD {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescripcionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDArticuloField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDCategoriaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ImagenField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NombreField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Descripcion {
            get {
                return this.DescripcionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescripcionField, value) != true)) {
                    this.DescripcionField = value;
                    this.RaisePropertyChanged("Descripcion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDArticulo {
            get {
                return this.IDArticuloField;
            }
            set {
                if ((this.IDArticuloField.Equals(value) != true)) {
                    this.IDArticuloField = value;
                    this.RaisePropertyChanged("IDArticulo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDCategoria {
            get {
                return this.IDCategoriaField;
            }
            set {
                if ((this.IDCategoriaField.Equals(value) != true)) {
                    this.IDCategoriaField = value;
                    this.RaisePropertyChanged("IDCategoria");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Imagen {
            get {
                return this.ImagenField;
            }
            set {
                if ((object.ReferenceEquals(this.ImagenField, value) != true)) {
                    this.ImagenField = value;
                    this.RaisePropertyChanged("Imagen");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Nombre {
            get {
                return this.NombreField;
            }
            set {
                if ((object.ReferenceEquals(this.NombreField, value) != true)) {
                    this.NombreField = value;
                    this.RaisePropertyChanged("Nombre");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TPuja", Namespace="http://schemas.datacontract.org/2004/07/SubastasWs.TClassBase")]
    [System.SerializableAttribute()]
    public class TPuja : TBaseBBDD {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime FechaPujaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDCompradorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDPujaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDSubastaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDUsuarioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double PrecioPujaField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime FechaPuja {
            get {
                return this.FechaPujaField;
            }
            set {
                if ((this.FechaPujaField.Equals(value) != true)) {
                    this.FechaPujaField = value;
                    this.RaisePropertyChanged("FechaPuja");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDComprador {
            get {
                return this.IDCompradorField;
            }
            set {
                if ((this.IDCompradorField.Equals(value) != true)) {
                    this.IDCompradorField = value;
                    this.RaisePropertyChanged("IDComprador");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDPuja {
            get {
                return this.IDPujaField;
            }
            set {
                if ((this.IDPujaField.Equals(value) != true)) {
                    this.IDPujaField = value;
                    this.RaisePropertyChanged("IDPuja");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDSubasta {
            get {
                return this.IDSubastaField;
            }
            set {
                if ((this.IDSubastaField.Equals(value) != true)) {
                    this.IDSubastaField = value;
                    this.RaisePropertyChanged("IDSubasta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDUsuario {
            get {
                return this.IDUsuarioField;
            }
            set {
                if ((this.IDUsuarioField.Equals(value) != true)) {
                    this.IDUsuarioField = value;
                    this.RaisePropertyChanged("IDUsuario");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double PrecioPuja {
            get {
                return this.PrecioPujaField;
            }
            set {
                if ((this.PrecioPujaField.Equals(value) != true)) {
                    this.PrecioPujaField = value;
                    this.RaisePropertyChanged("PrecioPuja");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TTotalComentario", Namespace="http://schemas.datacontract.org/2004/07/SubastasWs.TClassBase")]
    [System.SerializableAttribute()]
    public class TTotalComentario : TBaseBBDD {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TotalNegativoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TotalNeutroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TotalPositivoField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalNegativo {
            get {
                return this.TotalNegativoField;
            }
            set {
                if ((this.TotalNegativoField.Equals(value) != true)) {
                    this.TotalNegativoField = value;
                    this.RaisePropertyChanged("TotalNegativo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalNeutro {
            get {
                return this.TotalNeutroField;
            }
            set {
                if ((this.TotalNeutroField.Equals(value) != true)) {
                    this.TotalNeutroField = value;
                    this.RaisePropertyChanged("TotalNeutro");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalPositivo {
            get {
                return this.TotalPositivoField;
            }
            set {
                if ((this.TotalPositivoField.Equals(value) != true)) {
                    this.TotalPositivoField = value;
                    this.RaisePropertyChanged("TotalPositivo");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TComentario", Namespace="http://schemas.datacontract.org/2004/07/SubastasWs.TClassBase")]
    [System.SerializableAttribute()]
    public class TComentario : TBaseBBDD {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDComentarioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDComentarioCompradorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDComentarioVendedorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDSubastaField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDComentario {
            get {
                return this.IDComentarioField;
            }
            set {
                if ((this.IDComentarioField.Equals(value) != true)) {
                    this.IDComentarioField = value;
                    this.RaisePropertyChanged("IDComentario");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDComentarioComprador {
            get {
                return this.IDComentarioCompradorField;
            }
            set {
                if ((this.IDComentarioCompradorField.Equals(value) != true)) {
                    this.IDComentarioCompradorField = value;
                    this.RaisePropertyChanged("IDComentarioComprador");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDComentarioVendedor {
            get {
                return this.IDComentarioVendedorField;
            }
            set {
                if ((this.IDComentarioVendedorField.Equals(value) != true)) {
                    this.IDComentarioVendedorField = value;
                    this.RaisePropertyChanged("IDComentarioVendedor");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDSubasta {
            get {
                return this.IDSubastaField;
            }
            set {
                if ((this.IDSubastaField.Equals(value) != true)) {
                    this.IDSubastaField = value;
                    this.RaisePropertyChanged("IDSubasta");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TUsuario", Namespace="http://schemas.datacontract.org/2004/07/SubastasWs.TClassBase")]
    [System.SerializableAttribute()]
    public class TUsuario : TBaseBBDD {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CaducidadTarjetaCreditoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodigoPostalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DireccionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime FechaIngresoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDUsuarioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NickNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NombreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PaisField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PoblacionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PorcentajeCompradorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PorcentajeVendedorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProvinciaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TarjetaCreditoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TelefonoMovilField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TokenField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CaducidadTarjetaCredito {
            get {
                return this.CaducidadTarjetaCreditoField;
            }
            set {
                if ((object.ReferenceEquals(this.CaducidadTarjetaCreditoField, value) != true)) {
                    this.CaducidadTarjetaCreditoField = value;
                    this.RaisePropertyChanged("CaducidadTarjetaCredito");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodigoPostal {
            get {
                return this.CodigoPostalField;
            }
            set {
                if ((object.ReferenceEquals(this.CodigoPostalField, value) != true)) {
                    this.CodigoPostalField = value;
                    this.RaisePropertyChanged("CodigoPostal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Direccion {
            get {
                return this.DireccionField;
            }
            set {
                if ((object.ReferenceEquals(this.DireccionField, value) != true)) {
                    this.DireccionField = value;
                    this.RaisePropertyChanged("Direccion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Email {
            get {
                return this.EmailField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailField, value) != true)) {
                    this.EmailField = value;
                    this.RaisePropertyChanged("Email");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime FechaIngreso {
            get {
                return this.FechaIngresoField;
            }
            set {
                if ((this.FechaIngresoField.Equals(value) != true)) {
                    this.FechaIngresoField = value;
                    this.RaisePropertyChanged("FechaIngreso");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDUsuario {
            get {
                return this.IDUsuarioField;
            }
            set {
                if ((this.IDUsuarioField.Equals(value) != true)) {
                    this.IDUsuarioField = value;
                    this.RaisePropertyChanged("IDUsuario");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NickName {
            get {
                return this.NickNameField;
            }
            set {
                if ((object.ReferenceEquals(this.NickNameField, value) != true)) {
                    this.NickNameField = value;
                    this.RaisePropertyChanged("NickName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Nombre {
            get {
                return this.NombreField;
            }
            set {
                if ((object.ReferenceEquals(this.NombreField, value) != true)) {
                    this.NombreField = value;
                    this.RaisePropertyChanged("Nombre");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Pais {
            get {
                return this.PaisField;
            }
            set {
                if ((object.ReferenceEquals(this.PaisField, value) != true)) {
                    this.PaisField = value;
                    this.RaisePropertyChanged("Pais");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.PasswordField, value) != true)) {
                    this.PasswordField = value;
                    this.RaisePropertyChanged("Password");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Poblacion {
            get {
                return this.PoblacionField;
            }
            set {
                if ((object.ReferenceEquals(this.PoblacionField, value) != true)) {
                    this.PoblacionField = value;
                    this.RaisePropertyChanged("Poblacion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PorcentajeComprador {
            get {
                return this.PorcentajeCompradorField;
            }
            set {
                if ((this.PorcentajeCompradorField.Equals(value) != true)) {
                    this.PorcentajeCompradorField = value;
                    this.RaisePropertyChanged("PorcentajeComprador");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PorcentajeVendedor {
            get {
                return this.PorcentajeVendedorField;
            }
            set {
                if ((this.PorcentajeVendedorField.Equals(value) != true)) {
                    this.PorcentajeVendedorField = value;
                    this.RaisePropertyChanged("PorcentajeVendedor");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Provincia {
            get {
                return this.ProvinciaField;
            }
            set {
                if ((object.ReferenceEquals(this.ProvinciaField, value) != true)) {
                    this.ProvinciaField = value;
                    this.RaisePropertyChanged("Provincia");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TarjetaCredito {
            get {
                return this.TarjetaCreditoField;
            }
            set {
                if ((object.ReferenceEquals(this.TarjetaCreditoField, value) != true)) {
                    this.TarjetaCreditoField = value;
                    this.RaisePropertyChanged("TarjetaCredito");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TelefonoMovil {
            get {
                return this.TelefonoMovilField;
            }
            set {
                if ((object.ReferenceEquals(this.TelefonoMovilField, value) != true)) {
                    this.TelefonoMovilField = value;
                    this.RaisePropertyChanged("TelefonoMovil");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Token {
            get {
                return this.TokenField;
            }
            set {
                if ((object.ReferenceEquals(this.TokenField, value) != true)) {
                    this.TokenField = value;
                    this.RaisePropertyChanged("Token");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Service1.IService1", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IService1 {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/RegistrarUsuario", ReplyAction="http://tempuri.org/IService1/RegistrarUsuarioResponse")]
        TUsuario RegistrarUsuario(TUsuario objUsuario);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/ValidarUsuario", ReplyAction="http://tempuri.org/IService1/ValidarUsuarioResponse")]
        TUsuario ValidarUsuario(string strUsuario, string strPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/DimeArticulos", ReplyAction="http://tempuri.org/IService1/DimeArticulosResponse")]
        System.Data.DataSet DimeArticulos();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/BuscarSubastasPorCategorias", ReplyAction="http://tempuri.org/IService1/BuscarSubastasPorCategoriasResponse")]
        System.Data.DataSet BuscarSubastasPorCategorias(int intIDCategoria);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/BuscarMisSubastasPorCategorias", ReplyAction="http://tempuri.org/IService1/BuscarMisSubastasPorCategoriasResponse")]
        System.Data.DataSet BuscarMisSubastasPorCategorias(int intIDCategoria, int intIDUsuario);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/BuscarSubastasPorNombre", ReplyAction="http://tempuri.org/IService1/BuscarSubastasPorNombreResponse")]
        System.Data.DataSet BuscarSubastasPorNombre(string strNombre);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/BuscarCategorias", ReplyAction="http://tempuri.org/IService1/BuscarCategoriasResponse")]
        System.Data.DataSet BuscarCategorias();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/VerDetalleSubasta", ReplyAction="http://tempuri.org/IService1/VerDetalleSubastaResponse")]
        TSubasta VerDetalleSubasta(int intIDSubasta);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/CrearSubasta", ReplyAction="http://tempuri.org/IService1/CrearSubastaResponse")]
        int CrearSubasta(TSubasta objSubasta);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/PujarSubasta", ReplyAction="http://tempuri.org/IService1/PujarSubastaResponse")]
        int PujarSubasta(TPuja objPuja);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/ComprarAhora", ReplyAction="http://tempuri.org/IService1/ComprarAhoraResponse")]
        int ComprarAhora(TSubasta objSubasta);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/ConsultarComentarios", ReplyAction="http://tempuri.org/IService1/ConsultarComentariosResponse")]
        TTotalComentario ConsultarComentarios(int intID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/CrearComentario", ReplyAction="http://tempuri.org/IService1/CrearComentarioResponse")]
        int CrearComentario(TComentario objComentario);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/VerPujas", ReplyAction="http://tempuri.org/IService1/VerPujasResponse")]
        System.Data.DataSet VerPujas(int intSubasta);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        
        public Service1Client() {
        }
        
        public Service1Client(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public Service1Client(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service1Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service1Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public TUsuario RegistrarUsuario(TUsuario objUsuario) {
            return base.Channel.RegistrarUsuario(objUsuario);
        }
        
        public TUsuario ValidarUsuario(string strUsuario, string strPassword) {
            return base.Channel.ValidarUsuario(strUsuario, strPassword);
        }
        
        public System.Data.DataSet DimeArticulos() {
            return base.Channel.DimeArticulos();
        }
        
        public System.Data.DataSet BuscarSubastasPorCategorias(int intIDCategoria) {
            return base.Channel.BuscarSubastasPorCategorias(intIDCategoria);
        }
        
        public System.Data.DataSet BuscarMisSubastasPorCategorias(int intIDCategoria, int intIDUsuario) {
            return base.Channel.BuscarMisSubastasPorCategorias(intIDCategoria, intIDUsuario);
        }
        
        public System.Data.DataSet BuscarSubastasPorNombre(string strNombre) {
            return base.Channel.BuscarSubastasPorNombre(strNombre);
        }
        
        public System.Data.DataSet BuscarCategorias() {
            return base.Channel.BuscarCategorias();
        }
        
        public TSubasta VerDetalleSubasta(int intIDSubasta) {
            return base.Channel.VerDetalleSubasta(intIDSubasta);
        }
        
        public int CrearSubasta(TSubasta objSubasta) {
            return base.Channel.CrearSubasta(objSubasta);
        }
        
        public int PujarSubasta(TPuja objPuja) {
            return base.Channel.PujarSubasta(objPuja);
        }
        
        public int ComprarAhora(TSubasta objSubasta) {
            return base.Channel.ComprarAhora(objSubasta);
        }
        
        public TTotalComentario ConsultarComentarios(int intID) {
            return base.Channel.ConsultarComentarios(intID);
        }
        
        public int CrearComentario(TComentario objComentario) {
            return base.Channel.CrearComentario(objComentario);
        }
        
        public System.Data.DataSet VerPujas(int intSubasta) {
            return base.Channel.VerPujas(intSubasta);
        }
    }
}
