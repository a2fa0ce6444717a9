/*
 * Tests password recovery with a backup file and security answers, password change from Settings,
 * and session renewal. ToBackupFileStep registers an account, saves its backup and walks from
 * Login to the file step; Recover then picks a file, answers the questions and sets New. The
 * change tests reach ChangePasswordPage through ToChangePassword and fill its three fields with
 * ChangePassword. Steps that wait on the server get up to 60 s, and A18 rewrites the phone's "dtk"
 * preference from the test process.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Xunit;

namespace Core.Tests
{
    [Collection("app")]
    public class PasswordTests
    {
        private const string Old = "Abc123!x", New = "Newer7!z";
        private readonly AppFixture _app;

        public PasswordTests(AppFixture app) => _app = app;

        /// <summary>A new account whose backup was saved; then Login → ForgotMyPassword → e-mail:
        /// the app at the file step. Returns the backup file.</summary>
        private static string ToBackupFileStep(AppRun app, string phone, string email)
        {
            Steps.Register(app, email, Steps.NewPerson().Phone, Old);
            // Saving writes the backup into the phone's cache folder; a copy is kept in the phone
            // folder for the pick step.
            app.Tap("Save backup file");
            app.WaitFor("BackupCompletePage");
            var backup = Path.Combine(phone, "backup.mbkp");
            File.Copy(Path.Combine(phone, "cache", "RecoveryKey.mbkp"), backup);
            app.Tap("CONTINUE");
            app.WaitFor("ConcludeActivationPage");
            app.Tap("Start");
            app.WaitFor("LoginPage");
            app.Tap(Resource.ForgotMyPassword);
            app.WaitFor("RecoveryPasswordPage");
            app.Type("1", email);
            app.Tap("CONTINUE");
            app.WaitFor("SelectBackupFilePage");
            return backup;
        }

        /// <summary>The file picked, then the answers and the new password twice.</summary>
        private static void Recover(AppRun app, string backup, string answerOne)
        {
            // The pick command hands the host the file; the tap on searchFileEntry then makes the
            // choice.
            app.Send("pick " + backup);
            app.Tap("searchFileEntry");
            app.Tap("CONTINUE");
            Assert.Contains("In which city were you born?", app.WaitFor("RecoveryPasswordQuestionsPage", 60));
            app.Type("1", answerOne);
            // The second answer is fixed, so the first answer is all that separates success
            // ("Lisbon") from refusal ("Porto").
            app.Type("2", "Rex");
            app.Tap("CONTINUE");
            app.WaitFor("SettingPasswordPage");
            app.Type("1", New);
            app.Type("2", New);
            app.Tap("CONTINUE");
        }

        private static void ToChangePassword(AppRun app)
        {
            app.Tap("menu");
            app.Tap(Resource.Settings);
            app.WaitFor("SettingsPage");
            app.Tap(Resource.ChangePassword);
            app.WaitFor("ChangePasswordPage");
        }

        private static void ChangePassword(AppRun app, string current, string password, string confirmation)
        {
            app.Type("1", current);
            app.Type("2", password);
            app.Type("3", confirmation);
            app.Tap(Resource.Save);
        }

        [Fact]
        public void A9_ForgottenPasswordIsSetAnewWithBackupAndAnswers()
        {
            var phone = _app.NewPhone();
            var email = Steps.NewPerson().Email;
            using (var app = _app.Start(phone))
            {
                var backup = ToBackupFileStep(app, phone, email);
                // The phone's back button returns to the e-mail step.
                app.Send("back");
                app.WaitFor("RecoveryPasswordPage");
                // CONTINUE works without retyping, since going back kept the e-mail in the field.
                app.Tap("CONTINUE");
                app.WaitFor("SelectBackupFilePage");
                Recover(app, backup, "Lisbon");
                Assert.Contains(Resource.PasswordChangeCompletedSuccessfully, app.WaitFor("RecoveryPasswordCompletedPage", 60));
                app.Tap(Resource.SkipAndFinish);
                app.WaitFor("LoginPage");

                // The old password must now fail at the server before New is accepted.
                app.Type("1", email);
                app.Type("2", Old);
                app.Tap(Resource.Start);
                app.WaitForText(Resource.UserPasswordInvalid, 60);
                Steps.LogIn(app, email, New);
            }
        }

        [Fact]
        public void A9_FileNotTheUsersOrWrongAnswersAreRefused()
        {
            var phone = _app.NewPhone();
            using (var app = _app.Start(phone))
            {
                var backup = ToBackupFileStep(app, phone, Steps.NewPerson().Email);
                var other = Path.Combine(phone, "other.mbkp");
                // The file is as long as the backup but holds none of its content, so the two
                // files differ only in what is in them.
                File.WriteAllBytes(other, new byte[new FileInfo(backup).Length]);
                app.Send("pick " + other);
                app.Tap("searchFileEntry");
                app.Tap("CONTINUE");
                app.WaitForText(Resource.UserDoesNotExistOrInvalidRecoveryFile, 60);

                // The real file then gets through to the questions; a wrong first answer keeps the
                // app on that page.
                Recover(app, backup, "Porto");
                app.WaitForText(Resource.AnswersToSecurityQuestionsDoNotMatch, 60);
                app.WaitFor("RecoveryPasswordQuestionsPage");
            }
        }

        [Fact]
        public void A14_ChangedPasswordLogsOutAndTheNewOneLogsIn()
        {
            var email = Steps.NewPerson().Email;
            using (var app = Steps.AtHome(_app, out _, Old, email: email))
            {
                ToChangePassword(app);
                // Yes is queued first, so the dialog raised during the change is answered.
                app.Answer(Resource.Yes);
                ChangePassword(app, Old, New, New);
                Assert.Contains(Resource.YourPersonalPasswordHasBeenChangedSuccessfully, app.WaitFor("ChangedPasswordPage", 60));
                app.Tap(Resource.SaveBackupFile);
                app.WaitFor("LoginPage", 60);
                // Logged out: the device was unregistered with the session read under the new password.
                Assert.Contains("DELETE /api/devices/", app.Output);
                // New logs in after the forced logout.
                Steps.LogIn(app, email, New);
            }
        }

        [Fact]
        public void A14_WrongCurrentWeakOrUnconfirmedPasswordIsRefused()
        {
            using (var app = Steps.AtHome(_app, out _, Old))
            {
                ToChangePassword(app);
                ChangePassword(app, Old, "abc123", "abc123");
                app.WaitForText(Resource.WeakPassword);
                ChangePassword(app, Old, New, New + "1");
                app.WaitForText(Resource.ConfirmationPasswordDoNotMatch);
                // Yes is queued only before the third attempt, the one that waits up to 60 s for
                // its refusal.
                app.Answer(Resource.Yes);
                ChangePassword(app, "Wrong1!x", New, New);
                app.WaitForText(Resource.CurrentPasswordDoNotMatch, 60);
                app.WaitFor("ChangePasswordPage");
            }
        }

        [Fact]
        public void A18_ExpiredSessionIsRenewedByTheNextAuthorisedCall()
        {
            using (var app = Steps.AtHome(_app, out _))
            {
                // Counts the host's log lines for /api/auth/begin, which Output includes after the
                // screens.
                int Begins() => Regex.Matches(app.Output, "/api/auth/begin").Count;
                var before = Begins();
                // The stored validity (UtcNow + 23 h at login) has passed.
                Preferences.Set("dtk", DateTime.UtcNow.AddMinutes(-1));
                // Opening MyAccount makes an authorised call. With "dtk" in the past, the call
                // must begin a new session first, and exactly once.
                app.Tap("menu");
                app.Tap(Resource.MyAccount);
                app.WaitFor("MyAccountPage");
                app.WaitForText("Alice Smith", 60);
                Assert.Equal(before + 1, Begins());
            }
        }
    }
}
