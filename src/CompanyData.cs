/*
 * Serializable record pairing a numeric id with a unit string.
 */
using UnityEngine;
using LitJson;

[System.Serializable]
public class CompanyData
{
    public int id;
    /// <summary>
    /// 单位
    /// </summary>
    public string company;

}
