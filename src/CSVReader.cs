/*
 * Parses CSV text into a string grid indexed [column, row]. Lines are split on the platform
 * newline and fields by a regex, and doubled quotes are collapsed afterwards.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using System;
using System.Linq;

public class CSVReader {
    public static string[,] SplitCsvGrid(string csvText)
    {
        string[] lines = Regex.Split(csvText, Environment.NewLine);
        int col = 0;
        for (int i = 0; i < lines.Length; i++)
        {
            string[] row = SplitCsvLine(lines[i]);
            col = Mathf.Max(col, row.Length);
        }

        // The width comes from a first pass that finds the widest row. One extra row is allocated,
        // and cells past the end of a short row stay null.
        string[,] outputGrid = new string[col, lines.Length + 1];

        for (int i = 0; i < lines.Length; i++)
        {
            string[] row = SplitCsvLine(lines[i]);
            for (int j = 0; j < row.Length; j++)
            {
                outputGrid[j, i] = row[j];

                outputGrid[j, i] = outputGrid[j, i].Replace("\"\"", "\"");
            }


        }

        return outputGrid;
    }


    public static string[] SplitCsvLine(string line)
    {
        // For the line a,,"b ""x""" the fields are a, an empty field, and b ""x"". SplitCsvGrid
        // then turns each doubled quote into one.
        return (from System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line, @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",System.Text.RegularExpressions.RegexOptions.ExplicitCapture)
                select m.Groups[1].Value).ToArray();
    }
}
