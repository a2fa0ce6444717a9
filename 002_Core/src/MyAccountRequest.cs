/*
 * Request body posted to the client update endpoint carrying name and email.
 */
namespace Core {
    public class MyAccountRequest {
        public string Name { get; set; }
        public string Email { get; set; }
        public byte[] Avatar { get; set; }
    }
}
