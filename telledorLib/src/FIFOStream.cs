using System;
using System.Collections.Generic;
using System.IO;

namespace telledorLib {
    /// <summary>
    /// A byte queue as a Stream: Write appends at the end, Read takes bytes from the front and
    /// removes them.
    /// </summary>
    public class FIFOStream : Stream {
        private List<byte> datas = new List<byte>();

        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { return this.datas.Count; } }
        public override long Position {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override void Write(byte[] buffer, int offset, int count) {
            this.datas.AddRange(new ArraySegment<byte>(buffer, offset, count));
        }

        public override int Read(byte[] buffer, int offset, int count) {
            int n = Math.Min(count, this.datas.Count);
            this.datas.CopyTo(0, buffer, offset, n);
            this.datas.RemoveRange(0, n);
            return n;
        }

        /// <summary>
        /// Drops n bytes from the front; -1, or more than it holds, drops all.
        /// </summary>
        public void RemoveDatas(int n) {
            if (n < 0 || n > this.datas.Count) { n = this.datas.Count; }
            this.datas.RemoveRange(0, n);
        }

        public byte[] ToArray() { return this.datas.ToArray(); }

        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }

        protected override void Dispose(bool disposing) {
            this.datas.Clear();
            base.Dispose(disposing);
        }
    }
}
