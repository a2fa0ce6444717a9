/*
 * Holds a version 1 message header as one fixed 323-byte buffer, and each property reads or writes
 * its own slice of that buffer. The layout is a big-endian size in bytes 0-1, the version in byte
 * 2, the destination and source certificate serials as 20 ASCII characters each in bytes 3-22 and
 * 23-42, a 128-byte exported symmetric key in bytes 67-194 and a 128-byte signature in bytes
 * 195-322. A received header is loaded whole through Contents and then read field by field, while
 * a new one is set up with Initialize and the field setters.
 */
using System;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using Security.Library;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Security.Library
{
    #region HeaderV1

    /// <summary>
    /// Clase que representa la cabecera de mensaje version V1
    /// </summary>
    public sealed class HeaderV1
    {
        #region Private Properties

        private byte[] _header;

        #endregion

        #region Public Methods

        /// <summary>
        /// Metodo que inicializa la cabecera, para que su contenido es conocido.
        /// </summary>
       public HeaderV1()
        {
            // Zero-filled by the runtime, so Size and Version read 0 until Initialize or Contents
            // writes them.
            _header = new byte[323];
        }
        
        /// <summary>
        /// Propiedad de tamaño de cabecera
        /// </summary>
        public uint Size
        {
            get
            {
                // Reads bytes 0 and 1 as a big-endian 16-bit number; for 0x01, 0x43 this gives
                // 323.
                return ((uint)_header[0]) << 8 | (uint)_header[1];
            }
            set
            {
                // Only the low 16 bits are kept: 323 is written as 0x01 then 0x43, and anything
                // above 65535 loses its upper bits.
                _header[0] = (byte)((value >> 8) & 0x000000ff);
                _header[1] = (byte)(value & 0x000000ff);
            }
        }

        /// <summary>
        /// Propiedad de versión de cabecera
        /// </summary>
        public byte Version
        {
            get
            {
                return _header[2];
            }
            set
            {
                _header[2] = value;
            }
        }

        /// <summary>
        /// Propiedad de certificado serial del destinatario
        /// </summary>
        public string DestinationCertificateSerial
        {
            get
            {
                //trim cabecera
                int index = 3;
                int j = 20;
                // Skips leading '0' characters two at a time, only while both bytes of the pair
                // are '0'. Example: fifteen '0's then 12345 skips seven pairs, stops at index 17
                // with j at 6, and returns 012345; twenty '0's return an empty string.
                while (_header[index] == 0x30 && _header[index + 1] == 0x30 && j > 0)
                {
                    index += 2;
                    j -= 2;
                }

                return new ASCIIEncoding().GetString(_header, index, j);
            }

            set
            {
                // Field width in characters; a value of 20 or more characters keeps only its last
                // 20, so a 25-character serial drops its first 5.
                int length = 20;

                byte[] output = new ASCIIEncoding().GetBytes(value);

                //se añaden cero's no significativos
                if (output.Length < length)
                {
                    // A short serial is right-aligned in the field and the loop fills the gap on
                    // the left with '0' (0x30): for 12345 the text lands in bytes 18-22 and bytes
                    // 3-17 become '0'.
                    Buffer.BlockCopy(output, 0, _header, 3 + (length - output.Length), output.Length);

                    for (int index = 0; index < (length - output.Length); index++)
                    {
                        _header[3 + index] = 0x30;
                    }
                }
                else
                    Buffer.BlockCopy(output, output.Length - length, _header, 3, length);
            }
        }

        /// <summary>
        /// Propiedad de certificado serial del emisor
        /// </summary>
        public string SourceCertificateSerial
        {
            get
            {
                //trim cabecera
                int index = 23;
                int j = 20;
                // Same pair-wise trimming as DestinationCertificateSerial, starting at byte 23;
                // when j reaches 0 the result is empty.
                while (_header[index] == 0x30 && _header[index + 1] == 0x30 && j > 0)
                {
                    index += 2;
                    j -= 2;
                }

                return new ASCIIEncoding().GetString(_header, index, j);
            }

            set
            {
                byte[] output = new ASCIIEncoding().GetBytes(value);

                int length = 20;

                //se añaden cero's no significativos
                if (output.Length < length)
                {
                    // Right-aligns a short serial in bytes 23-42 and pads the left with '0';
                    // longer values keep their last 20 characters.
                    Buffer.BlockCopy(output, 0, _header, 23 + (length - output.Length), output.Length);

                    for (int index = 0; index < (length - output.Length); index++)
                    {
                        _header[23 + index] = 0x30;
                    }
                }
                else
                    Buffer.BlockCopy(output, output.Length - length, _header, 23, length);
            }
        }

        /// <summary>
        /// Propiedad de llave simetrica exportada con llave pública (RSA) 
        /// </summary>
        public byte[] ExportedSymmetricKey
        {
            get
            {
                byte[] exportedSymmetricKey = new byte[128];
                
                // Returns a copy, so changes to the returned array do not reach the header.
                Buffer.BlockCopy(_header, 67, exportedSymmetricKey, 0, 128);

                return exportedSymmetricKey;
            }
            set
            {
                // The value must hold at least 128 bytes or BlockCopy throws; bytes past the first
                // 128 are ignored.
                Buffer.BlockCopy(value, 0, _header, 67, 128);
            }
        }

        /// <summary>
        /// Propiedad de firma digital RSA del mensaje.
        /// </summary>
        public byte[] Signature
        {
            get
            {
                byte[] signature = new byte[128];

                Buffer.BlockCopy(_header, 195, signature, 0, 128);

                return signature;
            }
            set
            {
                Buffer.BlockCopy(value, 0, _header, 195, 128);
            }
        }

        /// <summary>
        /// Propiedad de contenido de cabecera
        /// </summary>
        public byte[] Contents
        {
            get
            {
                byte[] output = new byte[323];

                Buffer.BlockCopy(_header, 0, output, 0, 323);

                return output;
            }
            set
            {
                // Overwrites all 323 bytes; a shorter array makes BlockCopy throw and a longer one
                // has its extra bytes ignored.
                Buffer.BlockCopy(value, 0, _header, 0, 323);
            }
        }

        public void Initialize()
        {
            _header.Initialize();
            // Size is the whole buffer length, 323, since every field of this header has a fixed
            // width.
            Size = 323;
            Version = 1;
        }


        #endregion
    }

    #endregion

}
