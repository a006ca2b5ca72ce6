/*
 * Checks the very first run of a device with no data: the login screen offers a download, and
 * confirming it opens the transfer settings with no dialog left showing.
 */
using Xunit;

namespace SelviZa.Tests
{
    // The start, from the launcher through the host.
    public class StartTests
    {
        [Fact]
        public void WithNoDataTheLoginOffersADownloadThatOpensTheTransferSettings()
        {
            using var handheld = new Handheld();
            // The first screen comes before any command, so screens[1] is what follows the
            // Download answer.
            string[] screens = handheld.Run("dialog Download");
            Assert.StartsWith("activity LoginActivity", screens[0]);
            Assert.Contains("dialog: No data on this device. Download it now? [positive: Download]", screens[0]);
            Assert.StartsWith("activity TransferParametersActivity", screens[1]);
            Assert.DoesNotContain("dialog:", screens[1]);
        }
    }
}
