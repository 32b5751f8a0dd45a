/*
 * Represents a puzzle level as a grid of fields, with its start field, end field and frequency
 * table derived once in the constructor. It also carries bundle placement, an optional visual
 * instance that Restart clears, and a UID computed as an MD5 hash of its serialized form.
 */
using Unravel;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

[System.Serializable]
public class Level
{
    List<List<Field>> fields;

    Field startField;

    Field endField;

    FieldsFrequencyTable frequencyTable;

    VisualLevel visualLevel;

    int bundlePack;

    int bundle;

    int indexInBundle;

    /// <summary>
    /// The grid is stored by reference, and the derived data is computed from it only here.
    /// </summary>
    public Level(List<List<Field>> fields)
    {
        this.fields = fields;
        OnFieldsChanged();
    }

    public List<List<Field>> Fields
    {
        get { return fields; }
    }

    public FieldsFrequencyTable FrequencyTable
    {
        get { return frequencyTable; }
    }

    public Field StartField
    {
        get { return startField; }
    }

    public Field EndField
    {
        get { return endField; }
    }

    public VisualLevel Visual
    {
        get
        {
            return visualLevel;
        }
    }

    public int BundlePack
    {
        get { return bundlePack; }
    }

    public int Bundle
    {
        get { return bundle; }
    }

    public int IndexInbundle
    {
        get { return indexInBundle; }
    }

    public void SetLevelInfo(int bundlePack, int bundle, int indexInBundle)
    {
        this.bundlePack = bundlePack;
        this.bundle = bundle;
        this.indexInBundle = indexInBundle;
    }

    public void SetVisualLevel(VisualLevel visualLevel)
    {
        this.visualLevel = visualLevel;
    }

    public Field GetField(float x, float y)
    {
        // Rows are indexed by y and columns by x; the casts truncate, so (1.9, 2.2) reads
        // fields[2][1].
        return fields[(int)y][(int)x];
    }

    public Field GetField(Vector2 id)
    {
        return fields[(int)id.y][(int)id.x];
    }

    public void Restart()
    {
        if (visualLevel != null)
        {
            visualLevel.Remove();
            // Cleared so that a later Restart does not remove the same visual again.
            visualLevel = null;
        }

        foreach (var x in fields)
        {
            foreach (var y in x)
            {
                y.Restart();
            }
        }
    }

    public string Serialize()
    {
        LevelSerialization levelSerialization = new LevelSerialization();
        return levelSerialization.Serialize(this);
    }

    public string GetLevelUID()
    {
        using (MD5 md5 = MD5.Create())
        {
            // Levels with identical serialized text share a UID; the 16 hash bytes become 32
            // lowercase hex characters.
            byte[] hashBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(Serialize()));
            StringBuilder hashSB = new StringBuilder();
            for (int i = 0; i < hashBytes.Length; i++)
                hashSB.Append(hashBytes[i].ToString("x2"));
            return hashSB.ToString();
        }
    }

    void OnFieldsChanged()
    {
        startField = LevelUtilities.GetStartField(fields);
        endField = LevelUtilities.GetEndField(fields);
        // The table is built from this instance, so the grid has to be assigned first.
        frequencyTable = new FieldsFrequencyTable(this);
    }
}
