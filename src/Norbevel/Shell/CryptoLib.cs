/*
 * Encrypts and decrypts strings, byte arrays, seekable streams and files with DES or RC2, and
 * packs and parses integer unlock codes. The file routine opens both files and passes the streams
 * to the DES or RC2 stream routine chosen by CryptoType. The string and byte-array DES overloads
 * turn text keys into fixed-length byte arrays through GetKeyByteArray, which lengthens short
 * passwords with SHA-1 hex digests. PackUnlockCode and ParseUnlockCode share one bit layout, XOR
 * it with a hardware code and a constant, and check it with getParity.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

namespace Norbevel.Shell
{
	/// <summary>
	/// Holds only static helpers; the constructor keeps no state.
	/// </summary>
	public class CryptoLib 
	{
		public CryptoLib()
		{
		}

        /// <summary>
        /// If a file open fails, garbage is collected and the open is tried once more; if the retry
        /// fails too, the first exception is thrown. The output file is opened with OpenOrCreate,
        /// so an existing file is not truncated here; the DES and RC2 stream routines call
        /// SetLength(0) before writing.
        /// </summary>
        internal static void EncryptOrDecrypt(CryptoType method, string sInputFile, string sOutputFile, byte[] byteDESKey, byte[] byteDESIV, CryptoAction Direction)
        {
            FileStream fsInput = null;
            FileStream fsOutput = null;

            try {
                fsInput = new FileStream(sInputFile, FileMode.Open, FileAccess.Read);
            }
            catch(Exception ex){

                System.GC.Collect();
                
                try {
                    fsInput = new FileStream(sInputFile, FileMode.Open, FileAccess.Read);
                }
                catch (Exception ex2)
                {
                    // Rethrows the first failure, so the caller sees the first open's error rather
                    // than the retry's.
                    throw ex;
                }
            }

            try {
                fsOutput = new FileStream(sOutputFile, FileMode.OpenOrCreate, FileAccess.Write);
            }
            catch(Exception ex){

                System.GC.Collect();

                try {
                    fsOutput = new FileStream(sOutputFile, FileMode.OpenOrCreate, FileAccess.Write);
                }
                catch (Exception ex2) {
                    // The input is already open and the finally block below is not reached yet, so
                    // it is closed here.
                    fsInput.Close();
                    fsInput.Dispose();

                    throw ex;
                }
            }

            try
            {
                // A CryptoType other than DES or RC2 writes nothing, but the output file has still
                // been opened and created if it was missing.
                switch (method)
                {
                    case CryptoType.DES:
                        EncryptOrDecryptDES(fsInput, fsOutput, byteDESKey, byteDESIV, Direction);
                        break;
                    case CryptoType.RC2:
                        EncryptOrDecryptRC2(fsInput, fsOutput, byteDESKey, byteDESIV, Direction);
                        break;
                }
            }
            finally
            {
                fsInput.Dispose();
                fsInput = null;

                fsOutput.Dispose();
                fsOutput = null;
            }
        }

		/// <summary>
		/// Plain text is encoded as UTF-16 and cipher text is passed as Base64 in both directions.
		/// The key byte count equals key.Length, taken from UTF-8 bytes, so DES accepts it only
		/// when that length is eight bytes, as with an eight-character ASCII key.
		/// </summary>
		internal static string EncryptOrDecryptDES(string Data, string key, string iv, CryptoAction Direction)
		{
			UnicodeEncoding UniEncoding = new UnicodeEncoding();
			// Cipher text travels as Base64, since its bytes are not valid UTF-16 text.
			byte[] DataByte = Direction == CryptoAction.actionDecrypt ? Convert.FromBase64String(Data) : UniEncoding.GetBytes(Data);

			// Setup  
			System.Text.Encoding Enc = new System.Text.UTF8Encoding();

			// Generate Key Bytes
            byte[] byteKey = GetKeyByteArray(key, key.Length, ref Enc);
            // The IV is always derived as 16 bytes, whatever the length of the iv string.
            byte[] byteIV = GetKeyByteArray(iv, 16, ref Enc);
			
			using(MemoryStream outStream = new MemoryStream())
			{
                using (DESCryptoServiceProvider ProviderDES = new DESCryptoServiceProvider())
                {
                    ICryptoTransform encrDecr = null;

                    // Action
                    switch (Direction)
                    {
                        case CryptoAction.actionEncrypt:
                            encrDecr = ProviderDES.CreateEncryptor(byteKey, byteIV);
                            break;
                        case CryptoAction.actionDecrypt:
                            encrDecr = ProviderDES.CreateDecryptor(byteKey, byteIV);
                            break;
                        default:
                            throw new ArgumentException("Unknown CryptoAction type");
                    }

                    // Disposing the CryptoStream flushes the final padded block into outStream.
                    // That is why ToArray is called only after this block closes.
                    using (CryptoStream csStream = new CryptoStream(outStream, encrDecr, CryptoStreamMode.Write))
                    {
                        csStream.Write(DataByte, 0, DataByte.Length);
                    }
				}

                byte[] Result = outStream.ToArray();

                // Return Stream's Data
                return Direction == CryptoAction.actionEncrypt ? Convert.ToBase64String(Result) : UniEncoding.GetString(Result, 0, Result.Length);
			}
		}

		/// <summary>
		/// Works like the string overload, with the same key and IV derivation, but reads and
		/// returns raw bytes with no text or Base64 step.
		/// </summary>
		internal static byte[] EncryptOrDecryptDES(byte[] Data, string key, string iv, CryptoAction Direction)
		{
			// Setup  
			System.Text.Encoding Enc = new System.Text.UTF8Encoding();

			// Generate Key Bytes
            byte[] byteKey = GetKeyByteArray(key, key.Length, ref Enc);
            byte[] byteIV = GetKeyByteArray(iv, 16, ref Enc);

			using(MemoryStream outStream = new MemoryStream())
			{
                using (DESCryptoServiceProvider ProviderDES = new DESCryptoServiceProvider())
                {
                    // Action
                    ICryptoTransform encrDecr = null;
                    switch (Direction)
                    {
                        case CryptoAction.actionEncrypt:
                            encrDecr = ProviderDES.CreateEncryptor(byteKey, byteIV);
                            break;
                        case CryptoAction.actionDecrypt:
                            encrDecr = ProviderDES.CreateDecryptor(byteKey, byteIV);
                            break;
                        default:
                            throw new ArgumentException("Unknown CryptoAction type");
                    }

                    using (CryptoStream csStream = new CryptoStream(outStream, encrDecr, CryptoStreamMode.Write))
                    {
                        csStream.Write(Data, 0, Data.Length);
                    }
                }

				// Return Stream's Data
                return outStream.ToArray();
			}
		}

		/// <summary>
		/// Both streams must support Length, Position and SetLength. When encrypting, zero bytes
		/// are added so the written length is a multiple of 8. A length already divisible by 8
		/// still gains 8 zeros, and decrypting leaves those zeros in the output.
		/// </summary>
		internal static void EncryptOrDecryptDES(Stream InputStream, Stream OutputStream, byte[] byteDESKey, byte[] byteDESIV, CryptoAction Direction)
		{
			OutputStream.SetLength(0);

            byte[] fsInBuffer = new byte[4096];
            long rdlen = 0;
            int len = 0;

            using (DESCryptoServiceProvider ProviderDES = new DESCryptoServiceProvider())
            {
                // Action
                ICryptoTransform encrDecr = null;
                switch (Direction)
                {
                    case CryptoAction.actionEncrypt:
                        encrDecr = ProviderDES.CreateEncryptor(byteDESKey, byteDESIV);
                        break;
                    case CryptoAction.actionDecrypt:
                        encrDecr = ProviderDES.CreateDecryptor(byteDESKey, byteDESIV);
                        break;
                    default:
                        throw new ArgumentException("Unknown CryptoAction type");
                }

                using (CryptoStream csOutput = new CryptoStream(OutputStream, encrDecr, CryptoStreamMode.Write))
                {
                    // Only the plain text is padded; cipher text is already whole blocks.
                    int paddinglen = Direction == CryptoAction.actionEncrypt ? (8 - (int)InputStream.Length % 8) : 0;

                    InputStream.Position = 0;
                    OutputStream.Position = 0;

                    // Example: 13 input bytes give paddinglen 3. The first read returns 13 bytes,
                    // the rest of the buffer is cleared, len becomes 16, and 16 bytes are written.
                    while (rdlen < (InputStream.Length + paddinglen))
                    {
                        // Example: 8192 bytes give paddinglen 8. Two full 4096-byte reads leave
                        // rdlen at 8192, so a third pass takes this branch and writes eight zero
                        // bytes. Empty input also takes this branch and writes eight zeros.
                        if (InputStream.Position < InputStream.Length)
                            len = InputStream.Read(fsInBuffer, 0, fsInBuffer.Length);
                        else
                        {
                            // Clear out the pad data
                            len = paddinglen;
                            Array.Clear(fsInBuffer, 0, len);
                        }

                        if (InputStream.Position == InputStream.Length)
                        {
                            Array.Clear(fsInBuffer, len, fsInBuffer.Length - (len));
							// The rdlen check keeps the padding from being added a second time
							// during the pad-only pass. The size check adds the padding here only
							// when it fits in the buffer after the last read.
							if (fsInBuffer.Length > (len + paddinglen) && rdlen != InputStream.Length)
                                len += paddinglen;
                        }

                        csOutput.Write(fsInBuffer, 0, len);
                        rdlen = rdlen + len;
                    }
                }
            }
		}

		/// <summary>
		/// Has no zero pre-padding, unlike the DES stream routine. The key size in bits is taken
		/// from the key array, so RC2 uses every supplied key byte.
		/// </summary>
		internal static void EncryptOrDecryptRC2(Stream InputStream, Stream OutputStream, byte[] byteRC2Key, byte[] byteRC2IV, CryptoAction Direction)
		{
			OutputStream.SetLength(0);

			byte[] fsInBuffer = new byte[4096];
			long rdlen = 0;
			int len = 0;

			using (RC2CryptoServiceProvider ProviderRC2 = new RC2CryptoServiceProvider())
			{
				// Setup Key Length
				ProviderRC2.KeySize = byteRC2Key.Length * 8;

				// Action
				ICryptoTransform encrDecr = null;
				switch (Direction)
				{
					case CryptoAction.actionEncrypt:
						encrDecr = ProviderRC2.CreateEncryptor(byteRC2Key, byteRC2IV);
						break;
					case CryptoAction.actionDecrypt:
						encrDecr = ProviderRC2.CreateDecryptor(byteRC2Key, byteRC2IV);
						break;
					default:
						throw new ArgumentException("Unknown CryptoAction type");
				}

				using (CryptoStream csOutput = new CryptoStream(OutputStream, encrDecr, CryptoStreamMode.Write))
				{
					InputStream.Position = 0;
					OutputStream.Position = 0;

					// Decrypted and encrypted lengths differ only through the CryptoStream's own
					// final block, written when csOutput is disposed.
					while (rdlen < InputStream.Length)
					{
						if (InputStream.Position < InputStream.Length)
							len = InputStream.Read(fsInBuffer, 0, fsInBuffer.Length);

						if (InputStream.Position == InputStream.Length)
							Array.Clear(fsInBuffer, len, fsInBuffer.Length - (len));

						csOutput.Write(fsInBuffer, 0, len);
						rdlen = rdlen + len;
					}
				}
			}
		}

        /// <summary>
        /// Returns 40 uppercase hex characters with the dashes from BitConverter removed.
        /// </summary>
        public static string CalculateSHA1(string text, Encoding enc)
        {
            byte[] buffer = enc.GetBytes(text);
            using (SHA1CryptoServiceProvider cryptoTransformSHA1 = new SHA1CryptoServiceProvider())
            {
                string hash = BitConverter.ToString(
                    cryptoTransformSHA1.ComputeHash(buffer)).Replace("-", "");

                return hash;
            }
        }

		/// <summary>
		/// Throws on an empty password. The multiplier estimates bytes per character for the
		/// encoding; while that estimate is below KeyLength, the SHA-1 hex of the current string is
		/// appended. Example: "abc" with UTF-8 and KeyLength 16 gives 4.5 &lt; 16, so one
		/// 40-character digest is appended. The result has 43 characters, and only its first 16
		/// bytes are kept.
		/// </summary>
		internal static byte[] GetKeyByteArray(string sPassword, int KeyLength, ref Encoding Enc)
		{
			//Check Password Length
			if (sPassword.Length <= 0)
				throw new Exception("Password must be greater than 0 characters");

			//Force Password Length to Satisfy Key Length
			float encodingMultipier = 0;

			if (Enc is UnicodeEncoding){
				encodingMultipier = 2;
			} else if (Enc is UTF7Encoding || Enc is UTF8Encoding){
				encodingMultipier = 1.5f;
            } else {
				encodingMultipier = 1;
			}

            for (; (sPassword.Length * encodingMultipier) < KeyLength; )
            {
                sPassword = sPassword + CalculateSHA1(sPassword, Encoding.ASCII);
            }

			//Create Return Value
			byte[] tmpPwd = new byte[KeyLength];

			//Turn Password into Byte Array
			byte[] pwdBytes = Enc.GetBytes(sPassword);
			
			//Logic to Force Byte Array to Equal Key Length
			if(pwdBytes.Length > KeyLength){
				for(int i = 0; i <= KeyLength-1; i++){
					tmpPwd[i] = pwdBytes[i];
				}
			}else if(pwdBytes.Length < KeyLength){
				for(int i = pwdBytes.Length; i <= KeyLength-1; i++){
					tmpPwd[i] = pwdBytes[i - pwdBytes.Length];
				}
			}else{
				// When the lengths match, the encoded array itself is returned and tmpPwd is
				// dropped.
				tmpPwd = pwdBytes;
			}

			return tmpPwd;
		}

		/// <summary>
		/// Undoes PackUnlockCode's XOR, then reads bits 0-7 as the type character, 8-11 as
		/// checksum, 12-27 as count, 29 as count parity and 30 as inverse parity. Any mismatch, or
		/// an unknown character, returns false with TreatmentType null and Count 0.
		/// </summary>
		internal static bool ParseUnlockCode(int hardwareCode, int unlockCode, out string TreatmentType, out short Count)
		{
			TreatmentType = null;
			Count = 0;
			int packedCount = unlockCode ^ hardwareCode ^ 10101701;

			// byte8, lowest 8 bits (right-most), code for treatment type
			byte byte8 = (byte)(packedCount & 0xff);
			packedCount >>= 8;

			// byte4, next 4 bits, checksum
			byte byte4 = (byte)(packedCount & 0xf);
			packedCount >>= 4;

			// byte16, next 16 bits, count (followed by one unused bit)
			short byte16 = (short)(packedCount & 0xffff);
			packedCount >>= 17;

			// byte1, next 1 bit, even parity of low word
			byte byte1 = (byte)(packedCount & 0x1);
			packedCount >>= 1;

			// byte1, next 1 bit, odd parity of low word
			byte byte1p = (byte)(packedCount & 0x1);

			// Bit 30 is the parity of count XOR 1. Flipping the lowest bit flips parity, so a
			// valid code always has bits 29 and 30 different.
			if (byte1 != getParity(byte16 & 0xffff) || byte1 == byte1p)	return false;
			// checksum
			if (byte4 != (byte16 & 0xffff) % 13) return false; 
			// Either case is accepted; the case chosen during packing is not checked here.
			switch ((char)byte8)
			{
				case 'l':
				case 'L':	TreatmentType = "LW"; break;
				case 'd':
				case 'D':	TreatmentType = "DK"; break;
				default:	return false;
			}

			Count = byte16;
			return true;
		}

		internal static int PackUnlockCode(int HardwareCode, string TreatmentType, short Count)
		{
			int unlockCode = 0;
			char typeChar = '\0';

			if (TreatmentType != null)
			{
				switch (TreatmentType)
				{
					// The case of the letter is set by the parity of count mod 7. Example: Count
					// 20 gives 20 % 7 = 6, binary 110, parity 0, so 'l' is chosen. Its checksum is
					// 20 % 13 = 7, bit 29 is 0 and bit 30 is 1.
					case "LW":	typeChar = (getParity((((Count & 0xffff) % 7))) == 0) ? 'l' : 'L'; break;
					case "DK":	typeChar = (getParity((((Count & 0xffff) % 7))) == 0) ? 'd' : 'D'; break;
					default:	return 0;
				}
			}
			else
				return 0;

			unlockCode |= (byte)typeChar;
			unlockCode |= ((byte)((Count & 0xffff) % 13) << 8);
			unlockCode |= ((Count & 0xffff) << 12);
			// Shifts by 29 and, on the next line, by 30, leaving bit 28 as the unused bit that
			// ParseUnlockCode skips.
			unlockCode |= ((byte)getParity(Count & 0xffff) << 4 * 7 + 1);
			unlockCode |= ((byte)getParity((Count & 0xffff) ^ 1) << 4 * 7 + 1 + 1);
			unlockCode = (unlockCode ^ HardwareCode) ^ 10101701;

			return unlockCode;
		}

		/// <summary>
		/// Folds all 32 bits into bit 0 by XOR, returning 1 for an odd number of set bits. Example:
		/// 20 (10100) gives 0 and 21 (10101) gives 1.
		/// </summary>
		private static int getParity(int data)
		{
			data ^= data >> 1;
			data ^= data >> 2;
			data ^= data >> 4;
			data ^= data >> 8;
			data ^= data >> 16;
			return (data & 1);
		}

		/// <summary>
		/// Seeds Random from the clock and draws between 13 and 72 values, depending on the current
		/// second. It returns the last draw, which lies in [11111111, 99999999).
		/// </summary>
		internal static int GetHardwareCode()
		{
			Random rnd = new Random(DateTime.Now.Ticks.GetHashCode());

			// Generate a random integer calling the Next() method from the 'rnd' object we have just created.
			int times = DateTime.Now.Second + 12;

			int randomValue = rnd.Next(11111111, 99999999);

            for (int i = 0; i < times; ++i) {
                randomValue = rnd.Next(11111111, 99999999);
            }

			return randomValue;
		}

		//Enum used with the functions above
		internal enum CryptoAction
		{
			/// <summary>
			/// No member has value 0, so default(CryptoAction) reaches the ArgumentException
			/// branches.
			/// </summary>
			actionEncrypt = 1,
			actionDecrypt = 2,
		};

		//Enum used with the functions above
        internal enum CryptoType
		{
			/// <summary>
			/// DES has value 0, so a default CryptoType selects DES in EncryptOrDecrypt.
			/// </summary>
			DES = 0,
            RC2 = 1,
		};
	}
}
