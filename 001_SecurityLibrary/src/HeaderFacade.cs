/*
 * Hides three header formats behind one object; the version number selects which one is in use.
 * Setting HeaderVersion, directly or through HeaderContents, creates an empty header object of
 * that version. Every other member reads or writes only the object for the current version. Any
 * version other than 1 or 2 maps to the third format, and that includes the default of 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Cryptography;

namespace Security.Library
{
    public sealed class HeaderFacade
    {
        private HeaderV1 _headerV1;
        private HeaderV2 _headerV2;
        private HeaderV3 _headerV3;
        private int _headerVersion = 0;
        /// <summary>
        /// Assigning discards the current header of that version, even when the value is unchanged.
        /// For example, setting 2 twice drops any destinations added in between.
        /// </summary>
        public int HeaderVersion { get => _headerVersion; set { _headerVersion = value; Initialize(); } }
        public byte[] HeaderContents
        {
            get
            {
                // With no version ever set, the default arm runs while _headerV3 is still null, so
                // a version or contents assignment must come first.
                return _headerVersion switch
                {
                    1 => _headerV1.Contents,
                    2 => _headerV2.Contents,
                    _ => _headerV3.Contents,
                };
            }
            set
            {
                // The version is read from the third byte: for example, value[2] = 2 selects
                // HeaderV2, and 7 selects HeaderV3. An array shorter than three bytes throws
                // IndexOutOfRangeException.
                var version = value[2];
                // Going through the property makes Initialize create the header object before
                // Contents is assigned below.
                HeaderVersion = version;
                switch (_headerVersion)
                {
                    case 1:
                        _headerV1.Contents = value;
                        break;
                    case 2:
                        _headerV2.Contents = value;
                        break;
                    default:
                        _headerV3.Contents = value;
                        break;
                }
            }
        }
        public HeaderFacade() { }

        void Initialize()
        {
            switch (_headerVersion)
            {
                case 1: _headerV1 = new HeaderV1(); break;
                case 2: _headerV2 = new HeaderV2(); break;
                default: _headerV3 = new HeaderV3(); break;
            }
        }

        internal void SetSource(string sourceSerial)
        {
            switch (_headerVersion)
            {
                case 1: _headerV1.SourceCertificateSerial= sourceSerial; break;
                case 2: _headerV2.Source = sourceSerial; break;
                default: _headerV3.Source = sourceSerial; break;
            }
        }
        internal void InitializeHeader()
        {
            switch (_headerVersion)
            {
                case 1: _headerV1.Initialize(); break;
                case 2: _headerV2.Initialize(); break;
                default: _headerV3.Initialize(); break;
            }
        }

        internal void SetSignature(byte[] signature,string source)
        {
            switch (_headerVersion)
            {
                case 1: _headerV1.Signature = signature; break;
                case 2: _headerV2.Signature = signature; break;
                // Only version 3 stores the signer separately from the source.
                default: _headerV3.Signature = signature;
                    _headerV3.SourceSignature = source; break;
            }
        }
        internal void AddExportedSymetricKey(string serial, byte[] key)
        {
            switch (_headerVersion)
            {
                case 1:
                    // Version 1 holds a single destination and key, so a second call overwrites
                    // the first. Versions 2 and 3 append an entry.
                    _headerV1.DestinationCertificateSerial = serial;
                    _headerV1.ExportedSymmetricKey = key;
                    break;
                case 2:
                    _headerV2.Destinations.Add(serial);
                    _headerV2.ExportedSymmetricKeys.Add(new KeyValuePair<string, byte[]>(serial, key));
                    break;
                default:
                    _headerV3.Destinations.Add(serial);
                    _headerV3.ExportedSymmetricKeys.Add(new KeyValuePair<string, byte[]>(serial, key));
                    break;
            }
        }
        internal byte[] GetSignature()
        {
            return _headerVersion switch
            {
                1 => _headerV1.Signature,
                2 => _headerV2.Signature,
                _ => _headerV3.Signature,
            };
        }
        public string GetSourceSignature()
        {
            // Version 2 keeps no signer next to the signature, so it gives its Source.
            return _headerVersion switch
            {
                1 => _headerV1.SourceCertificateSerial,
                2 => _headerV2.Source,
                _ => _headerV3.SourceSignature,
            };
        }
        internal byte[] GetExportedSymetricKey(string serial)
        {
            switch (_headerVersion)
            {
                case 1:
                    // Version 1 ignores serial and returns its only key.
                    return _headerV1.ExportedSymmetricKey;
                case 2:
                    // First throws InvalidOperationException when no exported key matches serial.
                    return (from s in _headerV2.ExportedSymmetricKeys where s.Key == serial select s.Value).First();
                default:
                    return (from s in _headerV3.ExportedSymmetricKeys where s.Key == serial select s.Value).First();
            }
        }
        public bool IsSourceInHeader(string source)
        {
            switch (_headerVersion)
            {
                case 1:
                    return _headerV1.SourceCertificateSerial == source;
                case 2:
                    return _headerV2.Source == source;
                default:
                    return _headerV3.Source == source;
            }
        }
        public bool IsDestinationInHeader(string destination)
        {
            switch (_headerVersion)
            {
                case 1:
                    return _headerV1.DestinationCertificateSerial == destination;
                case 2:
                    return _headerV2.Destinations.Contains(destination);
                default:
                    return _headerV3.Destinations.Contains(destination);
            }
        }
        public List<string> Destinations
        {
            get
            {
                return _headerVersion switch
                {
                    1 => new List<string> { _headerV1.DestinationCertificateSerial },
                    2 => _headerV2.Destinations,
                    _ => _headerV3.Destinations,
                };
            }
        }
        public string Source
        {
            get
            {
                return _headerVersion switch
                {
                    1 => _headerV1.SourceCertificateSerial,
                    2 => _headerV2.Source,
                    _ => _headerV3.Source,
                };
            }
        }
    }
}
