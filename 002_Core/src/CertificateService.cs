/*
 * Resolves certificates by serial number. It first looks in the local LiteDB collection, then
 * fetches the rest in one authorized POST, caches the response and reads those back. The returned
 * list keeps input order and holds null wherever neither source had the serial. Entries of the
 * caller's array are blanked as they are resolved, so the argument is changed after the call.
 */
using LiteDB;
using Newtonsoft.Json;
using Security.Library;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Core
{
    public class CertificateService : ICertificateService
    {
        private readonly IHttpApiRequest _httpApiRequest;
        private readonly IAuthorizationService _authorizationService;

        public CertificateService(IHttpApiRequest httpApiRequest, IAuthorizationService authorizationService)
        {
            _authorizationService = authorizationService;
            _httpApiRequest = httpApiRequest;
        }

        public async Task<List<Certificate>> LoadListCertificatesAsync(params string[] certificatesSerialNumber)
        {
            // One slot per input, pre-filled with null, so that certificates[i] lines up with
            // serial i.
            var certificates = new List<Certificate>(certificatesSerialNumber.Length);
            for (int i = 0; i < certificatesSerialNumber.Length; i++)
            {
                certificates.Add(null);
                var certificate = StoreService.Instance.GetCollection<CertificateModel>().FindById(certificatesSerialNumber[i]);
                if (certificate != null)
                {
                    certificates[i] = new Certificate(certificate.UserIdentification,
                                                      certificate.Certificate,
                                                      Util.CryptoParameters);
                    // Blanking marks the serial as found locally so needsLoad skips it; this
                    // writes into the caller's array.
                    certificatesSerialNumber[i] = string.Empty;
                }

            }

            // This query is lazy: the POST, the Any check and the loop each read the array's
            // current contents again.
            var needsLoad = certificatesSerialNumber.Where(w => !string.IsNullOrEmpty(w));

            if (needsLoad.Any())
            {
                var results = await _httpApiRequest.PostAsync<CertificateModel[]>("/api/client/certificates", needsLoad,
                                                        await _authorizationService.GetAuthorizationHeaderAsync());

                // Caches the fetched models under their BsonId, so the lookups below find them
                // locally.
                StoreService.Instance.GetCollection<CertificateModel>().Upsert(results);

                // Worked case: for input ["a","a"] with nothing cached, the first pass finds index
                // 0 and blanks it, and the second pass then finds index 1.
                foreach (var r in needsLoad)
                {
                    // Finds the original slot, then blanks it, so a duplicate serial finds its
                    // next position.
                    var index = Array.IndexOf(certificatesSerialNumber, r);
                    certificatesSerialNumber[index] = string.Empty;
                    // A certificate the service did not return leaves its slot null.
                    var model = StoreService.Instance.GetCollection<CertificateModel>().FindById(r);

                    if (model != null)
                        certificates[index] = new Certificate(model.UserIdentification,
                                                           model.Certificate,
                                                           Util.CryptoParameters);
                }
            }

            return certificates;
        }
    }
}
