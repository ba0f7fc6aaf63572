/*
 * Loads the chat expression rows from the config loader, falling back to Resources, into a list
 * and then invokes the callback. The callback also runs when neither source yields a table, which
 * leaves the list empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 聊天表情表
/// </summary>
public class HKChatExpressionManager : HKSingletonMonoBehaviour<HKChatExpressionManager>
{
    private List<ChatExpressionModel> expressions = new List<ChatExpressionModel>();

    public void LoadAllData(Action _onLoad)
    {
        HKTableChat_expression table = (HKTableChat_expression)HKResLoad.GetInstance().LoadConfig("chat_expression");
        //使用Resources拖
        if (table == null)
        {
            table = Resources.Load<HKTableChat_expression>("DataBaseTables/chat_expression");
        }
        // Clearing first makes a second load replace the rows instead of appending duplicates.
        expressions.Clear();
        if (table != null)
        {
            expressions.AddRange(table.Datas);
        }
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    public List<ChatExpressionModel> GetChatExpressionList()
    {
        // Returns the live list, not a copy, so a caller that modifies it changes the stored
        // expressions.
        return expressions;
    }
}
