/*
 * One drop entry: a probability value, a good id and a count.
 */
using UnityEngine;

public class HKShiLianRandomDropModel
{
    public int Probability;
    public int DropGoodId;
    public int DropNum;
}
