/*
 * Keeps a string in memory as two XOR-masked copies joined by a fixed marker. One copy is masked
 * with a constant key and the other with a per-instance random key. The getter returns the string
 * only when both copies unmask to the same text. Persistence goes through the base class, with
 * ReturnString as the identity parser.
 */
using System;

using UnityEngine;

public class AntiHackString : AntiHackBase<string>
{
    const int XOR_KEY = 0x5b5b5b5b;
    const string UNIQUE_DELIMITER = "384W907";

    /// <summary>
    /// Chosen once per instance, so the second copy is masked differently in every object; only the
    /// unmasked value ever reaches PlayerPrefs.
    /// </summary>
    int dynamicXor = new System.Random().Next();
    string strValue;

    public AntiHackString()
        : base()
    {
    }
    public AntiHackString(string key)
        : base(key)
    {
    }
    public override string p_value
    {
        get
        {


            if (strValue == null) { Debug.LogWarning("returned null ,1"); return null; }
            string[] splitted = strValue.Split(new string[] { UNIQUE_DELIMITER }, System.StringSplitOptions.RemoveEmptyEntries);
            // Any null returned by the getter means the marker split did not give exactly two
            // parts or the unmasked copies disagreed.
            if (splitted.Length != 2) { Debug.LogWarning("returned null ,2"); return null; }
            string val1 = CalcXor(splitted[0], XOR_KEY);
            string val2 = CalcXor(splitted[1], dynamicXor);
            if (val1.Equals(val2))
            {
                return val1;
            }
            else { Debug.LogWarning("returned null ,3"); return null; }
        }

        set
        {
            if (value == null)
            {
                strValue = null;
                return;
            }
            string val1 = CalcXor(value, XOR_KEY);
            string val2 = CalcXor(value, dynamicXor);
            strValue = val1 + UNIQUE_DELIMITER + val2;
        }
    }

    public override void SaveToPrefs()
    {
        SaveToDisc();
    }

    public override void LoadFromPrefs()
    {
        LoadFromDisc(ReturnString);
    }
    public string ReturnString(string str)
    {
        return str;
    }

    public string CalcXor(string str, int xorVal)
    {
        char[] arr = str.ToCharArray();
        char[] ret = new char[str.Length];

        byte[] arrXor = System.BitConverter.GetBytes(xorVal);
        for (int i = 0; i < arr.Length; i++)
        {
            // Each char is XORed with the key's bytes in turn, cycling every four chars, and the
            // length is unchanged. Example: 'A' (0x41) XOR 0x5B gives 0x1A, and applying the same
            // key again restores 'A'.
            ret[i] = (char)(arr[i] ^ arrXor[i % arrXor.Length]);
        }
        return new string(ret);
    }

}
