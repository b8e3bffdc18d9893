using System.IO;

namespace telledorLib {
    /// <summary>
    /// A message header: ID, MsgCode, MsgType and the body Length, each a 32-bit little-endian
    /// int on the wire.
    /// </summary>
    public struct sHDR {
        public int ID;
        public int MsgCode;
        public int MsgType;
        public int Length;

        public int Sizeof() { return 16; }

        public void Serialize(Stream stream) {
            foreach (int v in new int[] { this.ID, this.MsgCode, this.MsgType, this.Length }) {
                stream.Write(new byte[] { (byte)v, (byte)(v >> 8), (byte)(v >> 16), (byte)(v >> 24) }, 0, 4);
            }
        }

        /// <summary>
        /// Takes the header's bytes off the front of the stream.
        /// </summary>
        public void Deserialize(FIFOStream stream) {
            byte[] b = new byte[this.Sizeof()];
            stream.Read(b, 0, b.Length);
            this.ID = ToInt(b, 0);
            this.MsgCode = ToInt(b, 4);
            this.MsgType = ToInt(b, 8);
            this.Length = ToInt(b, 12);
        }

        private static int ToInt(byte[] b, int i) {
            return b[i] | (b[i + 1] << 8) | (b[i + 2] << 16) | (b[i + 3] << 24);
        }
    }
}
