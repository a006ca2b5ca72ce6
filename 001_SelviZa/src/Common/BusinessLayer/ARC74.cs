/*
 * Encrypts and decrypts strings with a keyed XOR stream. The key shuffles a 255-entry permutation,
 * and a generator walking that permutation gives one value per input character to XOR with it.
 * Encryption returns the result as upper-case hex, two digits per character. Decryption parses
 * that hex back to characters and applies the same XOR, so the same key reverses it. Both public
 * methods go through CryptString, which rebuilds the shared static permutation from the key on
 * every call.
 */
using System;
using System.Security.Cryptography;

namespace SelviZa.Common.BusinessLayer
{
    public static class ARC74
    {
        private static int[] gRC4Mask = new int[255];

        private enum CryptType
        {
            Encrypt,
            Decrypt
        }

        /// <summary>
        /// Casts each character to byte, keeping only its low 8 bits, and appends two upper-case
        /// hex digits; for example 'A' (65) becomes "41".
        /// </summary>
        private static string Bin2Hex(string buffer)
        {
            char[] characters = buffer.ToCharArray();
            string result = "";

            for (int i = 0; i < buffer.Length; i++)
            {
                result += ((byte)characters[i]).ToString("X2");
            }

            return result;
        }

        /// <summary>
        /// Reads the input two hex digits at a time, each pair giving one character with a code
        /// from 0 to 255, so "41" becomes 'A'; an input of odd length makes the last Substring
        /// throw.
        /// </summary>
        private static string Hex2Bin(string buffer)
        {
            string result = "";

            for (int i = 0; i < buffer.Length; i += 2)
            {
                result += ((Char)byte.Parse(buffer.Substring(i, 2), System.Globalization.NumberStyles.HexNumber)).ToString();
            }

            return result;
        }

        private static void SwapInts(ref int pValue1, ref int pValue2)
        {
            int tmpValue = pValue1;
            pValue1 = pValue2;
            pValue2 = tmpValue;
        }

        /// <summary>
        /// Fills the shared permutation with 0..254 and a parallel array with the key's character
        /// codes repeated in a cycle, then swaps each slot with one picked by a running sum mod
        /// 255. An empty key throws on the first indexing, because resetting the index to 0 still
        /// leaves no character to read.
        /// </summary>
        private static void EnDeCryptKey(string pKey)
        {
            int[] encryptMask = new int[255];
            char[] encryptCharacters = pKey.ToCharArray();

            int I = 0;

            for (int i = 0; i <= 254; i++)
            {
                // Wraps the key index, so a three-character key supplies codes k0, k1, k2, k0, ...
                // across all 255 slots.
                if (I >= pKey.Length) I = 0;
                encryptMask[i] = encryptCharacters[I];
                gRC4Mask[i] = i;
                I++;
            }

            I = 0;

            for (int i = 0; i <= 254; i++)
            {
                I = (I + gRC4Mask[i] + encryptMask[i]) % 255;
                SwapInts(ref gRC4Mask[i], ref gRC4Mask[I]);
            }
        }

        /// <summary>
        /// Each step advances i, adds the permutation value at i into j, swaps the two, and uses
        /// their sum mod 255 to pick the value XORed with the character. Because XOR undoes itself,
        /// decrypting the hex produced by encryption under the same key gives back the input.
        /// </summary>
        private static string CryptString(CryptType cryptType, string stringToEncrypt, string encryptKey)
        {
            int[] counterBytes = new int[gRC4Mask.Length];
            int i = 0, j = 0, t = 0;
            string result = "";

            // Must run before the copy below, because it rebuilds the permutation from the key;
            // the loop then changes only the local copy, so the shared array stays as the key left
            // it.
            EnDeCryptKey(encryptKey);

            for (int n = 0; n < gRC4Mask.Length; n++)
            {
                counterBytes[n] = gRC4Mask[n];
            }

            if (cryptType == CryptType.Decrypt) stringToEncrypt = Hex2Bin(stringToEncrypt);

            for (int n = 0; n < stringToEncrypt.Length; n++)
            {
                i = (i + 1) % 255;
                j = (j + counterBytes[i]) % 255;
                SwapInts(ref counterBytes[i], ref counterBytes[j]);
                t = (counterBytes[i] + counterBytes[j]) % 255;
                result += ((char)(stringToEncrypt[n] ^ counterBytes[t])).ToString();
            }

            if (cryptType == CryptType.Encrypt) result = Bin2Hex(result);

            return result;
        }

        public static string EncryptString(string bufferToEncrypt, string encryptKey)
        {
            return CryptString(CryptType.Encrypt, bufferToEncrypt, encryptKey);
        }

        public static string DecryptString(string bufferToDecrypt, string encryptKey)
        {
            return CryptString(CryptType.Decrypt, bufferToDecrypt, encryptKey);
        }
    }
}
