// Stand-in for BlowfishNET's BlowfishECB (no package serves it): Blowfish in ECB mode, block by
// block, handed on to BouncyCastle's BlowfishEngine.
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace BlowfishNET
{
    public class BlowfishECB
    {
        private readonly byte[] _key;

        public BlowfishECB(byte[] key, int offset, int length)
        {
            _key = new byte[length];
            System.Array.Copy(key, offset, _key, 0, length);
        }

        /// <summary>Encrypts the whole 8-byte blocks of count; returns how many bytes it did.</summary>
        public int Encrypt(byte[] dataIn, int posIn, byte[] dataOut, int posOut, int count)
        {
            return Run(true, dataIn, posIn, dataOut, posOut, count);
        }

        public int Decrypt(byte[] dataIn, int posIn, byte[] dataOut, int posOut, int count)
        {
            return Run(false, dataIn, posIn, dataOut, posOut, count);
        }

        private int Run(bool encrypt, byte[] dataIn, int posIn, byte[] dataOut, int posOut, int count)
        {
            var engine = new BlowfishEngine();
            engine.Init(encrypt, new KeyParameter(_key));
            int done = count - count % 8;
            for (int i = 0; i < done; i += 8)
            {
                engine.ProcessBlock(dataIn, posIn + i, dataOut, posOut + i);
            }
            return done;
        }
    }
}
