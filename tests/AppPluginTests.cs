/*
 * Drives the plug-in through its public calls and checks the session file it saves. Each test
 * writes a session JSON named from the account code and Id, starts the plug-in and parses that
 * same file after acting. Start's task is not awaited, so the run test pumps messages until
 * Session.IsProcessing turns false.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Obsalin;
using Xunit;

public class AppPluginTests
{
    private static AppPlugin Start(string code, string session)
    {
        File.WriteAllText(code + "_1.json", session);
        // Continuations that capture this context are posted to this thread's message queue, which
        // the DoEvents loop pumps.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        var plugin = new AppPlugin(new Account { Code = code, Id = "1" }, null);
        plugin.Start();
        return plugin;
    }

    private static string Target(string id, string page)
    {
        var path = Path.Combine(Path.GetTempPath(), page);
        // Every page gets a space-padded "Ivan" heading; only the "none" page lacks the tel link.
        File.WriteAllText(path, "<h1> Ivan </h1>" + (page == "none" ? "" : "<a href='tel:+380501112233'>call</a>"));
        // Doubled braces give literal braces in the interpolated string.
        return $"{{'Id':'{id}','Url':'{path}'}}";
    }

    [Fact]
    public void NameJoinsCodeAndIdWithOneSeparator()
    {
        // The dot in the pattern accepts any single separator character.
        Assert.Matches("^board.1$", new AppPlugin(new Account { Code = "board", Id = "1" }, null).Name());
    }

    [Fact]
    public void ResetCountZeroesCountersAndSavesThem()
    {
        Start("reset", "{'JmlInsert':1,'JmlUpdate':2,'JmlIgnored':3}").ResetCount();
        var saved = JObject.Parse(File.ReadAllText("reset_1.json"));
        Assert.Equal(new[] { 0, 0, 0 }, new[] { (int)saved["JmlInsert"], (int)saved["JmlUpdate"], (int)saved["JmlIgnored"] });
    }

    [Fact]
    public void ResumedRunInsertsUpdatesIgnoresAndSaves()
    {
        // Expected outcome: target 1 has a phone and is inserted; 2 has none and is ignored
        // because only entries with a phone are saved; 3 matches '*blocked' and is ignored; 4 is
        // already in Results and is updated, giving 1, 1 and 2.
        var plugin = Start("run", "{'LastProcess':'Y','Config':{'IsSaveOnlyHasPhone':true,'IntervalDetailMin':0,'IntervalDetailMax':0,'FilterUrls':'*blocked'},"
            + $"'Targets':[{Target("1", "phone")},{Target("2", "none")},{Target("3", "blocked")},{Target("4", "phone")}],'Results':[{{'Id':'4'}}]}}");
        while (plugin.FrmPlugin.Session.IsProcessing)
            Application.DoEvents();
        var saved = JObject.Parse(File.ReadAllText("run_1.json"));
        Assert.Equal("", (string)saved["LastProcess"]);
        Assert.Empty(saved["Targets"]);
        Assert.Equal(new[] { 1, 1, 2 }, new[] { (int)saved["JmlInsert"], (int)saved["JmlUpdate"], (int)saved["JmlIgnored"] });
        Assert.Equal(new[] { "4", "1" }, saved["Results"].Select(r => (string)r["Id"]));
        Assert.Equal(new[] { "Ivan", "+380501112233" }, new[] { (string)saved["Results"][0]["Name"], (string)saved["Results"][0]["Phone"] });
    }

    [Fact]
    public void StopDuringRunSavesItToResume()
    {
        // Sixty-second intervals keep the run from finishing before Stop, so the saved session
        // still has targets to resume.
        var plugin = Start("stop", $"{{'LastProcess':'Y','Config':{{'IntervalDetailMin':60,'IntervalDetailMax':60}},'Targets':[{Target("1", "phone")},{Target("2", "phone")}]}}");
        plugin.Stop();
        var saved = JObject.Parse(File.ReadAllText("stop_1.json"));
        Assert.Equal("Y", (string)saved["LastProcess"]);
        Assert.True((bool)saved["IsProcessing"]);
        Assert.NotEmpty(saved["Targets"]);
    }
}
