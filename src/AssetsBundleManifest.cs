/*
 * Keeps a map from bundle path to its hash and size, and turns it into or reads it from a JSON
 * array of {path, size, hash} objects. ToJson builds the text by hand and writes size as a quoted
 * string. Serialize clears the map and then refills it, parsing size back to a long.
 */
using System.Collections.Generic;
using LitJson;

public class AssetsBundleManifest {
	public Dictionary<string,BundleInfo> ResHashValues = new Dictionary<string,BundleInfo> (  );

    public string ToJson() {
        string json = "[";
        if (ResHashValues.Count>0) {
            foreach( KeyValuePair< string, BundleInfo > mahifest in ResHashValues ) {
                json += "{\"path\":\""+mahifest.Key+"\",";
                json += "\"size\":\"" + mahifest.Value.size + "\",";
                json += "\"hash\":\"" + mahifest.Value.hash + "\"},";
            }
            // Removes the comma left after the last object. This is skipped when the map is empty,
            // so the result is "[]".
            json=json.Remove(json.Length-1);//移除最后面的逗号
        }
        json += "]";
        return json;
    }

    public void Serialize( string json ) {
        ResHashValues.Clear();
        JsonData manifests = JsonMapper.ToObject(json);
        for(int i=0;i<manifests.Count;++i){
            // A path that appears twice makes Dictionary.Add throw. A size that is not a whole
            // number makes long.Parse throw.
            ResHashValues.Add(manifests[i]["path"].ToString(), new BundleInfo(manifests[i]["hash"].ToString(), long.Parse(manifests[i]["size"].ToString() ) ) );
        }
    }

    public class BundleInfo{
        public string hash;
        public long size;

        public BundleInfo(string _hash,long _size){
            hash = _hash;
            size = _size;
        }
    }
}
