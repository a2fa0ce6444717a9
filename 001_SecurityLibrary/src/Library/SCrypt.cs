namespace Security.Library.Library
{
    public static class SCrypt
    {
        /// <summary>
        /// Standard scrypt (RFC 7914); fills output completely. maxThreads is accepted for the
        /// callers' sake, the computation runs on the calling thread.
        /// </summary>
        public static void ComputeKey(byte[] key, byte[] salt, int cost, int blockSize, int parallel, int? maxThreads, byte[] output)
        {
            var derived = Org.BouncyCastle.Crypto.Generators.SCrypt.Generate(key, salt, cost, blockSize, parallel, output.Length);
            System.Buffer.BlockCopy(derived, 0, output, 0, output.Length);
            System.Array.Clear(derived, 0, derived.Length);
        }
    }
}
