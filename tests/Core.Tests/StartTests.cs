using Xamarin.Essentials;
using Xunit;

namespace Core.Tests
{
    [Collection("app")]
    public class StartTests
    {
        private readonly AppFixture _app;

        public StartTests(AppFixture app) => _app = app;

        [Fact]
        public void A1_WithoutSessionLogin_AfterPinMadePinEnter()
        {
            var phone = _app.NewPhone();
            using (var app = _app.Start(phone))
                app.WaitFor("LoginPage");

            // What PinCreatedViewModel stores once a PIN is made; the next start asks for it.
            Preferences.Set("lck", true);
            using (var app = _app.Start(phone))
                Assert.Contains(Resource.ForgotPin, app.WaitFor("PinAccessPage"));
        }
    }
}
