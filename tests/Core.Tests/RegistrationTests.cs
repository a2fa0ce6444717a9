/*
 * Drives the registration and activation screens end to end through an AppRun from the shared
 * AppFixture. Each test starts a new phone, waits for pages by name, types into numbered fields,
 * taps labels and checks the text shown. The error-path tests feed one wrong value at a time and
 * use Next to tap the step's button and wait for the matching message, then correct that field
 * before the next check. Steps.Register covers the plain path up to the Backup screen.
 */
using System.IO;
using System.Linq;
using Xamarin.Essentials;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// Tests in the "app" collection share one AppFixture, and xUnit runs them one after another,
    /// never in parallel.
    /// </summary>
    [Collection("app")]
    public class RegistrationTests
    {
        private readonly AppFixture _app;

        public RegistrationTests(AppFixture app) => _app = app;

        [Fact]
        public void A6_ActivationCode_NotGuidInvalid_LicenceRefused()
        {
            using (var app = _app.Start(_app.NewPhone()))
            {
                app.WaitFor("LoginPage");
                app.Tap(Resource.ActivateMyAccount);
                app.WaitFor("ActivatorCodePage");
                app.Type("1", "not-a-code");
                app.Tap(Resource.Activate);
                // The malformed code is refused straight away, and the page stays, so field 1 can
                // be typed into again.
                Assert.Contains(Resource.InvalidLicenceCode, app.Show());

                // A well-formed code goes to the checking screen; the licence stand-in refuses it.
                app.Type("1", "3f2504e0-4f89-11d3-9a0c-0305e82c3301");
                app.Tap(Resource.Activate);
                app.WaitForText(Resource.LicenceNotFound);
                // After the refusal message the app must come back to the code page, so that
                // another code can be entered.
                app.WaitFor("ActivatorCodePage");
            }
        }

        [Fact]
        public void A7_A8_RegisterThenBackUpRecoveryKey()
        {
            var phone = _app.NewPhone();
            var person = Steps.NewPerson();
            using (var app = _app.Start(phone))
            {
                // Register ends on BackupPage, where saving the recovery key is offered.
                Steps.Register(app, person.Email, person.Phone, "Abc123!x");
                app.Tap(Resource.SaveBackupFile);
                Assert.Contains(Resource.BackupSaved, app.WaitFor("BackupCompletePage"));
                // The backup is written to the cache directory as RecoveryKey.mbkp. The file must
                // not be empty, and the run's output must show a share request for exactly that
                // path.
                var file = Path.Combine(FileSystem.CacheDirectory, "RecoveryKey.mbkp");
                Assert.True(new FileInfo(file).Length > 0);
                Assert.Contains("Share: " + file, app.Output);
                // Continue leads to the activation-complete page, and Start leads from there back
                // to login.
                app.Tap(Resource.ContinueUpperCase);
                Assert.Contains(Resource.AccountActivated, app.WaitFor("ConcludeActivationPage"));
                app.Tap(Resource.Start);
                app.WaitFor("LoginPage");
            }
        }

        [Fact]
        public void A7_StepOne_EachFieldError()
        {
            // Two NewPerson calls never clash: the e-mail carries a new GUID and the phone a
            // process-wide counter. The first person registers fully, so their e-mail is already
            // taken when step one is tried again.
            var taken = Steps.NewPerson();
            var person = Steps.NewPerson();
            using (var app = _app.Start(_app.NewPhone()))
            {
                Steps.Register(app, taken.Email, taken.Phone, "Abc123!x");
                // Skipping the backup still reaches the concluding page.
                app.Tap(Resource.SkipAndFinish);
                app.WaitFor("ConcludeActivationPage");
                app.Tap(Resource.Start);
                app.WaitFor("LoginPage");

                // Sending the licence command from the login page starts a second registration in
                // the same run.
                app.Send("licence Test Org");
                app.WaitFor("BeginRegisterPage");
                app.Tap(Resource.CompleteRegistration);
                app.WaitFor("StepOnePage");
                // Each field is fixed just enough for the check to move on to the next error. The
                // sequence therefore also fixes the order in which step one validates: name,
                // e-mail form, e-mail taken, confirmation, country, phone.
                Next(app, Resource.NameRequired);
                app.Type("1", "Alice Smith");
                app.Type("2", "alice@");
                Next(app, Resource.InvalidEmail);
                app.Type("2", taken.Email);
                Next(app, Resource.EmailAlreadyRegistered);
                // A hyphen in the local part is a valid address.
                app.Type("2", "first-" + person.Email);
                // The confirmation differs only by a leading "x".
                app.Type("3", "x" + person.Email);
                Next(app, Resource.ConfirmationEmailDoNotMatch);
                app.Type("3", "first-" + person.Email);
                Next(app, Resource.CountryRequired);
                // The answer is set before the tap that opens the list, and the test goes on only
                // once the chosen country is shown.
                app.Answer("United Kingdom");
                app.Tap("countryList");
                app.WaitForText("Country: United Kingdom");
                // Three digits are refused as a phone number.
                app.Type("5", "123");
                Next(app, Resource.InvalidPhoneNumber);
                app.Type("5", person.Phone);
                app.Tap(Resource.Next1of3);
                app.WaitFor("StepTwoPage");
            }
        }

        [Fact]
        public void A7_StepsTwoAndThree_QuestionAndPasswordErrors()
        {
            var person = Steps.NewPerson();
            using (var app = _app.Start(_app.NewPhone()))
            {
                // These are the same first-step actions as in Steps.Register, written out here so
                // the test can stop on step two with no questions chosen.
                app.Send("licence Test Org");
                app.WaitFor("BeginRegisterPage");
                app.Tap(Resource.CompleteRegistration);
                app.WaitFor("StepOnePage");
                app.Type("1", "Alice Smith");
                app.Type("2", person.Email);
                app.Type("3", person.Email);
                app.Answer("United Kingdom");
                app.Tap("countryList");
                app.WaitForText("Country: United Kingdom");
                app.Type("5", person.Phone);
                app.Tap(Resource.Next1of3);
                app.WaitFor("StepTwoPage");

                // Steps two and three use their own buttons, so Next is given those instead of its
                // default.
                Next(app, Resource.SecurityQuestionOneRequired, Resource.Next2of3);
                app.Answer(Resource.SecurityQuestion2);
                app.Tap("questionOneList");
                Next(app, Resource.SecurityQuestionAnswerOneRequired, Resource.Next2of3);
                app.Type("2", "Lisbon");
                Next(app, Resource.SecurityQuestionTwoRequired, Resource.Next2of3);
                // The second list leaves out the first question, so the two always differ.
                app.Answer(Resource.SecurityQuestion1);
                app.Tap("questionTwoList");
                // The last dialog is the list just opened for question two.
                Assert.DoesNotContain(Resource.SecurityQuestion2, app.Dialogs.Last());
                Next(app, Resource.SecurityQuestionAnswerTwoRequired, Resource.Next2of3);
                app.Type("4", "Rex");
                app.Tap(Resource.Next2of3);

                // The page joins the two texts as they are.
                Assert.Contains(Resource.YourPasswordMustContain.Trim() + " " + Resource.PasswordSpecs, app.WaitFor("StepThreePage"));
                // The first password here fails the rules. The valid one that follows gets a
                // confirmation differing only in its last character.
                app.Type("1", "abc123");
                Next(app, Resource.WeakPassword, Resource.Finish);
                app.Type("1", "Abc123!x");
                app.Type("2", "Abc123!y");
                Next(app, Resource.ConfirmationPasswordDoNotMatch, Resource.Finish);
            }
        }

        /// <summary>Taps the step's next button; the step stays, showing the error.</summary>
        private static void Next(AppRun app, string error, string button = null)
        {
            // With no button given, the step-one button is tapped.
            app.Tap(button ?? Resource.Next1of3);
            app.WaitForText(error);
        }
    }
}
