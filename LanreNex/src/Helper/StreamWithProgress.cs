/*
 * Wraps a FileStream as a forward-only stream that raises ProgressChanged after each Read or Write
 * so a caller can track transfer progress. Reading counts the bytes actually returned by the file
 * and reports them against the file length captured at construction. Writing instead advances by a
 * fixed chunk size capped at an expected total supplied by the caller, so write progress is an
 * estimate that ends exactly at that total. Seeking, setting the length and setting the position
 * throw, and Position only reports the running count.
 */
using System;
using System.IO;

namespace LanreNex.Helper
{
    /// <summary>
    /// Класс для имитации работы с файловым потоком с исопльзованием сообщений прогресса
    /// </summary>
    public class StreamWithProgress : Stream
    {
        #region Вложенные классы

        /// <summary>
        /// Содержит 2 параметра - текущие и общее количество переданных байт
        /// </summary>
        public class ProgressChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Bytes counted so far; after a write this is the chunk-based estimate, not the exact
            /// bytes written.
            /// </summary>
            public long CurBytes;
            /// <summary>
            /// Total that CurBytes is reported against: the file length for reads, LengthSize for
            /// writes.
            /// </summary>
            public long Length;

            public ProgressChangedEventArgs(long CurBytes, long Length)
            {
                this.CurBytes = CurBytes;
                this.Length = Length;
            }
        }

        #endregion

        #region Публичные события

        /// <summary>
        /// Событие изменения прогресса
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        #endregion

        #region Private

        private readonly FileStream File;

        /// <summary>
        /// Captured once at construction, so reads report against this value even if the file grows
        /// later.
        /// </summary>
        private readonly long length;

        /// <summary>
        /// Текущее количество переданных байт
        /// </summary>
        private long CurBytes;

        /// <summary>
        /// Expected total for writes, set only by the write constructor; with the read constructor
        /// it stays 0, so Write would hold CurBytes at 0.
        /// </summary>
        private long LengthSize;
        
        /// <summary>
        /// Amount CurBytes advances per Write call, regardless of the count actually written.
        /// </summary>
        private int ChunkSize;

        #endregion

        #region Конструкторы, деструкторы

        /// <summary>
        /// Конструктор для чтения из файлового потока
        /// </summary>
        /// <param name="readFileStream">Файловый поток для чтения</param>
        public StreamWithProgress(FileStream readFileStream)
        {
            File = readFileStream;
            length = File.Length;
            CurBytes = 0;
            if (ProgressChanged != null)
            {
                ProgressChanged(this, new ProgressChangedEventArgs(CurBytes, length));
            }
        }

        public StreamWithProgress(FileStream writeFileStream, long lengthSize, int chunkSize)
        {
            File = writeFileStream;
            length = File.Length;
            ChunkSize = chunkSize;
            LengthSize = lengthSize;
            CurBytes = 0;
            if (ProgressChanged != null)
            {
                ProgressChanged(this, new ProgressChangedEventArgs(CurBytes, length));
            }
        }

        #endregion

        #region Дополнительные методы
        /// <summary>
        /// Получить текущий прогресс в диапазоне от 0 до 1
        /// </summary>
        /// <returns>Текущий прогрес от 0 до 1</returns>
        public double GetProgress()
        {
            // Divides by the file's current length, not the captured one, so during writing the
            // value follows the growing file; an empty file gives NaN or infinity from double
            // division.
            return (double)CurBytes / File.Length;
        }
        #endregion

        #region Переопределения свойств и методов

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            // Follows the wrapped file, while CanRead is fixed at true.
            get { return File.CanWrite; }
        }

        public override void Flush()
        {
        }

        public override long Length
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public override long Position
        {
            get
            {
                return CurBytes;
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // A return of 0 at end of file leaves CurBytes unchanged but still raises the event.
            int readcount = File.Read(buffer, offset, count);
            CurBytes += readcount;
            if (ProgressChanged != null)
            {
                ProgressChanged(this, new ProgressChangedEventArgs(CurBytes, length));
            }
            return readcount;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            File.Write(buffer, offset, count);
            // Example: LengthSize 10000 and ChunkSize 4096 give 4096, then 8192, then 10000 on the
            // third and every later call.
            long nextBytes = CurBytes + ChunkSize;
            if (nextBytes < LengthSize)
            {
                CurBytes = nextBytes;
            }
            else
                CurBytes = LengthSize;

            if (ProgressChanged != null)
            {
                // Reports against LengthSize rather than the captured file length, unlike Read.
                ProgressChanged(this, new ProgressChangedEventArgs(CurBytes, LengthSize));
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void SetLength(long value)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
    }
} 
