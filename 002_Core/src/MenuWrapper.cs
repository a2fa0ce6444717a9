/*
 * Plain set of display strings that the menu service fills and the menu view model exposes for
 * binding.
 */
using System;

namespace Core
{
    public class MenuWrapper
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Storage { get; set; }
        public string CertificateSerialNumber { get; set; }
        public string Version { get; set; }
    }
}
