/*
 * Holds an inspector-assigned byte key that SimpleAES reads on construction.
 */
using UnityEngine;

public class AESKeyProvider : Singleton<AESKeyProvider>
{
	[SerializeField]
	byte[] key;
	
	public byte[] AESKey
	{
		get {
			return key;
		}
	}
}
