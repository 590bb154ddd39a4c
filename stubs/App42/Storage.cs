// Stand-in for the App42 cloud SDK (ShepHertz): JSON document storage per db and collection.
using System.Collections.Generic;
using System.Text.Json;

namespace com.shephertz.app42.paas.sdk.csharp.storage
{
    public class StorageService
    {
        internal StorageService()
        {
        }

        public void InsertJSONDocument(string db, string collection, string json, App42CallBack cb)
        {
            App42Store.Run(cb, d =>
            {
                App42Store.RequireText(db, "dbName");
                App42Store.RequireText(collection, "collectionName");
                RequireObject(json);
                DocumentRecord doc = new DocumentRecord { Db = db, Collection = collection, DocId = App42Store.NewId(), Json = json };
                d.Documents.Add(doc);
                App42Store.Save();
                return new Storage(new List<DocumentRecord> { doc });
            });
        }

        public void FindDocumentByKeyValue(string db, string collection, string key, string value, App42CallBack cb)
        {
            App42Store.Run(cb, d => new Storage(Match(d, db, collection, key, value)));
        }

        public void UpdateDocumentByKeyValue(string db, string collection, string key, string value, string newJson, App42CallBack cb)
        {
            App42Store.Run(cb, d =>
            {
                RequireObject(newJson);
                List<DocumentRecord> docs = Match(d, db, collection, key, value);
                foreach (DocumentRecord doc in docs)
                {
                    doc.Json = newJson;
                }
                App42Store.Save();
                return new Storage(docs);
            });
        }

        // Documents of db/collection whose top-level key, read as a string, equals value.
        private static List<DocumentRecord> Match(StoreData d, string db, string collection, string key, string value)
        {
            App42Store.RequireText(db, "dbName");
            App42Store.RequireText(collection, "collectionName");
            App42Store.RequireText(key, "key");
            App42Store.RequireText(value, "value");
            List<DocumentRecord> found = new List<DocumentRecord>();
            foreach (DocumentRecord doc in d.Documents)
            {
                if (doc.Db == db && doc.Collection == collection && FieldText(doc.Json, key) == value)
                {
                    found.Add(doc);
                }
            }
            if (found.Count == 0)
            {
                throw new App42Exception(2600, 404, "No document found in '" + db + "/" + collection + "' where " + key + " = '" + value + "'.");
            }
            return found;
        }

        private static string FieldText(string json, string key)
        {
            using (JsonDocument parsed = JsonDocument.Parse(json))
            {
                JsonElement field;
                if (!parsed.RootElement.TryGetProperty(key, out field))
                {
                    return null;
                }
                return field.ValueKind == JsonValueKind.String ? field.GetString() : field.GetRawText();
            }
        }

        private static void RequireObject(string json)
        {
            try
            {
                using (JsonDocument parsed = JsonDocument.Parse(json ?? ""))
                {
                    if (parsed.RootElement.ValueKind == JsonValueKind.Object)
                    {
                        return;
                    }
                }
            }
            catch (JsonException)
            {
            }
            throw new App42Exception(1400, 400, "The request parameters are invalid. '" + json + "' is not a valid JSON object.");
        }
    }

    public class Storage
    {
        private readonly List<JSONDocument> docs = new List<JSONDocument>();

        internal Storage(List<DocumentRecord> records)
        {
            foreach (DocumentRecord record in records)
            {
                docs.Add(new JSONDocument(record.DocId, record.Json));
            }
        }

        public IList<JSONDocument> GetJsonDocList()
        {
            return docs;
        }

        public class JSONDocument
        {
            private readonly string docId;
            private readonly string jsonDoc;

            internal JSONDocument(string docId, string jsonDoc)
            {
                this.docId = docId;
                this.jsonDoc = jsonDoc;
            }

            public string GetDocId()
            {
                return docId;
            }

            public string GetJsonDoc()
            {
                return jsonDoc;
            }
        }
    }
}
