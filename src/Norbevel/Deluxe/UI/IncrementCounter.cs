/*
 * Keeps a count in a file as a 32-bit integer at offset 0 and rewrites it after every change.
 * Setup is lazy: the first Count read, increment, decrement or save opens FilePath. If the file
 * exists, is not empty and the in-memory count is still zero, setup loads the stored value first.
 * It then keeps one FileStream and BinaryWriter open for later saves. If setup fails, the error is
 * shown through Program.DisplayException, the open handles are closed and the file is deleted.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.IO.Ports;

namespace Norbevel.Deluxe.UI
{
    /// <summary>
    /// A thread-safe counter.
    /// </summary>
    internal class IncrementCounter
    {

        private FileStream _counterFile;
        private BinaryWriter _counterWriter;
        /// <summary>
        /// Set inside Initialize just before the first possible SaveCount, so that SaveCount does
        /// not call Initialize again.
        /// </summary>
        private bool _initialized = false;

        private string _FilePath;

        private int _Count = 0;
        /// <summary>
        /// Reading Count runs setup without the FilePath check that the mutating methods make
        /// first.
        /// </summary>
        public int Count { get { if (!_initialized) Initialize(); return _Count; } }
        public string FilePath { get { return _FilePath; } set { _FilePath = value; } }


        public IncrementCounter() { }

        private void Initialize()
        {
            try
            {
                // The stored value is read only while _Count is still zero. This lets a value
                // already set through SetCount take precedence over the file.
                if (_Count == 0 && File.Exists(FilePath))
                {
                    try
                    {
                        _counterFile = new FileStream(FilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                        if (_counterFile.Length > 0)
                        {
                            BinaryReader counterReader = new BinaryReader(_counterFile);
                            // Reads the first four bytes as a little-endian Int32. A file shorter
                            // than four bytes throws EndOfStreamException, which is reported
                            // below, and setup continues with the count unchanged.
                            _Count = counterReader.ReadInt32();
                            counterReader.Close();
                            _counterFile.Dispose();
                            // The read stream is dropped, so the check below reopens the file for
                            // writing. An empty file keeps the stream opened above, and that
                            // stream is reused.
                            _counterFile = null;
                        }
                    }
                    catch (Exception exR)
                    {
                        Program.DisplayException(exR);
                    }
                }

                if (_counterFile == null)
                    _counterFile = new FileStream(FilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);

                if (_counterWriter == null)
                    _counterWriter = new BinaryWriter(_counterFile);

                _initialized = true;

                // A new or empty file gets the current count written at once, so afterwards it
                // holds four bytes.
                if (_counterFile.Length == 0)
                    SaveCount();
            }
            catch (Exception ex)
            {
                Program.DisplayException(ex);

                // Closing the handles and deleting the file leaves no partial file, so a later
                // call starts again from an absent file.
                if (File.Exists(FilePath))
                {

                    if (_counterWriter != null) _counterWriter.Close();
                    _counterWriter = null;

                    if (_counterFile != null)
                    {
                        _counterFile.Close();
                        _counterFile.Dispose();
                    }
                    _counterFile = null;

                    try
                    {
                        File.Delete(FilePath);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

        }

        public int DecrementCount()
        {
            if (String.IsNullOrEmpty(FilePath)) throw new InvalidOperationException("FilePath must be set before count can be decremented.");

            if (!_initialized) Initialize();
            // There is no lower bound, so the count can go below zero and is saved that way.
            _Count--;
            SaveCount();
            return _Count;
        }

        public int IncrementCount()
        {
            if (String.IsNullOrEmpty(FilePath)) throw new InvalidOperationException("FilePath must be set before count can be decremented.");

            if (!_initialized) Initialize();
            _Count++;
            SaveCount();
            return _Count;
        }

        public int SetCount(int newCount)
        {
            if (String.IsNullOrEmpty(FilePath)) throw new InvalidOperationException("FilePath must be set before count can be set.");

            // _Count is assigned before setup, so a non-zero value skips the read in Initialize.
            // For example, SetCount(5) with 3 stored writes 5.
            _Count = newCount;
            SaveCount();
            return _Count;
        }

        private int SaveCount()
        {
            if (String.IsNullOrEmpty(FilePath)) throw new InvalidOperationException("FilePath must be set before count can be saved.");

            if (!_initialized) Initialize();
            // Locking the writer keeps each seek, write and flush together when several threads
            // save at once.
            lock (_counterWriter)
            {
                // Seeking to the start makes every save overwrite the same four bytes instead of
                // appending.
                _counterWriter.Seek(0, SeekOrigin.Begin);
                _counterWriter.Write(_Count);
                _counterWriter.Flush();
            }
            return _Count;
        }
    }
}
