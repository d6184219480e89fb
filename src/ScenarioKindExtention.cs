/*
 * Maps each scenario kind to a zero-padded file-name pattern and fills it with up to three
 * numbers; patterns with fewer placeholders ignore the extra arguments.
 */
using UnityEngine;

public static class ScenarioKindExtention
{
    public static string GetFilePath(this ScenarioKind value, long advNum1, long advNum2 = 0, long advNum3 = 0)
    {
        var fileformat = getFilePath(value);
        // For example Scout with 1, 2, 3 gives scout_001_02_03.txt, and Memory with 12 gives
        // memory_0012.txt; a number wider than its padding is written in full.
        return string.Format(fileformat, advNum1, advNum2, advNum3);
    }

    private static string getFilePath(ScenarioKind value)
    {
        switch (value)
        {
            case ScenarioKind.Scout:
                return "scout_{0:D3}_{1:D2}_{2:D2}.txt";
            case ScenarioKind.Legend:
                return "legend_{0:D3}_{1:D2}.txt";
            case ScenarioKind.Memory:
                return "memory_{0:D4}.txt";
            case ScenarioKind.Intimate:
                return "intimate_{0:D4}.txt";
            case ScenarioKind.Mail:
                return "mail_{0:D4}.txt";
            case ScenarioKind.Event:
                return "event_{0:D3}_{1:D3}_{2:D3}.txt";
            case ScenarioKind.Extra1:
                return "extra1_{0:D3}_{1:D3}_{2:D3}.txt";
            default:
                // Any kind not listed above, including values outside the named ones, falls to the
                // extra2 pattern.
                return "extra2_{0:D3}_{1:D3}_{2:D3}.txt";
        }
    }
}
