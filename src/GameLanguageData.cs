using UnityEngine;
using LitJson;
/// <summary>
/// 多语种
/// </summary>

[System.Serializable]
public class GameLanguageData 
{
    /// <summary>
    /// Text key; each field holds the same text in one language.
    /// </summary>
    public string id;
    /// <summary>
    /// 中文
    /// </summary>
    public string Cn;
    /// <summary>
    /// 英文
    /// </summary>
    public string En;
    /// <summary>
    /// 繁体
    /// </summary>
    public string Hk;
    /// 日文
    public string Jp;
    /// <summary>
    /// 韩文
    /// </summary>
    public string Kr;
    /// <summary>
    /// 法语
    /// </summary>
    public string FR;
    /// <summary>
    /// 德语
    /// </summary>
    public string GE;
    /// <summary>
    /// 俄语
    /// </summary>
    public string rs;   
}
