using UnityEngine;

public class HKRequestOfIap {

    /// <summary>
    /// 请求购买
    /// </summary>
    /// <param name="_productStr">格式:id_num</param>
    public static void RequestBuyProduct(string _productStr)
    {
    }
}
