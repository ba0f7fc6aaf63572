/*
 * Describes one recruit entry: a mercenary through mercenBaseData, or an item through itemId and
 * itemNum, as type selects.
 */
using UnityEngine;

public class HKMercenAndItemModel
{
    public enum recruityType
    {
        mercen,
        item
    }
    public recruityType type;
    public HKMercenBaseData mercenBaseData = null;
    public int itemId;
    public int itemNum;
}
