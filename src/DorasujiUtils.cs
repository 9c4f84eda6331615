/*
 * Builds a seed as year times 100 plus month, e.g. year 5, month 7 gives 507.
 */
using UnityEngine;

public class DorasujiUtils
{
    public static int GetSeed(int year, int month)
    {
        return year * 100 + month;
    }
}
