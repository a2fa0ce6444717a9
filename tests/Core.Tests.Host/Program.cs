// For the tests only: stubs/Host's command loop, with two commands that only the test harness
// (tests/Core.Tests/AppRun.cs) uses: `licence <organization>` begins registration behind the licence
// check (the server stand-in refuses every licence), by the test's own call; `echo <text>` prints the
// text, so the harness knows where a command's output ends.
using System;

namespace Core.Tests
{
    public static class TestHost
    {
        public static void Main(string[] args) => Host.Program.Run((command, rest) =>
        {
            switch (command)
            {
                case "licence":
                    Host.Program.UI.Invoke(() => IoCContainer.Instance.Resolve<INavigationService>().NavigateToAsync<BeginRegisterViewModel>(new LicenceWrapper
                    {
                        LicenceId = Guid.NewGuid().ToString(),
                        OrganizationId = Guid.NewGuid().ToString(),
                        Organization = rest,
                        Company = rest,
                        CreatedOn = DateTime.Today.ToString("d"),
                        Timestamp = DateTime.UtcNow
                    }));
                    return true;
                case "echo":
                    Host.Screens.Print(rest);
                    return true;
            }
            return false;
        });
    }
}
