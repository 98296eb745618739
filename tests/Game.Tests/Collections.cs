// The host's sessions and the rules' and protocol's tests share the game's statics (the rule
// state, the message centres, the log): no test runs beside another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// A new start of the program. In this process: no one signed in, the anti-cheat manager (made
// once per process) made again, and the table's message centres made anew for this run's SDK
// wrapper, as a new process has them. Or a second process of the host on a data folder, given
// commands: what it printed.
public static class NewProcess
{
    public static Host.Session Start(string scene = null, string wakeup = null)
    {
        LoginManager.CurrentPlatform = Apollo.ApolloPlatform.None;
        LocalStorage.Uin = 0;
        typeof(TssUnityManager).GetField("_already_created", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        Host.Session s = new Host.Session(scene, null, wakeup);
        ValviDor.Model.GameMsgCenter.Instance.Destory();
        ValviDor.Model.OtherMsgCenter.Instance.Destory();
        ValviDor.Model.GameMsgCenter center = ValviDor.Model.GameMsgCenter.Instance;
        ValviDor.Model.OtherMsgCenter other = ValviDor.Model.OtherMsgCenter.Instance;
        return s;
    }

    public static string Run(string data, params string[] commands)
    {
        System.Diagnostics.ProcessStartInfo p = new System.Diagnostics.ProcessStartInfo("dotnet", "host.dll");
        p.WorkingDirectory = System.AppContext.BaseDirectory;
        p.Environment["GAME_DATA_DIR"] = data;
        p.RedirectStandardInput = true;
        p.RedirectStandardOutput = true;
        using (System.Diagnostics.Process host = System.Diagnostics.Process.Start(p))
        {
            foreach (string command in commands) host.StandardInput.WriteLine(command);
            host.StandardInput.WriteLine("quit");
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }
}
