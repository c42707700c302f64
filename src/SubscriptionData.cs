/*
 * Serializable record pairing a payment id with a number of days.
 */
using LitJson;
using UnityEngine;

[System.Serializable]
public class SubscriptionData
{
    public int payID;
    public int days;
}
