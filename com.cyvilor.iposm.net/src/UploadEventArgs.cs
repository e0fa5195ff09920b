using System;

namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// Upload progress. Being a struct, it is copied into each handler.
    /// </summary>
    public struct UploadEventArgs
    {
        public Int64 totalBytes;
        public Int64 bytesSent;
        public Double sendProgress;
        public Double sendSpeed;
    }
}
