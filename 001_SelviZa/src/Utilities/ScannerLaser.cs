namespace SelviZa.Utilities
{
    /// <summary>
    /// The SX4's built-in laser scanner, held by the main menu while the handheld class names it.
    /// Nothing is asked of it: the code reads its scans as typed input.
    /// </summary>
    public class ScannerLaser
    {
    }
}
