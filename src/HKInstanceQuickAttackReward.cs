/*
 * Plain data holder with no behaviour, stored as values in HKChapterDataManager's quick-attack
 * reward dictionary.
 */
using System.Collections.Generic;

public class HKInstanceQuickAttackReward
{
    public int m_attackIndex;

    public int m_instanceId;

    public int m_enterNum;

    public int m_coinCount;

    public int m_expCount;

    public int m_itemCount;

    public int m_quickAttackNum;

    public List<KeyValuePair<int, int>> m_itemIdList = new List<KeyValuePair<int, int>>();
}
