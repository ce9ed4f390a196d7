/*
 * Exercises the JSON object used for the recommend list: parsing, field edits, merging, deep
 * copies, printing and conversion, then the step that turns the server's list file into the static
 * list of recommended games.
 */
using Xunit;
using JSONObject = RecommandHandler.JSONObject;

public class JsonTests
{
    [Fact]
    public void JsonObjectParsesAddsSetsMergesCopiesPrintsAndConverts()
    {
        var o = new JSONObject("{\"id\":\"a\",\"n\":3,\"ok\":true}");
        Assert.Equal(JSONObject.Type.OBJECT, o.type);
        Assert.Equal("a", o["id"].str);
        Assert.Equal(3, o["n"].n);
        Assert.True(o["ok"].b);

        o.AddField("name", "Sky");
        o.SetField("n", new JSONObject(4f));
        // Setting a field that already exists moves it to the end of the printed order: "n" now
        // comes after "name".
        Assert.Equal("{\"id\":\"a\",\"ok\":true,\"name\":\"Sky\",\"n\":4}", o.print());

        o.Merge(new JSONObject("{\"n\":5,\"extra\":{\"k\":1}}"));
        // Merging overwrites "n" where it stands and appends the new "extra" field.
        Assert.Equal("{\"id\":\"a\",\"ok\":true,\"name\":\"Sky\",\"n\":5,\"extra\":{\"k\":1}}", o.ToString());

        JSONObject copy = o.Copy();
        copy.SetField("id", new JSONObject(true));
        // The copy is deep: changing its "id" leaves the original's string.
        Assert.Equal("a", o["id"].str);

        var fields = o.ToDictionary();
        // "extra", whose value is an object, is left out of the dictionary.
        Assert.Equal(new[] { "id", "ok", "name", "n" }, fields.Keys);
        // Values are flattened to text: the bool becomes "True" and the number 5 becomes "5".
        Assert.Equal(new[] { "a", "True", "Sky", "5" }, fields.Values);

        var fromDictionary = new JSONObject(new Dictionary<string, string> { ["k"] = "v" });
        Assert.Equal("v", fromDictionary["k"].str);
        Assert.Equal("{\"k\":\"v\"}", fromDictionary.print());
    }

    [Fact]
    public void ParserSplitsOnlyAtTheTopLevelAndReadsEscapes()
    {
        // The commas and colons inside the nested array and inside the quoted strings must not
        // split fields, and the escaped quote must stay in "d".
        var o = new JSONObject("{\"a\":{\"b\":[1,{\"c\":\"x,y:z\"}]},\"d\":\"q\\\"u,o\",\"e\": \"v\"}");
        JSONObject b = o["a"]["b"];
        Assert.Equal(JSONObject.Type.ARRAY, b.type);
        Assert.Equal(2, b.list.Count);
        Assert.Equal("x,y:z", b[1]["c"].str);
        Assert.Equal("q\"u,o", o["d"].str);
        // A value after a space parses as null.
        Assert.Equal(JSONObject.Type.NULL, o["e"].type);
    }

    [Fact]
    public void TheServersListBecomesTheRecommendedGames()
    {
        // fieldList is static and shared, so it is emptied before the parse and again after it.
        RecommandModel.fieldList.Clear();
        RecommandHandler.GetTransformData(File.ReadAllText(Path.Combine(Session.Repository, "stubs", "recommend", "files", "recommend", "more_iphone.json")));
        Assert.Equal(new[] { "Sky Racer", "Deep Diver" }, RecommandModel.fieldList.Select(f => f.name));
        FieldModel first = RecommandModel.fieldList[0];
        Assert.Equal("com.example.skyracer", first.id);
        Assert.Equal("racing", first.type);
        Assert.Equal("http://www.novaplay.example/recommend/icons/skyracer.png", first.icon);
        Assert.Equal("http://www.novaplay.example/recommend/icons/skyracer_hd.png", first.icon2);
        Assert.Equal("http://www.novaplay.example/apps/skyracer", first.url);
        RecommandModel.fieldList.Clear();
    }
}
