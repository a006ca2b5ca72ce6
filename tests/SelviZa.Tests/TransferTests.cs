using Xunit;

namespace SelviZa.Tests
{
    // Issue 7: transfers with the office server stand-in.
    [Collection("office")]
    public class TransferTests
    {
        readonly Office office;

        public TransferTests(Office office) { this.office = office; }

        [Fact]
        public void FirstRunDownloadsTheRouteAndTheLoginListsItsEmployees()
        {
            using var handheld = new Handheld();
            string login = office.FirstRun(handheld)[^1];
            string restart = handheld.Run()[0];
            foreach (string screen in new[] { login, restart })
                Assert.Matches(@"^activity LoginActivity.*\n(.*\n)*spnEmployees Spinner.*\n  \[0\] .*Dana Driver.*\n  \[1\] .*Chris Checker", screen);
            Assert.DoesNotContain("dialog:", restart);
        }
    }
}
