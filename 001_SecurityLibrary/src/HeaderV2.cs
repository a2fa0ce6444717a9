using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Linq;


namespace Security.Library
{
    #region HeaderV2

    /// <summary>
    /// Clase que representa la cabecera de mensaje versión 2
    /// </summary>
    internal sealed class HeaderV2
    {
        #region Private Properties

        private byte _version;
        
        private string _source;
        private List<string> _destinations;
          
        /// <summary>
        /// Entries are keyed by destination certificate serial. The Contents getter writes out
        /// these entries, not Destinations.
        /// </summary>
        private List<KeyValuePair<string, byte[]>> _exportedSymmetricKeys;

        private byte[] _signature;

        #endregion

        #region Public Methods

        /// <summary>
        /// Metodo que inicializa la cabecera, para que su contenido es conocido.
        /// </summary>
        public HeaderV2()
        {
            _destinations = new List<string>();
            _exportedSymmetricKeys = new List<KeyValuePair<string, byte[]>>();
        }

        /// <summary>
        /// Propiedad de versión de cabecera, version Fija V2
        /// </summary>
        public byte Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        /// <summary>
        /// Propiedad de la lista de certificados destinatario
        /// </summary>
        public List<string> Destinations
        {
            get
            {
                return _destinations;
            }
        }

        /// <summary>
        /// Propiedad de certificado serial del emisor
        /// </summary>
        public string Source
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;
            }
        }
      
        /// <summary>
        /// Propiedad de certificado exportado
        /// </summary>
        public List<KeyValuePair<string, byte[]>> ExportedSymmetricKeys
        {
            get
            {
                return _exportedSymmetricKeys;
            }
        }

        /// <summary>
        /// Propiedad de firma digital RSA del mensaje.
        /// </summary>
        public byte[] Signature
        {
            get
            {
                return _signature;
            }
            set
            {
                _signature = value;
            }
        }

        /// <summary>
        /// Propiedad de contenido de cabecera
        /// </summary>
        public byte[] Contents
        {
            get
            {
                //string de xml con todos los datos
                //serializar en binario para convertir xml a bytes.

                XDocument securityHeader = new XDocument(
                    new XElement("SecurityHeader",
                                new XAttribute("Version", _version),
                                new XElement("Source",
                                    new XAttribute("CertificateSerial", _source),
                                    from symmetricKey in _exportedSymmetricKeys
                                 select new XElement("DestinationKey",
                                           new XAttribute("CertificateSerial", symmetricKey.Key),
                                           Convert.ToBase64String(symmetricKey.Value))),
                                           new XElement("Signature", Convert.ToBase64String(_signature))));

                    // In the document built above, DestinationKey elements sit inside Source, one
                    // per exported key with its bytes in base 64, and Signature is a sibling of
                    // Source. A null Source or Signature throws while the document is built.
                    string value = securityHeader.ToString();
                    

                    BinaryFormatter f = new BinaryFormatter();
                    byte[] headerSerialized;

                    using (MemoryStream m = new MemoryStream())
                    {
                        // The XML text is written as a single BinaryFormatter string record, which
                        // is the only shape the setter accepts.
                        f.Serialize(m, value);
                        
                        m.Seek(0, SeekOrigin.Begin);
                        headerSerialized = m.ToArray();
                    }

                    // Three prefix bytes come first: two size bytes left at zero, then the
                    // version. The setter skips all three.
                    byte[] output = new byte[headerSerialized.Length + 3];

                    Buffer.BlockCopy(headerSerialized, 0, output, 3, headerSerialized.Length);
                    //load header size
                    output[0] = 0x00;
                    output[1] = 0x00;
                    //load header version
                    output[2] = _version;

                    return output;
                
            }
            set
            {
                string securityHeader;

                BinaryFormatter f = new BinaryFormatter();
                // The binder rejects every type lookup. A plain string record is read without a
                // lookup, so only a serialized string gets through and anything else throws.
                f.Binder = new StringOnlyBinder();

                //obtener cabecera. 
                using (MemoryStream m = new MemoryStream())
                {
                    // Input shorter than 3 bytes makes the count negative and throws.
                    m.Write(value, 3, value.Length - 3);
                    m.Seek(0, SeekOrigin.Begin);
                    securityHeader = (string)f.Deserialize(m);
                }

                //XML INPUT
                XDocument doc = XDocument.Parse(securityHeader);

                // The version comes from the XML attribute, not from prefix byte 2. Single()
                // throws when an element or attribute is missing or repeated, and Convert.ToByte
                // throws for values outside 0–255.
                _version = Convert.ToByte(doc.Elements("SecurityHeader").Single().Attributes("Version").Single().Value);
                _source = doc.Elements("SecurityHeader").Single().Elements("Source").Single().Attributes("CertificateSerial").Single().Value;

                //llave de destino y serial de certificado destino
                foreach (XElement destination in doc.Elements("SecurityHeader").Single().Elements("Source").Elements("DestinationKey"))
                {
                    string serial = destination.Attributes("CertificateSerial").Single().Value;
                    byte[] key = Convert.FromBase64String(destination.Value);

                    // Entries are appended to whatever the lists already hold, so setting Contents
                    // twice on one instance duplicates them. A header with no DestinationKey
                    // elements leaves both lists unchanged.
                    _destinations.Add(serial);
                    _exportedSymmetricKeys.Add(new KeyValuePair<string, byte[]>(serial,key));
                }

                _signature = Convert.FromBase64String(doc.Elements("SecurityHeader").Single().Elements("Signature").Single().Value);
            }
        }

        public void Initialize()
        {
            // Contents writes this value both into prefix byte 2 and into the XML Version
            // attribute.
            Version = 2;
        }

     #endregion
    }

    #endregion

    #region StringOnlyBinder

    /// <summary>
    /// Binder que impide deserializar cualquier tipo distinto de una cadena de texto
    /// </summary>
    internal sealed class StringOnlyBinder : SerializationBinder
    {
        /// <summary>
        /// This throws for every type name, so deserialization succeeds only when no type needs
        /// binding.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            throw new SerializationException("Tipo no permitido en cabecera: " + typeName);
        }
    }

    #endregion
}
