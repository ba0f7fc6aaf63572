/*
 * A component that holds an ID and a list of monsters, with the list starting empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKMonsterQunSetting : MonoBehaviour
{
    public int ID;
    public List<HKSpriteMonsterL> Monsters;
    public HKMonsterQunSetting()
    {
        Monsters = new List<HKSpriteMonsterL>();
    }
}
