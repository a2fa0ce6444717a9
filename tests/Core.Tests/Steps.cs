using System;
using System.Threading;

namespace Core.Tests
{
    /// <summary>
    /// The steps that several jobs begin with, taken on the screens as a person takes them.
    /// </summary>
    public static class Steps
    {
        private static int _phones;

        /// <summary>A new person: an e-mail and a (GB) mobile number no account has yet.</summary>
        public static (string Email, string Phone) NewPerson() =>
            ($"p{Guid.NewGuid():N}@example.com", "74001" + (23400 + Interlocked.Increment(ref _phones)));

        /// <summary>Registration from behind the licence check (the server refuses every licence):
        /// steps 1-3, then the Backup screen, where it stops.</summary>
        public static void Register(AppRun app, string email, string phone, string password)
        {
            app.Send("licence Test Org");
            app.WaitFor("BeginRegisterPage");
            app.Tap("Complete registration");
            app.WaitFor("StepOnePage");
            app.Type("1", "Alice Smith");
            app.Type("2", email);
            app.Type("3", email);
            app.Answer("United Kingdom");
            app.Tap("countryList");
            // The picker fetches the list from the server first: the person sees the country chosen.
            app.WaitForText("Country: United Kingdom");
            app.Type("5", phone);
            app.Tap("Next (1 of 3)");
            app.WaitFor("StepTwoPage");
            app.Answer("In which city were you born?");
            app.Tap("questionOneList");
            app.Type("2", "Lisbon");
            app.Answer("What was the name of your first pet?");
            app.Tap("questionTwoList");
            app.Type("4", "Rex");
            app.Tap("Next (2 of 3)");
            app.WaitFor("StepThreePage");
            app.Type("1", password);
            app.Type("2", password);
            app.Tap("Finish");
            app.WaitFor("BackupPage", 60);
        }

        /// <summary>Login screen to the PIN screen in Create mode.</summary>
        public static void LogIn(AppRun app, string email, string password)
        {
            app.WaitFor("LoginPage");
            app.Type("1", email);
            app.Type("2", password);
            app.Tap("Start");
            app.WaitForText(Resource.CreateAccessPin, 60);
        }

        public static void EnterPin(AppRun app, string pin)
        {
            foreach (var digit in pin)
                app.Tap(digit.ToString());
        }

        /// <summary>A new account (of the e-mail given, else a new one), logged in on a new phone, with a
        /// PIN made: the app at Home.</summary>
        public static AppRun AtHome(AppFixture fixture, out string phone, string password = "Abc123!x", string pin = "123456", string email = null)
        {
            phone = fixture.NewPhone();
            var person = NewPerson();
            person.Email = email ?? person.Email;
            var app = fixture.Start(phone);
            Register(app, person.Email, person.Phone, password);
            app.Tap("Skip and finish");
            app.WaitFor("ConcludeActivationPage");
            app.Tap("Start");
            LogIn(app, person.Email, password);
            EnterPin(app, pin);
            app.WaitForText(Resource.ConfirmPin);
            EnterPin(app, pin);
            app.WaitFor("HomePage");
            return app;
        }
    }
}
