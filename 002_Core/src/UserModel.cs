/*
 * Holds the signed-in user's profile and quota for the session.
 */
namespace Core
{
    public class UserModel
    {
        public string Name { get; set; }

        public string Email { get; set; }

        public long UsageQuota { get; set; }

        public string Company { get; set; }

        public long Quota { get; set; }

        public string CertificateSerialNumber { get; set; }

        /// <summary>
        /// Copies the six profile and quota fields from a client response; UserInfoService is where
        /// Quota and UsageQuota get their usage-summary totals.
        /// </summary>
        public static UserModel Create(ClientResponse clientUser)
        {
            return new UserModel
            {
                Email = clientUser.Email,
                Name = clientUser.Name,
                Company = clientUser.Company,
                Quota = clientUser.Quota,
                UsageQuota = clientUser.UsageQuota,
                CertificateSerialNumber = clientUser.CertificateSerialNumber
            };
        }
    }
}
