/*
 * Reads an eight-digit generator setting into size, path length and two chances, and checks that
 * building from those values gives back the same digits.
 */
using UnityEngine;
using Xunit;

public class GeneratorSettingsTests
{
    [Fact]
    public void EightDigitSettingGivesSizePathAndChancesAndReadsBack()
    {
        // The digits split as 4 and 5 for the size, 12 for the path, 35 for 3.5 and 07 for 0.7.
        var read = new GeneratorSettings("45123507");

        Assert.Equal(new Vector2(4, 5), read.Size);
        Assert.Equal(12, read.PathLenght);
        Assert.Equal(3.5f, read.ForwardChance, 3);
        Assert.Equal(0.7f, read.DistanceToNextField, 3);

        var built = new GeneratorSettings(read.Size, read.PathLenght, read.ForwardChance, read.DistanceToNextField);
        Assert.Equal("45123507", built.ComplexSeed);
    }
}
