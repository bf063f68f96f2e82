// Stand-in for the Google in-app billing plug-in's event listener. Billing is a service that is
// not rebuilt here: this one answers unpaid. Nothing is owned and a purchase fails, unless a
// test's own call to Grant lets that one sku through.
using System.Collections.Generic;
using UnityEngine;

public class GoogleIABEventListener : MonoBehaviour
{
    public int iapTrigger;
    public int eventTrigger;
    public int numPurchased;
    public string eventMessage = string.Empty;
    List<string> owned = new List<string>();
    List<string> granted = new List<string>();

    // billing is ready
    public virtual void InitGoogle()
    {
        iapTrigger = 1;
        eventTrigger = 1;
    }

    // the owned skus are known
    public virtual void GetInventory(string[] skus)
    {
        foreach (string sku in skus)
            if (owned.Contains(sku))
                numPurchased++;
        iapTrigger = 1;
    }

    public virtual void GooglePurchase(string sku)
    {
        if (granted.Contains(sku))
        {
            owned.Add(sku);
            numPurchased++;
            eventTrigger = 1;
        }
        else
        {
            eventMessage = "Payment not received";
            eventTrigger = 2;
        }
    }

    public virtual bool IsOwned(string sku)
    {
        return owned.Contains(sku);
    }

    // for tests only: lets one purchase go through
    public virtual void Grant(string sku)
    {
        granted.Add(sku);
    }
}
