namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// Handler type for upload progress. Arguments are passed by value.
    /// </summary>
    public delegate void WebClientUploadEvent(object sender, UploadEventArgs e);
}
