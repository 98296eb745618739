/*
 * Decides whether the exchange feature is offered. A fixed version string must fall within the
 * version ranges in StoreConfig. Then a non-zero ShowExchange offers it outright, while zero
 * offers it only if the bag holds more than zero of at least one entry's UseItemID. Any exception,
 * such as missing config or an unparsable range text, yields false.
 */
using UnityEngine;
using System;
using System.Linq;

using Ver;

namespace ValviDor.Exchange
{
    public static class Available
    {

        public static bool Is()
        {
            try
            {
                var storeConfig = GameManager.GetConfigManager().GetConfig<StoreConfig>();

                var versionsString = storeConfig.Exchange.Available.VersionsText.Text;
                var versionRanges = new Ranges(versionsString);
                var currentVersion = new Ver0("3.9.33");

                if (versionRanges.In(currentVersion))
                {
                    if (storeConfig.ShowExchange == 0)
                    {
                        var entries = storeConfig.Exchange.Entries;
                        var myBagEntries = from t in entries select MyBag.Data.Get(t.UseItemID);
                        return myBagEntries.Any(myUseItem => myUseItem.Count > 0);
                    }
                    else
                    {
                        return true;
                    }
                }

                return false;
            }

            catch (Exception)
            {
                return false;
            }
        }

    }
}
