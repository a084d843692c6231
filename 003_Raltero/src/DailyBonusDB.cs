/*
 * Turns a prize value into a wheel angle, with table slots 15 degrees apart.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "DailyBonusDB", menuName = "ScriptableObjects/DailyBonusDB")]
public class DailyBonusDB : ScriptableObject
{
    const int angleBetweenPrizes = 15;

    public int[] wheelBonusTable;

    public float GetBonusAngle(int bonus)
    {
        int max = wheelBonusTable.Length;
        System.Random rand = new System.Random();
        int random = rand.Next(0, max);

        // The scan starts at a random slot, so duplicate prizes are picked at random; e.g. 4
        // slots, start 2, order 2,3,0,1, match at 3 gives 45.
        for (int i = 0; i < max; i++)
        {
            int pos = (random + i) % max;
            if (wheelBonusTable[pos].Equals(bonus))
            {
                return pos * angleBetweenPrizes;
            }
        }
        // No match, or an empty table, gives 0, the same angle as slot 0.
        return 0;
    }
}
