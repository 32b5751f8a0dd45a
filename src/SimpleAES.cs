/*
 * Encrypts strings with RC2 in CBC mode, using the first five bytes of the provider key. Decrypts
 * with RC2 or with AES using the full key, trying the other cipher when the first attempt throws.
 * Client-side output is Base64 with a text prefix that marks the RC2 format. The two-argument
 * constructor can drop the prefix and sets the padding for both ciphers. A failed string
 * decryption yields null instead of an exception.
 */
using System.IO;
using System.Security.Cryptography;
using System;
using UnityEngine;

public class SimpleAES
{
    private const string NEW_ENCRYPTION_PREFIX = "CRIMSON";
    private const int USA_KEY_LENGTH = 5;

    private bool serverEnc;

    private byte[] key;
    private byte[] vector;
    private byte[] vectorUsa;
    private byte[] keyUsa;
    private ICryptoTransform encryptor;
    private ICryptoTransform decryptor;
    private System.Text.UTF8Encoding encoder;
    private RijndaelManaged rm;
    private RC2CryptoServiceProvider rc2crypto;

    public SimpleAES()
    {
        key = Singleton<AESKeyProvider>.Instance.AESKey;

        // Copies the first five key bytes, so the provider key needs at least five bytes.
        keyUsa = new byte[USA_KEY_LENGTH];
        for (int i = 0; i < USA_KEY_LENGTH; i++) {
            keyUsa [i] = key [i];
        }

		// The AES IV is 16 bytes and the RC2 IV is its first 8 bytes, matching each cipher's block
		// size.
		vector = new byte[] {77, 18, 121, 177, 23, 201, 209, 32, 99, 191, 89, 164, 159, 0, 225, 7};
		vectorUsa = new byte[] {77, 18, 121, 177, 23, 201, 209, 32};
        

        rm = new System.Security.Cryptography.RijndaelManaged();
        rc2crypto = new System.Security.Cryptography.RC2CryptoServiceProvider();
        rc2crypto.Mode = CipherMode.CBC;
        
        //This is our encoder
        encoder = new System.Text.UTF8Encoding();

    }
    public SimpleAES(PaddingMode paddingMode, bool serverEnc)
        : this()
    {
        rc2crypto.Padding = paddingMode;
        rm.Padding = paddingMode;
        this.serverEnc = serverEnc;
    }
    //Encrypt a string
    public string Encrypt(string unencrypted)
    {
        string encrypted = System.Convert.ToBase64String(Encrypt(encoder.GetBytes(unencrypted)));
        if (!serverEnc)
        {
            // Decrypt looks for this prefix to try RC2 first. With serverEnc set the output is
            // plain Base64, and Decrypt tries AES first before falling back to RC2.
            encrypted = NEW_ENCRYPTION_PREFIX + encrypted;
        }
        return encrypted;
    }

    //Decrypt a string
	public string Decrypt(string encrypted)
	{
		string decrypted = null;
		
		// Prefixed input is stripped and decrypted with RC2, falling back to AES; unprefixed input
		// tries AES first. If both attempts fail, including on bad Base64, the result is null.
		if (encrypted.StartsWith (NEW_ENCRYPTION_PREFIX)) {
			encrypted = encrypted.Remove (0, NEW_ENCRYPTION_PREFIX.Length);
			try {	
				decrypted = encoder.GetString (DecryptRC2 (System.Convert.FromBase64String (encrypted)));
			} catch (Exception ex) {	
				Debug.LogWarning ("Decryption error in RC2 "+ex.Message+" trying AES");	
				try 
				{
					decrypted = encoder.GetString (DecryptAES (System.Convert.FromBase64String (encrypted)));
				} 
				catch (Exception ex2) 
				{
					decrypted = null;
					Debug.LogWarning ("Decryption error in AES after RC2 " + ex2.Message);
				}
			}
		} else {
			try {
				decrypted = encoder.GetString (DecryptAES (System.Convert.FromBase64String (encrypted)));
			} catch (Exception ex) {
				Debug.LogWarning ("Decryption Error in AES " + ex.Message + " trying RC2");
				try {
					decrypted = encoder.GetString (DecryptRC2 (System.Convert.FromBase64String (encrypted)));
				} catch (Exception ex2) {
					decrypted = null;
					Debug.LogWarning ("Decryption Error in RC2 afetr AES " + ex2.Message);
				}

			}
		}
		return decrypted;
	}
    
    public byte[] Encrypt(byte[] buffer)
    {
        encryptor = rc2crypto.CreateEncryptor(keyUsa, vectorUsa);
        byte[] data=null;
        try{
        data = Transform(buffer, encryptor);
        }
        catch(Exception ex)
        {
            Debug.LogWarning("Encryptor Fatal Error !!!! : "+ex.Message);
            // The exception is logged and rethrown, so the string overload of Encrypt also throws.
            throw;
        }
        return data;
    }

    private byte[] DecryptRC2(byte[] buffer)
    {
        byte[] data = null;
        decryptor = rc2crypto.CreateDecryptor(keyUsa, vectorUsa);
        data = Transform(buffer, decryptor);
        return data;
    }
    private byte[] DecryptAES(byte[] buffer)
    {
         decryptor = rm.CreateDecryptor(key, vector);
        return Transform(buffer, decryptor);
    }
  
    protected byte[] Transform(byte[] buffer, ICryptoTransform transform)
    {
        MemoryStream stream = new MemoryStream();
        using (CryptoStream cs = new CryptoStream(stream, transform, CryptoStreamMode.Write))
        {
            cs.Write(buffer, 0, buffer.Length);
            // FlushFinalBlock writes the padded last block. MemoryStream.ToArray still works after
            // disposing the CryptoStream closes the stream.
            cs.FlushFinalBlock();
        }
        return stream.ToArray();
    }
}
