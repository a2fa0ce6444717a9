/*
 * Covers login, PIN creation, PIN entry after a restart, the wrong-PIN block and ForgotPin.
 * AtLogin and Restarted bring a new account to the Login or PIN screen. Restarts reuse a phone's
 * data folder to check what the app kept. The block test also reads and rewrites the phone's
 * "pbtk" preference directly, through the data folder that NewPhone set for this process.
 */
using System;
using System.Threading;
using Xamarin.Essentials;
using Xunit;

namespace Core.Tests
{
    [Collection("app")]
    public class LoginTests
    {
        private const string Password = "Abc123!x";
        private readonly AppFixture _app;

        public LoginTests(AppFixture app) => _app = app;

        /// <summary>A new account registered on a new phone: the app at the Login screen.</summary>
        private AppRun AtLogin(string email)
        {
            // The caller owns the returned AppRun and must dispose it.
            var app = _app.Start(_app.NewPhone());
            Steps.Register(app, email, Steps.NewPerson().Phone, Password);
            app.Tap("Skip and finish");
            app.WaitFor("ConcludeActivationPage");
            app.Tap("Start");
            app.WaitFor("LoginPage");
            return app;
        }

        /// <summary>A new account with a PIN made on a new phone, then the app started again.</summary>
        private AppRun Restarted(out string phone)
        {
            // The first run is disposed at once, which quits its host, so the returned run is a
            // true restart on the same data folder.
            using (Steps.AtHome(_app, out phone)) { }
            var app = _app.Start(phone);
            Assert.Contains(Resource.EnterPin, app.WaitFor("PinAccessPage"));
            return app;
        }

        [Fact]
        public void A2_A3_RegisteredPersonLogsInAndMakesPin()
        {
            using (var app = Steps.AtHome(_app, out _))
            {
                // Output is checked rather than the screen, since it keeps every line printed,
                // including the earlier success dialog.
                Assert.Contains(Resource.PinCreatedSuccess, app.Output);
                var screen = app.Show();
                Assert.StartsWith("== MainPage", screen);
                Assert.Contains(Resource.ScanQRCode, screen);
            }
        }

        [Fact]
        public void A2_SecondPhoneTakesOverTheAccount()
        {
            var email = Steps.NewPerson().Email;
            using (var first = AtLogin(email))
                Steps.LogIn(first, email, Password);

            using (var second = _app.Start(_app.NewPhone()))
            {
                // Yes is sent before logging in, so the question about the account's other device
                // is answered when it appears; the Dialogs assertion proves that it was asked.
                second.Answer(Resource.Yes);
                Steps.LogIn(second, email, Password);
                Assert.Contains(second.Dialogs, d => d.Contains(Resource.RemoveAnotherUserDevices));
            }
        }

        [Fact]
        public void A2_A3_LoginAndPinMistakes()
        {
            var email = Steps.NewPerson().Email;
            using (var app = AtLogin(email))
            {
                // The mistakes come in turn: nothing typed, a malformed e-mail, then a wrong
                // password, which is checked by the server and so gets up to 60 s.
                app.Tap("Start");
                app.WaitForText(Resource.EmailPasswordEmpty);
                app.Type("1", "alice.example.com");
                app.Type("2", Password);
                app.Tap("Start");
                app.WaitForText(Resource.EmailInvalid);
                app.Type("1", email);
                app.Type("2", "Wrong123!x");
                app.Tap("Start");
                app.WaitForText(Resource.UserPasswordInvalid, 60);

                Steps.LogIn(app, email, Password);
                Steps.EnterPin(app, "123456");
                app.WaitForText(Resource.ConfirmPin);
                Steps.EnterPin(app, "654321");
                app.WaitForText(Resource.DiferentPin);

                // Back to the first PIN: it takes six digits again.
                app.Send("back");
                Assert.DoesNotContain(Resource.ConfirmPin, app.WaitForText(Resource.CreateAccessPin));
                Steps.EnterPin(app, "123456");
                app.WaitForText(Resource.ConfirmPin);
            }
        }

        [Fact]
        public void A4_RestartAsksPinAndRightPinOpensHome()
        {
            using (var app = Restarted(out _))
            {
                Steps.EnterPin(app, "123456");
                app.WaitFor("HomePage");
            }
        }

        [Fact]
        public void A4_WrongPins_FifthBlocksAMinute_KeptOverRestartThenLifted()
        {
            // The message's text before its first placeholder, so it matches whatever time
            // remains; from "Blocked {0} s" it would be "Blocked ".
            var blocked = Resource.PinBlocked.Substring(0, Resource.PinBlocked.IndexOf('{'));
            string phone;
            using (var app = Restarted(out phone))
            {
                Steps.EnterPin(app, "654321");
                app.WaitForText(Resource.InvalidPin);
                // The first wrong PIN gave InvalidPin; attempts 2 to 5 follow, and the fifth sets
                // the block.
                for (var attempt = 2; attempt <= 5; attempt++)
                    Steps.EnterPin(app, "654321");
                app.WaitForText(blocked);
                // The stored end lies 50 to 60 s ahead: a minute after the fifth attempt, less the
                // time taken since then.
                Assert.InRange(Preferences.Get("pbtk", DateTime.MinValue) - DateTime.UtcNow, TimeSpan.FromSeconds(50), TimeSpan.FromSeconds(60));

                // While blocked, neither the right PIN nor ForgotPin does anything.
                Steps.EnterPin(app, "123456");
                app.Tap(Resource.ForgotPin);
                Assert.Contains(blocked, app.WaitFor("PinAccessPage"));
            }

            // The block's end is kept in "pbtk": moved to a few seconds ahead, as if most of the
            // minute had passed, the next start counts down the rest and then lets the PIN in.
            Preferences.Set("pbtk", DateTime.UtcNow.AddSeconds(5));
            using (var app = _app.Start(phone))
            {
                app.WaitForText(blocked);
                // Polls up to 50 times, 200 ms apart plus the time of each Show, so the last five
                // seconds must run out in about ten.
                for (var tries = 0; app.Show().Contains(blocked); tries++)
                {
                    Assert.True(tries < 50, "still blocked");
                    Thread.Sleep(200);
                }
                Steps.EnterPin(app, "123456");
                app.WaitFor("HomePage");
            }
        }

        [Fact]
        public void A5_ForgotPinWipesTheDataAndReturnsToLogin()
        {
            string phone;
            using (var app = Restarted(out phone))
            {
                // ForgotPin acts at once when no block is on, going straight to Login.
                app.Tap(Resource.ForgotPin);
                app.WaitFor("LoginPage");
            }

            // No PIN and no session are left: the next start asks to log in.
            using (var app = _app.Start(phone))
                app.WaitFor("LoginPage");
        }
    }
}
