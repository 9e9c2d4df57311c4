/*
 * Encrypts and decrypts byte arrays of any length with a 2048-bit RSA key by splitting them into
 * blocks. Each instance holds its own key pair, and setting PrivateKey imports a different one.
 * Keys are exchanged as CSP blobs.
 */
using System;
using System.Security.Cryptography;

namespace ZenneTra.Rsa
    {
        public class RsaHelper
        {
            private RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(2048);

        public byte[] PublicKey
        {
            get { return rsa.ExportCspBlob(false); }
        }

        public byte[] PrivateKey
        {
            get { return rsa.ExportCspBlob(true); }
            set { rsa.ImportCspBlob(value); }
        }

        public byte[] Encript(byte[] dataToEncrypt)
        {
            int i = 0;
            byte[] outv;
            // With 2048 bits, each ciphertext block is 256 bytes and each plaintext chunk is 224
            // bytes, within the PKCS#1 v1.5 limit of 245 bytes for this key size.
            int maxBlockSize = rsa.KeySize / 8;
            int maxDataBlock = maxBlockSize - 32;
            int dataLength = dataToEncrypt.Length;
            // Example: 500 bytes give a blockCount of 2 and a lastBlockLength of 52, so retVal
            // holds 3 blocks, or 768 bytes. The final chunk is always encrypted, with length zero
            // when the data is an exact multiple of 224.
            int blockCount = dataLength / maxDataBlock;
            byte[] retVal = new byte[maxBlockSize * (blockCount + 1)];
            byte[] inBlock = new byte[maxDataBlock];

            int lastBlockLength = dataLength - blockCount * maxDataBlock;

            for (i = 0; i < blockCount; i++)
            {
                Array.Copy(dataToEncrypt, maxDataBlock * i, inBlock, 0, maxDataBlock);
                outv = rsa.Encrypt(inBlock, false);
                Array.Copy(outv, 0, retVal, maxBlockSize * i, maxBlockSize);
            }

            inBlock = new byte[lastBlockLength];
            Array.Copy(dataToEncrypt, maxDataBlock * i, inBlock, 0, lastBlockLength);

            outv = rsa.Encrypt(inBlock, false);

            Array.Copy(outv, 0, retVal, maxBlockSize * i, maxBlockSize);

            return retVal;
        }

        public byte[] Decript(byte[] dataToDecrypt)
        {
            int maxBlockSize = rsa.KeySize / 8;
            // Sized to the ciphertext length, which is larger than any plaintext Encript produced
            // from it.
            byte[] retVal = new byte[dataToDecrypt.Length];
            byte[] inBlock = new byte[maxBlockSize];
            try
            {
                Array.Copy(dataToDecrypt, inBlock, maxBlockSize);
                byte[] deblock = rsa.Decrypt(inBlock, false);
                Array.Copy(deblock, retVal, deblock.Length);

                int retValLength = deblock.Length;

                // The remaining blocks are read whole, and any bytes beyond a multiple of 256 are
                // ignored. Tracing 768 bytes: blocks 1 and 2 follow the first, giving 224 + 224 +
                // 52 = 500 bytes.
                for (int i = 1; i <= dataToDecrypt.Length / maxBlockSize - 1; i++)
                {
                    Array.Copy(dataToDecrypt, maxBlockSize * i, inBlock, 0, maxBlockSize);
                    deblock = rsa.Decrypt(inBlock, false);
                    Array.Copy(deblock, 0, retVal, retValLength, deblock.Length);
                    retValLength += deblock.Length;
                }
                // Trims retVal to the bytes actually recovered.
                byte[] cutRetVal=new byte[retValLength];
                Array.Copy(retVal, cutRetVal, retValLength);
                return cutRetVal;
            } catch (Exception ex)
            {
                // Rethrows as a plain Exception carrying only the message, so the original
                // exception type is lost.
                throw new Exception(ex.Message);
            }
        }

    }                
}
