/*
 * Keeps one shared cache of ActivityConfig records keyed by id, filled by decoding a buffer of
 * length-prefixed protobuf records. getInstance creates the loader on its first call. load parses
 * records into the dictionary, getConfigByKey and getAllCachedConfig read from it, and
 * releaseConfig empties it so the next load starts fresh. Repeated loads merge into the cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using System.Linq;
using Configuration;

class ActivityConfigLoader
{
    private static ActivityConfigLoader m_instance = null;

    Dictionary<int, ActivityConfig> m_configHashCache;

    private ActivityConfigLoader()
    {
        m_configHashCache = new Dictionary<int, ActivityConfig>();
    }

    public static ActivityConfigLoader getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new ActivityConfigLoader();
        }
        return m_instance;
    }

    public void load(byte[] buffer, int BufferLength)
    {
        if (buffer == null || buffer.Length <= 0)
        {
            return;
        }
        // The buffer is a run of pairs, each a 4-byte size followed by that many bytes of
        // protobuf. This reads the first size.
        Int32 dataSize = BitConverter.ToInt32(buffer, 0);

        for (Int32 i = sizeof(int); i <= BufferLength; i += sizeof(int))
        {
            MemoryStream ms = new MemoryStream(buffer, i, dataSize);
            ActivityConfig activityConfig = Serializer.Deserialize<ActivityConfig>(ms);
            ms.Close();
            ms.Dispose();

            {
                // When two records share an id, whichever was decoded later replaces the earlier
                // one.
                if (!m_configHashCache.ContainsKey(activityConfig.id))
                {
                    m_configHashCache.Add(activityConfig.id, activityConfig);
                }
                else
                {
                    m_configHashCache[activityConfig.id] = activityConfig;
                }
            }

            // Step past the record body and then read the next size. The loop step then adds 4 to
            // land on the next body. For example, with BufferLength 30 and a first size of 10, the
            // body starts at 4, i becomes 14, the next size is read at 14 and the next body starts
            // at 18.
            i = i + dataSize;
            if (i >= BufferLength)
            {
                break;
            }

            dataSize = BitConverter.ToInt32(buffer, i);
        }
    }

    public ActivityConfig getConfigByKey(int key)
    {
        if (m_configHashCache == null)
        {
            return null;
        }

        // An unknown key gives null rather than throwing, so callers must check for null.
        if (!m_configHashCache.ContainsKey(key))
        {
            return null;
        }

        ActivityConfig item = m_configHashCache[key];

        return item;
    }

    public List<ActivityConfig> getAllCachedConfig()
    {
        return m_configHashCache.Values.ToList<ActivityConfig>();
    }

    public void releaseConfig()
    {
        m_configHashCache.Clear();
    }
}
