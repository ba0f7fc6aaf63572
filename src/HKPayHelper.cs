/*
 * Keeps a local JSON file of purchase records that still need server verification, and posts each
 * record to a recharge endpoint. A record enters as a one-key object such as convertObjToJson
 * produces: an order key mapped to the JSON text of an IAPContent. AddNewContentToFile merges that
 * record into the file. CheckIAPToSendServer then reads the file, keeps the records for the
 * current role and hands them to SendIAPToServer, which calls SendOneItem for each record. When
 * the server's reply carries a recognised result code, the response callback removes that record
 * from the file. Besides the file, PlayerPrefs holds each pending order's price under the order
 * key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.IO;
using BestHTTP;
using BestHTTP.Forms;
using LitJson;

/// <summary>
/// A singleton MonoBehaviour; even its own methods reach each other through GetInstance().
/// </summary>
public class HKPayHelper : HKSingletonMonoBehaviour<HKPayHelper>
{
    /// <summary>
    /// The file lives at this path plus "/" plus IAPJsonName, and every method here builds the path
    /// the same way.
    /// </summary>
    string IAPJsonPath = Application.persistentDataPath;
    string IAPJsonName = "TestInfo";

    string iapUrl = "http://recharge.example/pay/appleClientRecharge";

    /// <summary>
    /// Request timeout in seconds, applied in SendOneItem through TimeSpan.FromSeconds.
    /// </summary>
    double timeOutD = 30;



    /// <summary>
    /// key-value 类型的数据加入到文件中
    /// content内容为 : {"20161222_50001_100001" : "1.99"}
    /// string content = "{\"" + oderKeyStr + "\" : \"" + price + "\"}";
    /// </summary>
    /// <param name="content"></param>
    public void AddNewContentToFile(string newContent)
    {
        // A string.Empty argument does nothing, so no empty record reaches the file.
        if (string.Compare(newContent, string.Empty) != 0)
        {
            JsonData newData = JsonMapper.ToObject(newContent);
            IDictionary dictionay = newData;
            string newKey = string.Empty;
            // The loop keeps only the last key it sees, so with multi-key input only the final
            // pair is stored.
            foreach (string k in dictionay.Keys)
            {
                newKey = k;
            }
            string newKeyValue = dictionay[newKey].ToString();
            // Null means the file is missing or empty, so the first record starts a new object.
            JsonData root = getJsonDataFromFile();
            if (root == null)
            {
                root = new JsonData();
            }
            // Assigning by key means a repeated order key overwrites its earlier value instead of
            // adding a second entry.
            root[newKey] = newKeyValue;
            // The whole object is written back, replacing the previous file contents.
            saveDataToFile(root);
        }
    }

    /// <summary>
    /// 从文件中得到满足条件的iap消息，已经封装成了json的形式
    /// </summary>
    /// <returns>The send I AP message.</returns>
    public List<IAPSendContent> getSendIAPMsg()
    {
        List<IAPSendContent> iapSendContentList = new List<IAPSendContent>();
        //非空判断检测在hasIAPVerifyData中已经判断
        if (hasIAPVerifyData())
        {
            // This reads the file again, serialises it and re-parses it, so root is a fresh copy
            // of the stored object.
            string key_json = getJsonStrFromFile();
            JsonData root = JsonMapper.ToObject(key_json);
            IDictionary dictionary = root;
            foreach (string orderNumKey in dictionary.Keys)
            {
                // Each value is stored as a JSON string, so ToString yields the inner object text.
                // For example, {"k":"{\"roleID\":\"7\",...}"} gives the IAPContent text for key
                // "k".
                string o_iapContent_json = dictionary[orderNumKey].ToString();
                IAPContent iapContentTemp = JsonMapper.ToObject<IAPContent>(o_iapContent_json);
                // When the hero has no LocalId, every record is kept; otherwise records for other
                // roles are logged and left in the file.
                if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.LocalId != null && !iapContentTemp.roleID.Equals(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.LocalId))
                {
                    HKDebug.Log(iapContentTemp.roleID + "  !=  " + HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.LocalId + " 不是当前角色的充值信息.", "g", "HKDEBUG");
                }
                else
                {
                    IAPContent iapContentSend = new IAPContent();
                    iapContentSend.serverType = iapContentTemp.serverType;
                    iapContentSend.roleID = iapContentTemp.roleID;
                    iapContentSend.productID = iapContentTemp.productID;
                    iapContentSend.serverID = iapContentTemp.serverID;
                    iapContentSend.productPrice = iapContentTemp.productPrice;
                    // uid is taken from the current account rather than from the stored record.
                    iapContentSend.uid = HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountName;
                    iapContentSend.transactionReceipt = iapContentTemp.transactionReceipt;

                    IAPSendContent iapDate = new IAPSendContent();
                    // The order key travels with the content so the response handler can delete
                    // exactly this record.
                    iapDate.iapSendKey = orderNumKey;
                    iapDate.iapSendValue = iapContentSend;

                    iapSendContentList.Add(iapDate);
                }
            }
        }
        return iapSendContentList;
    }


    /// <summary>
    /// 删了本地验证充值信息.
    /// </summary>
    /// <param name="content">Content.</param>
    public void deleteOneJsonData(string deleteKey)
    {
        // An empty key returns early, so the file is not rewritten.
        HKDebug.Log("delete key in HKPayHelper : " + deleteKey, "g", "HKDEBUG");
        if (string.IsNullOrEmpty(deleteKey))
        {
            return;
        }
        JsonData root = getJsonDataFromFile();
        // RemoveValueByKey ignores keys that are not present, so deleting an already-removed order
        // is harmless.
        HKSDKJsonHelper.RemoveValueByKey(root, deleteKey);
        saveDataToFile(root);
    }

    /// <summary>
    /// 从文件中的数据删除指定key的json数据.
    /// </summary>
    public void deleteListJsonData(List<string> deleteKeys)
    {
        // All keys are removed from one read of the file and saved with a single write.
        JsonData root = getJsonDataFromFile();
        foreach (string key in deleteKeys)
        {
            HKSDKJsonHelper.RemoveValueByKey(root, key);
        }
        saveDataToFile(root);
    }

    /// <summary>
    /// 判断是否有未验证的充值信息
    /// </summary>
    /// <returns></returns>
    public bool hasIAPVerifyData()
    {
        // Returns true only if the file exists, its text is not empty, and the parsed object has
        // at least one entry.
        if (!isExitPayInfoFile())
        {
            return false;
        }
        JsonData root = getJsonDataFromFile();
        if (root == null)
        {
            return false;
        }
        if (root.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检测充值信息，给服务器发验证.
    /// </summary>
    public void CheckIAPToSendServer()
    {
        if (hasIAPVerifyData())
        {
            // Records are sent as soon as they are collected; nothing waits for earlier responses.
            List<IAPSendContent> iapSendContentList = HKSingletonMonoBehaviour<HKPayHelper>.GetInstance().getSendIAPMsg();
            HKSingletonMonoBehaviour<HKPayHelper>.GetInstance().SendIAPToServer(iapSendContentList);
        }
    }

    
    /// <summary>
    /// 从文件中读出数据，以json格式的string存储返回
    /// </summary>
    /// <returns></returns>
    string getJsonStrFromFile()
    {
        JsonData root = getJsonDataFromFile();
        //得到json字符串
        string keyJson = root.ToJson();
        return keyJson;
    }


    /// <summary>
    /// 从文件中得到json格式的数据
    /// </summary>
    /// <returns></returns>
    JsonData getJsonDataFromFile()
    {
        //判断是否有充值信息的文件存在
        if (!isExitPayInfoFile())
        {
            return null;
        }
        //读数据到json data
        JsonData root = HKSDKJsonHelper.ReadRootJsonData(IAPJsonPath, IAPJsonName);

        return root;
    }

    /// <summary>
    /// key-value 覆写到文件中
    /// </summary>
    /// <param name="jsondata"></param>
    void saveDataToFile(JsonData jsondata)
    {
        HKDebug.Log("IAPJsonPath : " + IAPJsonPath, "g", "HKDEBUG");
        var rslt = jsondata.ToJson();
        HKSDKJsonHelper.SaveJsonFile(IAPJsonPath, IAPJsonName, rslt);
    }


    /// <summary>
    /// 把对象转成json字符串，作为指定key的value
    /// </summary>
    /// <param name="key"></param>
    /// <param name="o"></param>
    /// <returns></returns>
    public string convertObjToJson(string key, object o)
    {
        JsonData root = new JsonData();
        root[key] = JsonMapper.ToJson(o);
        string result = JsonMapper.ToJson(root);
        return result;
    }

    /// <summary>
    /// 判断是否存在IAP是否验证的文件
    /// </summary>
    /// <returns><c>true</c>, if exit pay info file was ised, <c>false</c> otherwise.</returns>
    bool isExitPayInfoFile()
    {
        // Uses the same path rule as HKSDKJsonHelper, so both agree on whether the file exists.
        if (File.Exists(IAPJsonPath + "/" + IAPJsonName))
            return true;

        return false;
    }


    /// <summary>
    /// IAP向服务器发送验证, 取出文件中所有需要发送验证的数据调取此方法，再走前面步骤.
    /// </summary>
    public void SendIAPToServer(List<IAPSendContent> iapSendContentList)
    {
        foreach (IAPSendContent iapdate in iapSendContentList)
        {
            string key = iapdate.iapSendKey;
            IAPContent iapSendContent = iapdate.iapSendValue;

            string serverType = iapSendContent.serverType;
            string userID = iapSendContent.roleID;
            string productID = iapSendContent.productID;
            string serverID = iapSendContent.serverID;
            string productPrice = iapSendContent.productPrice;
            string uid = iapSendContent.uid;
            string transactionReceipt = iapSendContent.transactionReceipt;

            string foreachStr = "key -> " + key + " , userID -> " + userID + " , uid -> " + uid + " , productPrice -> " + productPrice + " , productID -> " + productID + " , serverID -> " + serverID + " , serverType -> " + serverType + " , transactionReceipt -> " + transactionReceipt;
            HKDebug.Log("foreach Data : " + foreachStr, "g", "HKDEBUG");

            // The price is recorded only the first time a key is sent, so resending the same order
            // keeps the original price until a success reply consumes it.
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetString(key, productPrice);
            }

            //调用iap给服务器发的请求
            SendOneItem(key, serverType, userID, productID, serverID, productPrice, uid, transactionReceipt);
        }
    }

    /// <summary>
    /// SendOneItem 手机发送iap验证信息给游戏服务器.
    /// 
    ///校验成功返回信息：{"data":0,"result":12}
    ///校验失败返回信息：{"data":0,"result":13}
    ///含义：result属性：12表示验收充值成功; 9表示服务器已经存在该订单; 13表示验收失败; 16表示验证操作异常.
    /// </summary>
    public void SendOneItem(string key, string serverType, string userID, string productID, string serverID, string productPrice, string uid, string transactionReceipt)
    {
        // If any field is empty, nothing is sent and the record stays in the file for a later
        // attempt.
        if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(serverType) || string.IsNullOrEmpty(userID) || string.IsNullOrEmpty(productID)
        || string.IsNullOrEmpty(serverID) || string.IsNullOrEmpty(productPrice) || string.IsNullOrEmpty(transactionReceipt) || string.IsNullOrEmpty(uid))
        {
            HKDebug.Log("iap给服务器发验证的值有值为空，return掉了，没给服务器发", "g", "HKDEBUG");
            return;
        }
        string iapSendURL = iapUrl + "hk_server_type=" + serverType + "&hk_server_id=" + serverID + "&hk_role_id=" + userID
            + "&hk_order_id=" + key + "&hk_product_id=" + productID + "&hk_price=" + productPrice + "&hk_uid=" + uid
            + "&hk_transaction_receipt=" + transactionReceipt;
        HKDebug.Log("zzz  iapSendURL : " + iapSendURL, "g", "HKDEBUG");
        // The form fields added below form the POST body; this callback runs only after the
        // request finishes or fails.
        HTTPRequest request = new HTTPRequest(new Uri(iapUrl), HTTPMethods.Post, (req, resp) =>
        {
            // On a failed transfer the record is kept, so the next CheckIAPToSendServer resends
            // it.
            if (!HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().CheackBestHttpState(req, resp))
            {
                HKDebug.Log("IAP 验证给服务器发送数据失败，错误码：" + req.State, "g", "HKDEBUG");
            }
            else
            {
                //将接口返回数据，log输出
                HKDebug.Log("resp.DataAsText : " + resp.DataAsText, "g", "HKDEBUG");
                string rec = resp.DataAsText;
                if (string.IsNullOrEmpty(rec))
                {
                    // An empty body leaves the record in the file.
                    return;
                }
                JsonData root = JsonMapper.ToObject(rec);
                string backCode = root["result"].ToString();
                HKDebug.Log("backCode : " + backCode, "g", "HKDEBUG");

                int backCodeValue = int.Parse(backCode);
                // These four codes all count as final answers and cause the local record to be
                // deleted. Any other code keeps the record for a later retry.
                if (backCodeValue == 12 || backCodeValue == 9 || backCodeValue == 13 || backCodeValue == 16)
                {
                    if (!string.IsNullOrEmpty(key))
                    {
                        // Only code 12 triggers analytics. For a stored price of "1.99" and
                        // account "abc", PayAnalyse receives "1.99,abc", and the PlayerPrefs entry
                        // is then removed so it is reported once.
                        if(backCodeValue == 12 && PlayerPrefs.HasKey(key)){
                            string galrinexPayTrackStr = PlayerPrefs.GetString (key) + "," + HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountName;
                            HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().PayAnalyse (galrinexPayTrackStr);
							PlayerPrefs.DeleteKey (key);
                            HKDebug.Log("delete key, " + key + "  galrinexPayTrackStr : " + galrinexPayTrackStr, "g", "HKDEBUG");
                        }
                        HKDebug.Log("本地要删除这条数据", "g", "HKDEBUG");
						// This rewrites the file, dropping only this order key.
						deleteOneJsonData(key);
					}
				}
                HKDebug.Log("IAP 验证给服务器发送成功啦~~", "g", "HKDEBUG");
            }
        });
        // Fields are URL-encoded into the POST body rather than sent as multipart form data.
        request.FormUsage = HTTPFormUsage.UrlEncoded;
        request.AddField("hk_server_type", serverType);
        request.AddField("hk_server_id", serverID);
        request.AddField("hk_role_id", userID);
        request.AddField("hk_order_id", key);
        request.AddField("hk_product_id", productID);
        request.AddField("hk_price", productPrice);
        request.AddField("hk_uid", uid);
        request.AddField("hk_transaction_receipt", transactionReceipt);
        // Disabling the cache stops a stored response from standing in for a real verification
        // reply.
        request.DisableCache = true;
        request.Timeout = TimeSpan.FromSeconds(timeOutD);
        request.Send();
    }


}
