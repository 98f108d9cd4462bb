/*
 * Serializable holder with a Unity IAP receipt's Store, TransactionID and Payload keys, plus json
 * and orderId.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

[Serializable]
public class receipt
{
    public string Store;
    public string TransactionID;
    public string Payload;

    public string json;

    public string orderId;
}
