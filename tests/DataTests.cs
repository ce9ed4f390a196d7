/*
 * Checks how the score file is kept: saving holds a sorted, capped list with no repeated name and
 * score, and a file that fails to load is left as it was by later saves. Both classes set the
 * static Application.persistentDataPath, which the assembly-wide switch-off of parallel tests
 * keeps from being shared by two tests at once.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTests
{
    static DataHandler HandlerIn(string folder)
    {
        // The data folder is set before the handler is made, in the same order the corrupt-file
        // test uses.
        Application.persistentDataPath = folder;
        return new DataHandler();
    }

    [Fact]
    public void SaveDataKeepsTheTenBestHighestFirstAndEachPairOnce()
    {
        DataHandler data = HandlerIn(Session.NewFolder());
        // Twelve scores, 10 to 120; with the repeated p120/120 ignored and p120/115 added,
        // thirteen remain, so the ten kept run from 120 down to 40.
        for (int score = 10; score <= 120; score += 10) data.SaveData("p" + score, score);
        data.SaveData("p120", 120);
        data.SaveData("p120", 115);

        var scores = data.LoadData().userDataList.Select(u => u.score).ToArray();
        Assert.Equal(new[] { 120, 115, 110, 100, 90, 80, 70, 60, 50, 40 }, scores);
    }
}

public class CorruptDataTests
{
    [Fact]
    public void ACorruptFileLoadsAsNullAndNoSaveOverwritesIt()
    {
        string folder = Session.NewFolder();
        // A truncated document, so the load fails.
        File.WriteAllText(Path.Combine(folder, "moto.xml"), "<DataList><runTime>x");
        Application.persistentDataPath = folder;
        var data = new DataHandler();

        Assert.Null(data.LoadData());
        data.SaveData("Ann", 50);
        data.saveMusicStatus(0);
        // Neither a score save nor a music save may replace the unreadable file.
        Assert.Equal("<DataList><runTime>x", File.ReadAllText(Path.Combine(folder, "moto.xml")));
    }
}
