namespace DORTADOR.A2.CommonLibrary.Utility
{
    /// <summary>
    /// Handler for progress reports raised while a stream is read or written.
    /// </summary>
    public delegate void ProgressStreamReportDelegate(object sender, ProgressStreamReportEventArgs args);
}
