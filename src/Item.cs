/*
 * Plain holder pairing an item id with its count.
 */
using UnityEngine;

public class Item
{
    public int id;
    public int num;

    public Item()
    {

    }

    public Item(int _id, int _num)
    {
        id = _id; num = _num;
    }
}
