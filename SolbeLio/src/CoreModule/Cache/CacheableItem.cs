/*
 * Base for cached models: LocalStorageId is the LiteDB document id, and TimeStamp gets the local
 * time whenever any derived constructor runs.
 */
using LiteDB;
using System;
using MITAREL.PersistentStorage.Abstractions;

namespace SolbeLio.CoreModule.Cache;

public abstract class CacheableItem : ICacheableItem
{
    [BsonId]
    public ObjectId LocalStorageId { get; set; }

    public DateTime TimeStamp { get; set; }

    protected CacheableItem()
    {
        TimeStamp = DateTime.Now;
    }
}
