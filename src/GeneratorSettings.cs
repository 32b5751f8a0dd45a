/*
 * Holds level generator parameters and converts them to and from a compact digit string,
 * ComplexSeed, which one constructor parses and the other builds.
 */
using UnityEngine;

public class GeneratorSettings
{
    public GeneratorSettings(string settings)
    {
        // Fixed-width layout of at least eight digits: one each for width and height, two for path
        // length, two each for the two tenths values; "45120703" gives size (4,5), path 12, chance
        // 0.7, distance 0.3.
        string sizeX = settings.Substring(0, 1);
        string sizeY = settings.Substring(1, 1);
        string pathLenght = settings.Substring(2, 2);
        string forwardChance = settings.Substring(4, 2);
        string distanceToNextField = settings.Substring(6, 2);

        Size = new Vector2(int.Parse(sizeX), int.Parse(sizeY));
        PathLenght = int.Parse(pathLenght);
        ForwardChance = int.Parse(forwardChance) / 10f;
        DistanceToNextField = int.Parse(distanceToNextField) / 10f;
        
        ComplexSeed = settings;
    }

    public GeneratorSettings(Vector2 size, int pathLenght, float forwardChance, float distanceToNextField)
    {
        Size = size;
        PathLenght = pathLenght;
        ForwardChance = forwardChance;
        DistanceToNextField = distanceToNextField;

        // Sizes print with default float formatting, so the string only matches the parsed layout
        // for single-digit whole sizes; chance 0.7 becomes "07".
        ComplexSeed = string.Format("{0}{1}{2:00}{3}{4}", size.x, size.y, pathLenght, GetDoubleDigitIntFromFloat(forwardChance), GetDoubleDigitIntFromFloat(distanceToNextField));
    }

    public string ComplexSeed { get; private set; }

    public Vector2 Size { get; private set; }

    public int PathLenght { get; private set; }

    public float ForwardChance { get; private set; }

    public float DistanceToNextField { get; private set; }

    string GetDoubleDigitIntFromFloat(float value)
    {
        int integer = Mathf.RoundToInt(value * 10);
        return string.Format("{0:00}", integer);
    }
}
