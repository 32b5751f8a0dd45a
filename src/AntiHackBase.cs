/*
 * Stores a value in PlayerPrefs as an encrypted string that holds the value's text twice, so that
 * loading can check whether both copies still match. Subclasses supply the in-memory property.
 * Their SaveToPrefs and LoadFromPrefs overrides call SaveToDisc or LoadFromDisc, passing a parser
 * that turns the stored text back into T. A decryption failure, a missing half or a mismatch
 * resets the value to default and logs an error.
 */
using UnityEngine;

public abstract class AntiHackBase<T>
{
    public delegate T ParserDelegate(string val);
    public abstract T p_value { get; set; }
    const string DELIMITER= "|::AAA::|";
    public abstract void SaveToPrefs();
    public abstract void LoadFromPrefs();
    string m_key;

    /// <summary>
    /// The abstract p_value setter runs here, inside the base constructor, so the subclass setter
    /// executes before the subclass's own constructor body.
    /// </summary>
    public AntiHackBase()
    {
        p_value = default(T);
    }

    public AntiHackBase(string key)
        : this()
    {
        m_key = key;
    }



    protected void SaveToDisc()
    {
        if (m_key == null) { throw new System.NullReferenceException("Trying to Save prefs with non defined key"); }

        SimpleAES enc = new SimpleAES();
        string encryptedVal = enc.Encrypt(p_value.ToString() + DELIMITER + p_value.ToString());
        PlayerPrefs.SetString(m_key, encryptedVal);
    }



    protected void LoadFromDisc(ParserDelegate ParserFunc)
    {
        if (m_key == null) { throw new System.NullReferenceException("Trying to load from prefs with non defined key"); }

        SimpleAES enc = new SimpleAES();
        // A missing key yields two delimiters back, which the next check treats as a value that
        // was never saved.
        string encryptedVal = PlayerPrefs.GetString(m_key, DELIMITER + DELIMITER);

        if (encryptedVal.Equals(DELIMITER+DELIMITER)) { // no need to be paranoid
            p_value = default(T);
        }
        else
        {
            string decryptedVal = enc.Decrypt(encryptedVal);
            string[] splitted = decryptedVal == null
                ? new string[0]
                : decryptedVal.Split(new string[] { DELIMITER }, System.StringSplitOptions.RemoveEmptyEntries);
            // Example: saving 5 stores the encryption of "5|::AAA::|5". On load the split gives
            // ["5","5"], the copies match, and ParserFunc receives "5".
            if (splitted.Length < 2 || !splitted[0].Equals(splitted[1]))
            {
                    p_value = default(T);
                if (splitted.Length<2) {
                    Debug.LogError("CHEATER " );
                }
                else {
                    Debug.LogError("CHEATER " + splitted [0]+"::" +splitted [1]);
                }
            }
            else
            {
                p_value = ParserFunc.Invoke(splitted[0]);
            }
        }


    }
}
