/*
 * Loads certificates by serial number; params lets a caller pass one or several.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Security.Library;

namespace Core
{
    public interface ICertificateService
    {
        Task<List<Certificate>> LoadListCertificatesAsync(params string[] certificatesSerialNumber);
    }
}
