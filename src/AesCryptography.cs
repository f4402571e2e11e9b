// The project's AesCryptography class.
// Encrypts the save data with AES (CBC, PKCS7 padding) under the project's own fixed key and IV.
// Data that cannot be decrypted (not whole blocks, bad padding, empty) throws FormatException, so
// PlayerDataManagerScript treats it like any other unreadable save.
using System;
using System.Security.Cryptography;

public class AesCryptography
{
	// 256-bit key and 128-bit IV, fixed for the project.
	static readonly byte[] AesKey = {
		0x1c, 0xa5, 0xd4, 0x30, 0xe4, 0x28, 0x79, 0x36, 0x90, 0x24, 0x67, 0x87, 0x01, 0x47, 0xaa, 0x33,
		0x85, 0x1d, 0x94, 0xdf, 0xb6, 0xbd, 0x37, 0x88, 0x5a, 0xcb, 0x94, 0xf9, 0x56, 0xae, 0x46, 0xdf,
	};
	static readonly byte[] AesIV = {
		0x15, 0x42, 0x0f, 0x8f, 0x01, 0x3b, 0x53, 0x84, 0x21, 0x05, 0xcb, 0x93, 0xf3, 0x73, 0xb1, 0x21,
	};

	/// <summary>暗号化する</summary>
	public byte[] Encrypt(byte[] data)
	{
		if (data == null) {
			throw new ArgumentNullException("data");
		}
		using (Aes aes = CreateAes()) {
			return aes.EncryptCbc(data, AesIV, PaddingMode.PKCS7);
		}
	}

	/// <summary>復号する</summary>
	public byte[] Decrypt(byte[] data)
	{
		if (data == null) {
			throw new ArgumentNullException("data");
		}
		// Encrypt always gives at least one whole block.
		if (data.Length == 0 || data.Length % 16 != 0) {
			throw new FormatException("encrypted data is not a whole number of AES blocks: " + data.Length + " bytes");
		}
		using (Aes aes = CreateAes()) {
			try {
				return aes.DecryptCbc(data, AesIV, PaddingMode.PKCS7);
			}
			catch (CryptographicException e) {
				throw new FormatException("encrypted data cannot be decrypted: " + e.Message, e);
			}
		}
	}

	private static Aes CreateAes()
	{
		Aes aes = Aes.Create();
		aes.Key = AesKey;
		aes.IV = AesIV;
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		return aes;
	}
}
