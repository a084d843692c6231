using System;
using System.IO;
using Frame.Logger;
using UnityEngine.Networking;
using UnityEngine;

namespace Frame.AssetLoading
{
    /// <summary>
    ///     This download handler will write incoming data directly in file.
    ///     Trick is to append to previously partially downloaded file using webrequest additional headers:
    ///     webRequest.SetRequestHeader("Range", "bytes=" + lengthOfDownloadedFile + "-");
    ///     webRequest.SetRequestHeader("If-Range", serverProvidedIfRangeHeaderValueStored);
    ///     where: lengthOfDownloadedFile - is length of your temporaryFilePath
    /// </summary>
    public class TempDownloadHandler : DownloadHandlerScript
    {
        private FileStream _tempStream;
        private long _expectedFileSize;
        private long _fileStartPosition;
        private long _currentFilePosition;
        private bool fileClosed;

        /// <param name="filePath">Temporary file path to save received data to.</param>
        /// <param name="expectedFileSize">Expected file size to be received as reported in Content-Range response header</param>
        public TempDownloadHandler(string filePath, long expectedFileSize) : base()
        {
            // OpenWrite keeps the existing bytes, which lets a partial download resume.
            _tempStream = File.OpenWrite(filePath);
            _tempStream.Position = _tempStream.Length; // Setting stream position to the end of the file
            _expectedFileSize = expectedFileSize;
            // The existing length is the resume offset, and it should match the Range header the
            // request sends.
            _fileStartPosition = _tempStream.Length;
            _currentFilePosition = _fileStartPosition;
            // The file is closed on app quit so buffered data is flushed.
            Application.quitting += Close;
            fileClosed = false;
        }

        /// <summary>
        /// Calling this a second time would operate on a stream that is already disposed.
        /// </summary>
        public void Close()
        {
            _tempStream.Flush();
            _tempStream.Close();
            _tempStream.Dispose();
            fileClosed = true;
            Application.quitting -= Close;
        }

        /// <returns> Returns true if the file has been fully downloaded.</returns>
        public bool IsFileCompleted => _currentFilePosition >= _expectedFileSize;

        /// <returns> Returns the previously downloaded file size.</returns>
        public long InitialFileSize => _fileStartPosition;

        /// <returns> Returns the current file size.</returns>
        public long CurrentFileSize => _currentFilePosition;

        protected override bool ReceiveData(byte[] data, int dataLength)
        {
            if (fileClosed)
            {
                // Returning false makes Unity abort the request after the file is closed.
                return false;
            }
            try
            {
                _tempStream.Write(data, 0, dataLength);
                _currentFilePosition += dataLength;
            }
            catch (Exception ex)
            {
                RalteroLog.LogHandledException(ex);
                // stop download, to avoid flooding
                Close();
                return false;
            }

            // Returning base's result keeps the data flow going once the bytes are written.
            return base.ReceiveData(data, dataLength);
        }

        protected override float GetProgress()
        {
            // Measured against the whole file, including bytes from an earlier attempt: for
            // example, 400 of 1000 bytes already on disk give 0.4 at the start. An expected size
            // of 0 divides by zero and gives NaN or infinity.
            return (float) _currentFilePosition / _expectedFileSize;
        }
    }
}
