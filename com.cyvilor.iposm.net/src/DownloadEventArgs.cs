namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// Download progress. Being a struct, each handler receives its own copy.
    /// </summary>
    public struct DownloadEventArgs
    {
        public long totalBytes;
        public long bytesReceived;
        public double ReceiveProgress;
        public byte[] receivedBuffer;
        public double receiveSpeed;
    }
}
