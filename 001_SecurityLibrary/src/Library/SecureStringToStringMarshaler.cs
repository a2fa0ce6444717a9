using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Security.Library.Library
{
    /// <summary>
    /// Exposes a SecureString as a managed string for the key derivation. The caller's
    /// SecureString is left as it is (callers reuse it); the unmanaged copy is zeroed and freed on
    /// Dispose.
    /// </summary>
    public sealed class SecureStringToStringMarshaler : IDisposable
    {
        private IntPtr _unmanaged;

        public SecureStringToStringMarshaler(SecureString secureString)
        {
            _unmanaged = Marshal.SecureStringToGlobalAllocUnicode(secureString);
            String = Marshal.PtrToStringUni(_unmanaged);
        }

        public string String { get; private set; }

        public void Dispose()
        {
            if (_unmanaged != IntPtr.Zero)
            {
                Marshal.ZeroFreeGlobalAllocUnicode(_unmanaged);
                _unmanaged = IntPtr.Zero;
            }
            String = null;
        }
    }
}
