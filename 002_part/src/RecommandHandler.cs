/*
 * Downloads a JSON list of recommended apps, parses it with the nested JSONObject class and fills
 * RecommandModel.fieldList with FieldModel entries. ObtainRecommand drives the flow. GetUrltoHtml
 * fetches the text and returns empty on any failure. GetTransformData strips the outer wrapper,
 * parses the array and copies each element's string, number and bool members onto a FieldModel by
 * key. JSONObject is a small tree node whose type tag selects which of its list, keys, str, n and
 * b fields hold the value, and it can also build, merge, print and copy trees.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using System.IO;
using System.Net;

public class RecommandHandler : MonoBehaviour {
    
    /// <summary>
    /// 得到
    /// </summary>
    public static void GetTransformData(string jsonText) {

        //去掉 {"apps" 外部[]
        jsonText = jsonText.Replace("{\"apps\":", string.Empty);
        // Once the prefix is removed, cutting at the last closing brace drops the wrapper's own
        // brace: {"apps":[{...}]} becomes [{...}]} and then [{...}]. Text with no closing brace
        // makes LastIndexOf return -1, and Substring then throws.
        jsonText = jsonText.Substring(0,jsonText.LastIndexOf("}"));

        //直接放弃contains 使用
        jsonText = jsonText.Replace("\r", string.Empty);
        jsonText = jsonText.Replace("\t", string.Empty);
        jsonText = jsonText.Replace("\n", string.Empty);

        // The cleaned text starts with [, so the root parses as an ARRAY whose list holds one
        // JSONObject per app element.
        RecommandHandler.JSONObject rootV = new RecommandHandler.JSONObject(jsonText);
        for (int a = 0; a < rootV.list.Count;a++ ) {
            FieldModel fieldModel = new FieldModel();
            RecommandHandler.JSONObject tempV = ((RecommandHandler.JSONObject)rootV.list[a]);

            // ToDictionary keeps only string, number and bool members, turned to text. It returns
            // null for an element that is not an OBJECT.
            var dict = tempV.ToDictionary();
            foreach(KeyValuePair<string, string> pair in dict) {

                // Keys are matched exactly and unmatched keys are ignored. The name and type cases
                // compare against a leading quote character, so those fields are set only when the
                // parsed key starts with a quote.
                if (pair.Key.Equals("id")) {
                    fieldModel.id = pair.Value;
                }
                else if (pair.Key.Equals("\"name")) {
                    fieldModel.name = pair.Value;
                }
                else if (pair.Key.Equals("icon")) {
                    fieldModel.icon = pair.Value;
                }
                else if (pair.Key.Equals("iconHD")) {
                    fieldModel.icon2 = pair.Value;
                }
                else if (pair.Key.Equals("description")) {
                    fieldModel.description = pair.Value;
                }else if(pair.Key.Equals("\"type")){
                    fieldModel.type = pair.Value;
                }else if(pair.Key.Equals("url")){
                    fieldModel.url = pair.Value;
                }
            }

            //去掉自己的APP
            if (!(fieldModel.name.Equals("Nova 3D Rider") && fieldModel.id.Equals("com.novaplay.games.novarider3d"))) {
               
                // Entries matching one fixed name and id pair are skipped. Equals is called on
                // name and id, so both must have been set from the data. All other entries are
                // appended to the shared static list, which is never cleared here, so a repeated
                // call adds the entries again.
                RecommandModel.fieldList.Add(fieldModel);
            }
        }
    }

    /// <summary>
    /// 得到下载页面
    /// </summary>
    public static string GetUrltoHtml(string Url, string type) {
        // Any exception is swallowed and turned into an empty string, which callers treat as
        // failure. This covers the request, the response and an unknown encoding name in type.
        try {
            // GetResponse is synchronous, so the calling thread waits for the whole download.
            WebRequest wReq = WebRequest.Create(Url);
            // Get the response instance.
            WebResponse wResp = wReq.GetResponse();
            Stream s = wResp.GetResponseStream();
            // type is an encoding name passed to Encoding.GetEncoding, such as "UTF-8" from
            // ObtainRecommand.
            using (StreamReader sr = new StreamReader(s, System.Text.Encoding.GetEncoding(type))) {
                return sr.ReadToEnd();
            }
        }catch {
        }
        return string.Empty;
    }

    /// <summary>
    /// 得到游戏列表信息
    /// </summary>
    public static void ObtainRecommand() {
        string jsonString = GetUrltoHtml("http://www.novaplay.example/recommend/more_iphone.json", "UTF-8");
        // An empty result, from a failure or an empty body, skips parsing, so fieldList stays as
        // it was.
        if (!string.Empty.Equals(jsonString)) {
            GetTransformData(jsonString);
        }
    }


    /// <summary>
    /// Gives subclasses an implicit bool conversion, so code can write if (obj) as a null test.
    /// </summary>
    public class Nullable {
        public Nullable() {}
    
        public static implicit operator bool(Nullable o) {
            // Nullable defines no == or != operator, so this is a reference comparison and does
            // not call back into the conversion.
            return o != null;
        }
    }

    /// <summary>
    /// json
    /// </summary>
    public class JSONObject : Nullable {
        /// <summary>
        /// Limits nesting only in print; parsing has no depth limit.
        /// </summary>
        const int MAX_DEPTH = 1000;
        public JSONObject parent;
    
        /// <summary>
        /// For OBJECT, keys and list are parallel, with keys[i] naming list[i]. ARRAY uses list
        /// alone, and scalars use str, n or b.
        /// </summary>
        public enum Type { NULL = 0, STRING = 1, NUMBER = 2, OBJECT = 3, ARRAY = 4, BOOL = 5 }
	    public Type type = Type.NULL;
    
	    public ArrayList list = new ArrayList();
	    public ArrayList keys = new ArrayList();
	    public string str;
	    public double n;
	    public bool b;
        /// <summary>
        /// 数据字符串
        /// </summary>
        public string strJson = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
	    public JSONObject(Type t){
		    // Backs the nullJO, obj and arr factories; str, n and b keep their defaults.
		    type = t;
		    switch (t){
			    case Type.ARRAY:
				    list = new ArrayList();
			    break;
			    case Type.OBJECT:
				    list = new ArrayList();
				    keys = new ArrayList();
			    break;
            }
	    }
        public JSONObject(bool b) {
            type = Type.BOOL;
            this.b = b;
        }
        /// <summary>
        /// The int AddField overloads also land here through the implicit int to float conversion.
        /// Integers above 16777216 can therefore change: 16777217 is stored as 16777216.
        /// </summary>
        public JSONObject(float f) {
            type = Type.NUMBER;
            n = f;
        }
        /// <summary>
        /// 转json
        /// </summary>
        public JSONObject(Dictionary<string, string> dic)
        {
            // Every value becomes a STRING node, in the dictionary's enumeration order.
            type = Type.OBJECT;
            foreach (KeyValuePair<string, string> kvp in dic)
            {
                keys.Add(kvp.Key);
                list.Add(new JSONObject() { type = Type.STRING, str = kvp.Value });
            }
        }

        public JSONObject() 
        {
        }

        /// <summary>
        /// 该方法对字符串进行解析
        /// </summary>
	    public JSONObject(string str){

            strJson = str;

		    // An empty string passes neither check and keeps the NULL default.
		    if (str != null) {
			    if(str.Length > 0){
                    // true and false match in any case, but only lowercase null is recognised.
                    if (String.Compare(str, "true", true) == 0) {
                        type = Type.BOOL;
                        this.b = true;
                    }else if (String.Compare(str, "false", true) == 0) {
					    type = Type.BOOL;
					    this.b = false;
                    }else if (str == "null") {
					    type = Type.NULL;
                    }else if (str[0] == '"') {
					    type = Type.STRING;
					    // Strips the outer quotes and reads the escape sequences, so "a\"b"
					    // gives a"b and "a\/b" gives a/b.
					    this.str = System.Text.RegularExpressions.Regex.Unescape(str.Substring(1, str.Length - 2));
				    }else {
					    try {
						    n = System.Convert.ToDouble(str, System.Globalization.CultureInfo.InvariantCulture);
						    type = Type.NUMBER;
					    }
					    catch (System.FormatException) {
                            // token_tmp holds the index of the last delimiter seen at this level;
                            // it starts at 0, the outer bracket.
                            int token_tmp = 0;
						    switch (str[0]) {
						    case '{':
							    type = Type.OBJECT;
							    keys = new ArrayList();
							    list = new ArrayList();
							    break;
						    case '[':
							    type = Type.ARRAY;
							    list = new ArrayList();
							    break;
						    // Anything else, such as an unquoted word, is logged and left as NULL.
						    default:
							    type = Type.NULL;
                                UnityEngine.Debug.LogWarning("improper JSON formatting:" + str);
							    return;
						    }
						    // propCount is the nesting depth below this level. 0 means directly
						    // inside the outer bracket, which the loop skips by starting at 1.
						    int propCount = 0;
						    bool isInQuotes = false;
						    bool isInProp = false;
						    for (int i = 1; i < str.Length; i++) {
							    // A backslash skips the next character, so an escaped quote does
							    // not toggle isInQuotes.
							    if (str[i] == '\\') {
								    i += 1;
								    continue;
							    }
                                if (str[i] == '"') {
                                    isInQuotes = !isInQuotes;
                                }
                                // Brackets inside nested values raise the depth, so their commas
                                // and colons are not split here. The nested text is handed whole
                                // to a recursive constructor.
                                if ((str[i] == '[' || str[i] == '{') && !isInQuotes) {
                                    propCount += 1;
                                }
							    if (propCount == 0 && !isInQuotes) {
								    // isInProp lets only the first colon after a comma start a
								    // key, so a later colon before the next comma is not read as
								    // one.
								    if (str[i] == ':' && !isInProp){
									    isInProp = true;
									    try {
										    // The key runs from two characters after the delimiter
										    // to one before the colon, dropping both quotes. In
										    // {"id":5} the colon is at 5 and token_tmp is 0,
										    // giving Substring(2, 2) = id. A failed cut is only
										    // logged and adds no key.
										    keys.Add(str.Substring(token_tmp + 2, i - token_tmp - 3));
									    }
									    catch {
                                            UnityEngine.Debug.Log(i + " - " + str.Length + " - " + str);
									    }
									    token_tmp = i;
								    }
								    if(str[i] == ','){
									    isInProp = false;
									    // A comma ends the current value, which is the text
									    // between the previous delimiter and the comma, parsed
									    // recursively. In [1,2] the comma at 2 gives Substring(1,
									    // 1) = 1.
									    list.Add(new JSONObject(str.Substring(token_tmp + 1, i - token_tmp - 1)));
									    token_tmp = i;
								    }
								    if ((str[i] == ']' || str[i] == '}') && i - token_tmp > 1) {
									    // The closing bracket ends the last value, if there is one,
									    // so [] and {} stay empty. propCount then drops below zero,
									    // so later characters are not split.
									    list.Add(new JSONObject(str.Substring(token_tmp + 1, i - token_tmp - 1)));
								    }
							    }
							    if ((str[i] == ']' || str[i] == '}') && !isInQuotes) {
								    propCount -= 1;
							    }
						    }
					    }
				    }
			    }
		    }else {
			    type = Type.NULL;
		    }
	    }
        /// <summary>
        /// 获取jsonNull
        /// </summary>
        public static JSONObject nullJO { get { return new JSONObject(JSONObject.Type.NULL); } }
	    /// <summary>
        /// 获取json对象
        /// </summary>
        public static JSONObject obj { get { return new JSONObject(JSONObject.Type.OBJECT); } }
        /// <summary>
        /// 获取json数组
        /// </summary>
        public static JSONObject arr { get { return new JSONObject(JSONObject.Type.ARRAY); } }

        /// <summary>
        /// 添加域
        /// </summary>
        public void AddField(bool val) {
            // The single-argument AddField overloads append unnamed values, so they go through Add
            // and make this node an ARRAY.
            Add(new JSONObject(val));
        }
        /// <summary>
        /// 添加域
        /// </summary>
        public void AddField(float val) {
            Add(new JSONObject(val));
        }
        /// <summary>
        /// 添加域
        /// </summary>
        public void AddField(int val) {
            Add(new JSONObject(val));
        }

        /// <summary>
        /// 添加
        /// </summary>
	    public void Add(JSONObject obj) {
		    // A null obj is ignored through the Nullable bool conversion.
		    if (obj) {
			    // Any other type is switched to ARRAY with a warning, and any keys already present
			    // are left in place.
			    if (this.type != JSONObject.Type.ARRAY) {
				    this.type = JSONObject.Type.ARRAY;
                    UnityEngine.Debug.LogWarning("tried to add an object to a non-array JSONObject.  We'll do it for you, but you might be doing something wrong.");
			    }
			    this.list.Add(obj);
		    }
	    }
	    /// <summary>
        /// 添加域
        /// </summary>
        public void AddField(string name, bool val) {
            AddField(name, new JSONObject(val));
        }
        /// <summary>
        /// 添加域
        /// </summary>
        public void AddField(string name, float val) {
            AddField(name, new JSONObject(val));
        }
        /// <summary>
        /// 添加域
        /// </summary>
        public void AddField(string name, int val) {
            AddField(name, new JSONObject(val));
        }
        /// <summary>
        /// 添加域
        /// </summary>
        public void AddField(string name, string val) {
            AddField(name, new JSONObject() { type = JSONObject.Type.STRING, str = val });
        }

        /// <summary>
        /// 添加域
        /// </summary>
        public void AddField(string name, JSONObject obj) {
            // A null obj is ignored. Names are not checked for duplicates, so adding an existing
            // name appends a second entry, and GetField still returns the first.
            if (obj) {
                if (this.type != JSONObject.Type.OBJECT) {
                    this.type = JSONObject.Type.OBJECT;
                    UnityEngine.Debug.LogWarning("tried to add a field to a non-object JSONObject.  We'll do it for you, but you might be doing something wrong.");
                }
                this.keys.Add(name);
                this.list.Add(obj);
            }
        }


        /// <summary>
        /// 设置域
        /// </summary>
        public void SetField(string name, JSONObject obj) {
            // The old entry is removed by reference and by name, then re-added at the end. Setting
            // an existing field therefore moves it to the last position.
            if (this.HasField(name)) {
                this.list.Remove(this[name]);
                this.keys.Remove(name);
            }
            this.AddField(name, obj);
        }


        /// <summary>
        /// 获取域
        /// </summary>
        public JSONObject GetField(string name) {
            // A linear scan returns the first matching key; non-object nodes and missing names
            // give null.
            if (this.type == JSONObject.Type.OBJECT)
                for (int i = 0; i < this.keys.Count; i++)
                    if ((string)this.keys[i] == name)
                        return (JSONObject)this.list[i];
            return null;
        }
        public bool HasField(string name) {
            if (this.type == JSONObject.Type.OBJECT)
                for (int i = 0; i < this.keys.Count; i++)
                    if ((string)this.keys[i] == name)
                        return true;
            return false;
        }
        public void Clear() {
            // Resets to an empty NULL node but keeps the same list and keys instances.
            this.type = Type.NULL;
            this.list.Clear();
            this.keys.Clear();
            this.str = "";
            this.n = 0;
            this.b = false;
        }
        public JSONObject Copy() {
            // Copies by printing and reparsing, so the copy follows the print form: an OBJECT with
            // no fields prints as null and comes back as a NULL node.
            return new JSONObject(this.print());
        }

        public void Merge(JSONObject obj) {
            MergeRecur(this, obj);
        }
        private static void MergeRecur(JSONObject left, JSONObject right) {
            // Only an OBJECT on the right contributes; any other right node changes nothing.
            if (right.type == JSONObject.Type.OBJECT) {
                for (int i = 0; i < right.list.Count; i++) {
                    if (right.keys[i] != null) {
                        string key = (string)right.keys[i];
                        JSONObject val = (JSONObject)right.list[i];
                        if (val.type == JSONObject.Type.ARRAY || val.type == JSONObject.Type.OBJECT) {
                            // Containers present on both sides merge recursively. A right ARRAY
                            // hits the rule above, so the left array is kept as it is. A new
                            // container is added by reference, not copied.
                            if (left.HasField(key)) MergeRecur(left[key], val);
                            else left.AddField(key, val);
                        } else { 
                            // Scalars replace the left value through SetField, which moves that
                            // key to the end.
                            if (left.HasField(key)) left.SetField(key, val);
                            else left.AddField(key, val);
                        }
                    }
                }
            }
        }

        public string print() {
            return this.print(0);
        }

        public string print(int depth){
            // depth is compared before it is incremented, so nesting deeper than MAX_DEPTH prints
            // an empty string for that subtree.
            if(depth++ > MAX_DEPTH){
                UnityEngine.Debug.Log("reached max depth!");
                return string.Empty;
            }
            string str = string.Empty;
            switch (this.type){
                case Type.STRING :
                    // Backslashes and quotes are escaped, so the parser reads the string back.
                    str += "\"" + this.str.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                break;
                case Type.NUMBER :
                    str += this.n.ToString(System.Globalization.CultureInfo.InvariantCulture);
                break;
                case Type.OBJECT :
                    // An OBJECT with no fields prints as null. An empty ARRAY below prints as [].
                    if(this.list.Count > 0){
                        str = "{";

                        for (int i = 0; i < this.list.Count; i++){
                            string key = (string)this.keys[i];
                            JSONObject obj = (JSONObject)this.list[i];
                            if (obj){
                                // Keys are written without escaping, and null children are
                                // skipped.
                                str += "\"" + key + "\":";
                                str += obj.print(depth) + ",";
                            }
                        }
                        // Drops the trailing comma left after the last child.
                        str = str.Substring(0, str.Length - 1);
                        str += "}";
                    }else{
                        str += "null";
                    }
                break;
                case Type.ARRAY :
                    if(this.list.Count > 0){
                        str = "[";
                        foreach(JSONObject obj in this.list){
                            if(obj){
                                str += obj.print(depth) + ",";
                            }
                        }
                        str = str.Substring(0, str.Length - 1);
                        str += "]";
                    }else{
                        str += "[]";
                    }
                break;
                case Type.BOOL :
                    if (this.b) {
                        str += "true";
                    } else {
                        str += "false";
                    }
                break;
                case Type.NULL :
                    str = "null";
                    break;
            }
            return str;
        }

        /// <summary>
        /// Throws for an index outside list; the string indexer below returns null for a missing
        /// name instead.
        /// </summary>
        public JSONObject this[int index] {
            get {
                return (JSONObject)this.list[index];
            }
        }
        public JSONObject this[string index] {
            get {
                return (JSONObject)this.GetField(index);
            }
        }
        public override string ToString() {
            return this.print();
        }
        /// <summary>
        /// 字典转换
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            // Non-object nodes log a warning and return null.
            if (type == Type.OBJECT)
            {
                Dictionary<string, string> result = new Dictionary<string, string>();
                for (int i = 0; i < list.Count; i++)
                {
                    JSONObject val = (JSONObject)list[i];
                    switch (val.type)
                    {
                        // Dictionary.Add throws ArgumentException if the same key appears twice.
                        case Type.STRING: result.Add((string)keys[i], val.str); break;
                        // Numbers and bools use their default ToString, so 1.5 can print as 1,5
                        // under a comma-decimal culture, and true becomes True.
                        case Type.NUMBER: result.Add((string)keys[i], val.n + ""); break;
                        case Type.BOOL: result.Add((string)keys[i], val.b + ""); break;
                        default:
                            UnityEngine.Debug.LogWarning("Omitting object: " + (string)keys[i] + " in dictionary conversion");
                            break;
                    }
                }
                return result;
            }
            UnityEngine.Debug.LogWarning("Tried to turn non-Object JSONObject into a dictionary");
            return null;
        }
        
    }

    
    

    
}
