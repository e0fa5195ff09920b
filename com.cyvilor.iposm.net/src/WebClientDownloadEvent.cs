namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// Handler type for download progress. Arguments are passed by value.
    /// </summary>
    public delegate void WebClientDownloadEvent(object sender, DownloadEventArgs e);
}
