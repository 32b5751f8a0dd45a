/// <summary>
/// Keeps an int as a string holding two XOR-masked copies, one masked with a fixed key and one with
/// a per-instance random key. The getter unmasks both and returns the value only when they match;
/// otherwise, or when nothing is set, it logs a warning and returns 0. Saving and loading go
/// through the base class's disc methods, with int.Parse for reading.
/// </summary>
public class AntiHackInt : AntiHackBase<int> {
    private const int   XOR_KEY        = 1532713819;
    private const string UNIQUE_DELIMITER = "384W907";

    private string m_strValue;
    private int dynamicXor = new System.Random().Next();
    public AntiHackInt() : base() {}
    public AntiHackInt(string key) : base(key) {}

    public override int p_value
    {
        get {
            if (m_strValue == null)
            {
                UnityEngine.Debug.LogWarning("returned 0,1");
                return 0;
            }

            // A string with fewer or more than one delimiter gives a count other than two and
            // falls through to 0.
            string[] values = m_strValue.Split(new string[] { UNIQUE_DELIMITER }, System.StringSplitOptions.RemoveEmptyEntries);
            if (values.Length != 2)
            {
                UnityEngine.Debug.LogWarning("returned 0,31");
                return 0;
            }

            // int.Parse throws, rather than returning 0, if either part is not a decimal integer.
            int
                v1 = int.Parse(values[0]),
                v2 = int.Parse(values[1]);

            v1 ^= XOR_KEY;
            v2 ^= dynamicXor;

            // The copies disagree only if the string or mask changed outside the setter.
            if (v1 == v2)
            {
                return v1;
            }
            
            UnityEngine.Debug.LogWarning("returned 0,2");
            return 0;
        }
        set {
            int
                v1 = value ^ XOR_KEY,
                v2 = value ^ dynamicXor;

            m_strValue = v1 + UNIQUE_DELIMITER + v2;
        }
    }

    public override void SaveToPrefs()
    {
        SaveToDisc();
    }

    public override void LoadFromPrefs()
    {
        LoadFromDisc(int.Parse);
    }
}
