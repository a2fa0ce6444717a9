/*
 * Drives the home screen, menu, account, settings and logout through AppRun, on phones made by the
 * shared AppFixture. Most tests start from Steps.AtHome, then pair each tap with WaitFor or
 * WaitForText so that no step acts on a page that has not yet appeared. Answers to dialogs are
 * sent before the tap that opens them. Some tests restart the app on the same data folder, or log
 * in from another phone, to check what was kept on the phone or the server.
 */
using System;
using System.IO;
using System.Linq;
using Xamarin.Essentials;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// The "app" collection gives these tests AppFixture's one server process. xUnit runs a
    /// collection's tests one after another, which matters because NewPhone sets APP_DATA_DIR for
    /// the whole test process.
    /// </summary>
    [Collection("app")]
    public class HomeMenuTests
    {
        private const string Password = "Abc123!x";
        private readonly AppFixture _app;

        public HomeMenuTests(AppFixture app) => _app = app;

        /// <summary>
        /// The item is tapped only once MenuPage is the screen, so the tap does not land on the
        /// page underneath.
        /// </summary>
        private static void Menu(AppRun app, string item)
        {
            app.Tap("menu");
            app.WaitFor("MenuPage");
            app.Tap(item);
        }

        /// <summary>The switches on the screen, in order: "on" or "off".</summary>
        private static string[] Switches(string screen) =>
            screen.Split('\n').Select(l => l.Trim()).Where(l => l == "(on)" || l == "(off)").Select(l => l.Trim('(', ')')).ToArray();

        [Fact]
        public void A10_ScanApprovesExternalLoginOnce()
        {
            using (var app = Steps.AtHome(_app, out _))
            {
                // A fresh GUID, so the first scan is new to the server; reusing this same string
                // below is what makes the second scan a refusal.
                var code = Guid.NewGuid().ToString();
                app.Tap(ResourceWL.ScanQRCode);
                app.WaitFor("InstrucitionPage");
                app.Tap(Resource.IGotIt);
                app.WaitFor("ScanPage");
                app.Send("scan " + code);
                Assert.Contains(Resource.ExternalLoginSuccessOk, app.WaitFor("ScanSuccessPage"));
                app.Tap(Resource.Ok);
                app.WaitFor("HomePage");

                // The same code a second time: the server refuses it. The guide is not to be shown again.
                app.Tap(ResourceWL.ScanQRCode);
                app.WaitFor("InstrucitionPage");
                // DontShowAgain is tapped before IGotIt; the third scan going straight to ScanPage
                // checks that this choice was kept.
                app.Tap(Resource.DontShowAgain);
                app.Tap(Resource.IGotIt);
                app.WaitFor("ScanPage");
                app.Send("scan " + code);
                app.WaitForText(Resource.ExternalLoginError);
                app.WaitFor("HomePage");

                // Straight to the scanner now; a read that is not a code is not sent.
                app.Tap(ResourceWL.ScanQRCode);
                app.WaitFor("ScanPage");
                app.Send("scan https://example.com/login");
                app.WaitForText(Resource.NotQRCodeQuamefen);
                app.WaitFor("HomePage");
            }
        }

        [Fact]
        public void A11_A15_A16_MenuAboutAndHelp()
        {
            var email = Steps.NewPerson().Email;
            using (var app = Steps.AtHome(_app, out _, email: email))
            {
                // Home's link opens How to use; Back closes it.
                app.Tap(ResourceWL.TapHere + " " + ResourceWL.ToLearnMore);
                app.WaitFor("HowToUsePage");
                app.Tap(Resource.Back);
                app.WaitFor("HomePage");

                app.Tap("menu");
                // The menu shows the registered name, the e-mail, the storage use (the pattern
                // matches a line such as "12 MB <UsedOf> 100 MB") and the version that the test
                // process itself reads.
                var menu = app.WaitFor("MenuPage");
                Assert.Contains("Alice Smith", menu);
                Assert.Contains(email, menu);
                Assert.Matches(@"\d+ \S+ " + Resource.UsedOf + @" \d+ \S+", menu);
                Assert.Contains("v. " + VersionTracking.CurrentVersion, menu);

                app.Tap(Resource.About);
                app.WaitFor("AboutPage");
                app.Tap(Resource.HowToUse);
                app.WaitFor("HowToUsePage");
                // Back closes only the page on top, so it returns to About, not Home.
                app.Tap(Resource.Back);
                app.WaitFor("AboutPage");
                app.Tap(Resource.HowToObtainCodes);
                app.WaitFor("HowToObtainCodesPage");
                app.Tap(Resource.Back);
                app.WaitFor("AboutPage");

                Menu(app, Resource.Help);
                var help = app.WaitFor("NeedHelpPage");
                Assert.Contains(ResourceWL.ContactEmail, help);
                Assert.Contains(ResourceWL.ContactPhone, help);

                Menu(app, Resource.AuthenticatorID);
                app.WaitFor("HomePage");
            }
        }

        [Fact]
        public void A12_MyAccountSavesNameEmailAndPhoto()
        {
            // A second account is registered first, on its own phone, so that its e-mail is
            // already taken when this account tries it below.
            var other = Steps.NewPerson();
            using (var first = _app.Start(_app.NewPhone()))
                Steps.Register(first, other.Email, other.Phone, Password);

            var email = Steps.NewPerson().Email;
            using (var app = Steps.AtHome(_app, out var phone, email: email))
            {
                Menu(app, Resource.MyAccount);
                // Fields print as "<n Label: value>"; once the third field is shown, the page has
                // loaded the account.
                var screen = app.WaitForText($"<3 {Resource.Company}:");
                Assert.Contains($"<1 {Resource.Name}: Alice Smith>", screen);
                Assert.Contains($"<2 {Resource.Email}: {email}>", screen);
                Assert.Contains(" " + Resource.UsedOf + " ", screen);

                // Each field is saved when it is left; the menu shows the new values.
                app.Type(Resource.Name, "Alice Jones");
                // Leaving the field with a taken address raises EmailAlreadyUse, and the field
                // returns to the saved address.
                app.Type(Resource.Email, other.Email);
                app.WaitForText(Resource.EmailAlreadyUse);
                app.WaitForText($"<2 {Resource.Email}: {email}>");
                var changed = "new" + email;
                app.Type(Resource.Email, changed);
                app.Tap("menu");
                app.WaitForText(changed);
                Assert.Contains("Alice Jones", app.Show());
                app.Tap("menu");

                // A photo is uploaded and deleted; an empty file is refused by the server.
                var photo = Path.Combine(phone, "photo.png");
                File.WriteAllBytes(photo, new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 1, 2, 3 });
                var empty = Path.Combine(phone, "empty.png");
                File.WriteAllBytes(empty, new byte[0]);
                // Three rounds: pick the photo, delete it, pick the empty file. The photo command
                // hands the host the file. The answer is sent before the camera icon is tapped,
                // since Answer also serves the next dialog.
                foreach (var (file, option) in new[] { (photo, Resource.PickPhoto), (null, Resource.DeletePhoto), (empty, Resource.PickPhoto) })
                {
                    if (file != null)
                        app.Send("photo " + file);
                    app.Answer(option);
                    app.Tap("ic_camera_account");
                }
                // Only the empty file fails: there is exactly one ErrorSavingImage dialog, and the
                // delete in between raised no ErrorDeleteImage.
                app.WaitForText(Resource.ErrorSavingImage);
                Assert.Single(app.Dialogs, d => d.Contains(Resource.ErrorSavingImage));
                Assert.DoesNotContain(app.Dialogs, d => d.Contains(Resource.ErrorDeleteImage));
            }
        }

        [Fact]
        public void A13_A17_SettingsKeptThenLogOut()
        {
            var email = Steps.NewPerson().Email;
            string phone;
            using (var app = Steps.AtHome(_app, out phone, email: email))
            {
                Menu(app, Resource.Config);
                Assert.Equal(new[] { "off", "on" }, Switches(app.WaitFor("SettingsPage")));
                // Switch 1 cannot be turned on here: it shows SettingPinNotAvaliable and stays
                // off, as the next assertion checks.
                app.Tap("switch 1");
                app.WaitForText(Resource.SettingPinNotAvaliable);
                app.Tap("switch 2");
                Assert.Equal(new[] { "off", "off" }, Switches(app.Show()));

                // The phone's back button returns Home; the guide is no longer shown before scanning,
                // and the switches are kept.
                app.Send("back");
                app.WaitFor("HomePage");
                // Reaching ScanPage straight after the tap shows that switch 2 turned the guide
                // off; "scan -" is a read that is not a code, so the app returns Home.
                app.Tap(ResourceWL.ScanQRCode);
                app.WaitFor("ScanPage");
                app.Send("scan -");
                app.WaitFor("HomePage");
                Menu(app, Resource.Config);
                Assert.Equal(new[] { "off", "off" }, Switches(app.WaitFor("SettingsPage")));

                // Log out: No keeps the session, Yes ends it.
                app.Answer(Resource.No);
                Menu(app, Resource.Exit);
                app.WaitForText(Resource.LogoutQuestion);
                Assert.StartsWith("== MainPage", app.Show());
                app.Answer(Resource.Yes);
                // Exit is tapped again without reopening the menu, with Yes queued for the
                // question.
                app.Tap(Resource.Exit);
                app.WaitFor("LoginPage");
            }

            // Local data wiped: the app starts at Login, not the PIN.
            using (var again = _app.Start(phone))
                again.WaitFor("LoginPage");
            // The device is unregistered: another phone logs in without taking the account over.
            using (var other = _app.Start(_app.NewPhone()))
            {
                Steps.LogIn(other, email, Password);
                // Compare A2_SecondPhoneTakesOverTheAccount, where this question is asked.
                Assert.DoesNotContain(other.Dialogs, d => d.Contains(Resource.RemoveAnotherUserDevices));
            }
        }
    }
}
