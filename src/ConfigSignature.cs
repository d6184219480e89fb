/*
 * Checks JSON data files against a list of HMAC-SHA1 signatures before passing them to callers.
 * The constructor queues a load of the signature list, which fills a dictionary that maps file
 * names to hex hashes. Later EnqueueLoadJson calls add steps to the same TaskQueue. Each step
 * loads the text and compares its hash with the stored one. Only on a match does it parse the
 * text, call back and advance the queue.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Donuts;
using Donuts.Repositorys;
using Donuts.Models;
using Donuts.Network;
using Donuts.Datas;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;
using Donuts.Common;

/// <summary>署名リストを管理</summary>
public class ConfigSignature
{
    /// <summary>HMaC用の秘密鍵</summary>
    private const string Key = "file not found";

    /// <summary>タスク管理クラス</summary>
    private TaskQueue task;

    /// <summary>urlとハッシュのペアが格納されている辞書</summary>
    private Dictionary<string, string> dic = new Dictionary<string, string>();

    public ConfigSignature(TaskQueue task)
    {
        this.task = task;

        Action<string> callback = (json) =>
        {
            // Expects a "signature" array whose entries map file names to hashes; a name that
            // appears twice anywhere in the list makes Dictionary.Add throw.
            IList list = Json.Parse(json)["signature"] as IList;
            foreach (IDictionary sig in list)
            {
                foreach (string url in sig.Keys)
                {
                    string hash = (string)sig[url];
                    dic.Add(url, hash);
                }
            }
        };

        task.EnqueueLoadText("config_signature.json", callback);
    }

    /// <summary>配置情報jsonの取得キューを作成</summary>
    /// <param name="fileNameGetter">json読み込み用文字列を返す関数</param>
    /// <param name="callback">読み込みが成功したとき呼ばれるコールバック</param>
    /// <typeparam name="T">配置情報Headのクラス名</typeparam>
    public void EnqueueLoadJson<T>(Func<string> fileNameGetter, Action<T> callback = null)
    {
        task.Enqueue(() => 
            {
                // The file name is resolved when the step runs, not when it is queued.
                string fileName = fileNameGetter();
                ResourceManager.Instance.LoadText(fileName + ".json", text => 
                {
                    // The lookup uses the name with ".json" added; a name missing from the
                    // signature list makes the indexer throw KeyNotFoundException.
                    if (dic[fileName + ".json"] != getHash(text)) 
                    {
                        // On a mismatch only the error popup appears: task.Next is not called, so
                        // neither the callback nor any later queued step runs.
                        SimplePopup.OkMessageWindow(MessageID.JsonSignatureError, null);                        
                        return;
                    }

                    var obj = Json.Parse<T>(text);

                    if (callback != null) callback(obj);
            
                    // The queue advances only after the callback, so later steps see whatever the
                    // callback stored.
                    task.Next();                
                    
                });
            }
        );
    }   
    
    private string getHash(string str)
    {
        // The key and the text are both UTF-8 encoded; each of the 20 hash bytes becomes two
        // lowercase hex digits, giving a 40-character string to compare with the list.
        using (var hmac = new System.Security.Cryptography.HMACSHA1(System.Text.Encoding.UTF8.GetBytes(Key)))
        {
            var hash = hmac.ComputeHash(System.Text.Encoding.UTF8.GetBytes(str));
            var sb = new System.Text.StringBuilder();
            foreach (var hashByte in hash)
            {
                sb.Append(string.Format("{0,0:x2}", hashByte));
            }
            return sb.ToString();
        }
    }
}
