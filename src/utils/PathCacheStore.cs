/*
 * Stores string values by key in a LiteDB file under the DB directory, reached through one lazily
 * created shared instance. Set replaces any entry for its key, Get reads it back and Delete
 * removes it. Through Set, each key maps to at most one value.
 */
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;
using System.Security.Policy;
using LiteDB;
using System.Collections.Generic;

namespace printtransfer.utils
{
    public class PathCacheStore
    {
        private readonly LiteDatabase _db;
        private readonly ILiteCollection<KeyValuePair> path_collection; // 指定文档类型和主键类型
        private static PathCacheStore _instance;
        /// <summary>
        /// LiteDB creates the database file if it does not exist yet, and this instance holds it
        /// open from then on.
        /// </summary>
        private PathCacheStore()
        {
            string savePath = Path.Combine(PathUtils.getDBDirectory(), "printtransfer_kv.db"); // 数据库路径

            _db = new LiteDatabase(savePath);

            path_collection = _db.GetCollection<KeyValuePair>("kv_pairs", BsonAutoId.ObjectId);
        }

        public static PathCacheStore Instance
        {
            get
            {
                // The instance is built on first access, so the database file is opened only when
                // the store is first used.
                if (_instance == null)
                {
                    _instance = new PathCacheStore();
                }
                return _instance;
            }
        }


        public void Set(string key, string value)
        {

            var kv = new KeyValuePair
            {
                Key = key,
                Value = value
            };

            // Every existing entry with this key is removed first because documents are not
            // matched by Key when written, so this step is what keeps keys unique.
            path_collection.DeleteMany(x => x.Key == key);
            path_collection.Upsert(kv);
        }
        public string Get(string key)
        {
            var kv = path_collection.FindOne(x => x.Key == key);
            // A missing key yields "", so callers cannot tell an absent key from one stored with
            // an empty value.
            if (kv == null)
                return "";
            return kv.Value;
        }

        public void Delete(string key)
        {
            path_collection.DeleteMany(x => x.Key == key);
        }
        public class KeyValuePair
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }
    }
}
