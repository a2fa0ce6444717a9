using Xunit;

namespace Core.Tests
{
    [Collection("app")]
    public class LoginTests
    {
        private readonly AppFixture _app;

        public LoginTests(AppFixture app) => _app = app;

        [Fact]
        public void A2_A3_RegisteredPersonLogsInAndMakesPin()
        {
            using (var app = Steps.AtHome(_app, out _))
                Assert.Contains(Resource.ScanQRCode, app.Show());
        }
    }
}
