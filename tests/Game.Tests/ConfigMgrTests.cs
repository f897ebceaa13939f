/*
 * Writes a one-table config bundle into a temporary data root, loads it through ConfigMgr, and
 * reads cells by row key and field name.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ConfigMgrTests
{
    [Fact]
    public void ATableInTheConfigBundleAnswersByRowKeyAndFieldName()
    {
        // The data root is swapped for a fresh temporary directory and restored in finally.
        string oldRoot = PlayerLoop.DataRoot;
        string root = Path.Combine(Path.GetTempPath(), "game-tests-config-" + Path.GetRandomFileName());
        PlayerLoop.DataRoot = root;
        try
        {
            string bundle = Path.Combine(Application.dataPath, "assets", "config.ab");
            Directory.CreateDirectory(bundle);
            // The rows are captions, field names, types, then data keyed by the first column.
            File.WriteAllText(Path.Combine(bundle, "fight_arms.txt"),
                "编号,名称,速度\r\nid,name,speed\r\nint,string,float\r\n101,footman,12\r\n102,archer,9.5\r\n");
            new GameObject("assets").AddComponent<AssetsMgr>();

            ConfigMgr.Instance.InitConfig();
            ConfigMgr.Instance.InitAssetConfig();
            // Five frames of 0.1 seconds give the load time to finish.
            for (int i = 0; i < 5; i++) PlayerLoop.Frame(0.1f);

            Assert.Equal("9.5", ConfigMgr.Instance.getValue(102, "speed", "fight_arms"));
            Assert.Equal("footman", ConfigMgr.Instance.getValue(101, "name", "fight_arms"));
            // A missing row key yields an empty string.
            Assert.Equal("", ConfigMgr.Instance.getValue(103, "name", "fight_arms"));
        }
        finally
        {
            ConfigMgr.Release();
            PlayerLoop.Reset();
            PlayerLoop.DataRoot = oldRoot;
            Directory.Delete(root, true);
        }
    }
}
