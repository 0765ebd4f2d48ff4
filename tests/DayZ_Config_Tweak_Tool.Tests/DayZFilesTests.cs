/*
 * Writes a known DayZ.cfg and profile into Documents\DayZ, then checks the static arrays and
 * GlobalVars paths that Config and Profile fill from those files: which lines are kept, how each
 * one is split into property, lower-cased property and value, and how the profile and its backup
 * are located.
 */
using System;
using System.IO;
using System.Linq;
using DayZ_Config_Tweak_tool.Classes;
using Xunit;

namespace DayZ_Config_Tweak_Tool.Tests
{
    // Config and Profile read Documents\DayZ once a process, in their static constructors:
    // every file is written here, before the first test touches either class.
    public class DayZFilesTests
    {
        static readonly string DayZ = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DayZ");

        static DayZFilesTests()
        {
            // The next line deletes this folder recursively, so it only runs when the Documents
            // path lies under the test host's scratch home.
            if (!DayZ.Contains("scratch-home")) { throw new InvalidOperationException("Not the test host's scratch HOME: " + DayZ); }
            if (Directory.Exists(DayZ)) { Directory.Delete(DayZ, true); }
            Directory.CreateDirectory(DayZ);
            string cfg = Path.Combine(DayZ, "DayZ.cfg");
            // The blank line and "x=;" are left out by Config, so the three remaining pairs fill
            // indexes 0 to 2 and cfgLines is 3.
            File.WriteAllText(cfg, "GPU_MaxFramesAhead=2;\n\nx=;\nlanguage=\"English\";\nvsync=1;\n");
            // Marked read-only so the read-only test can see that the flag is noticed and still
            // set after reading.
            new FileInfo(cfg).IsReadOnly = true;
            // The profile name comes from this empty vars file: "Survivor" gives
            // Survivor.DayZProfile and the backup Survivor.original.DayZProfile.
            File.WriteAllText(Path.Combine(DayZ, "Survivor.vars.DayZProfile"), "");
            File.WriteAllText(Path.Combine(DayZ, "Survivor.DayZProfile"),
                "viewDistance=1600;\npreferredObjectViewDistance=1400;\n\nclass DifficultyPresets\n{\n\tdefaultPreset=\"Regular\";\n};\nplayerName=\"Survivor\";\n");
        }

        [Fact]
        public void Config_SplitsKeyValueLinesAndSkipsShortOnes()
        {
            Assert.Equal(new[] { "GPU_MaxFramesAhead", "language", "vsync" }, Config.property.Take(3));
            Assert.Equal(new[] { "gpu_maxframesahead", "language", "vsync" }, Config.propertyTL.Take(3));
            Assert.Equal(new[] { "2", "\"English\"", "1" }, Config.value.Take(3));
            Assert.Equal(3, GlobalVars.cfgLines);
        }

        [Fact]
        public void Config_ReadsReadOnlyFileAndLeavesItReadOnly()
        {
            Assert.Equal("2", Config.value[0]);
            Assert.True(GlobalVars.wascfgRO);
            Assert.True(new FileInfo(GlobalVars.cfg_path).IsReadOnly);
        }

        [Fact]
        public void Profile_IsFoundThroughVarsFile()
        {
            Assert.Equal("1600", Profile.value[0]);
            Assert.Equal(Path.Combine(DayZ, "Survivor.DayZProfile"), GlobalVars.prf_path);
            Assert.Equal(Path.Combine(DayZ, "Survivor.original.DayZProfile"), GlobalVars.prf_backup_path);
        }

        [Fact]
        public void Profile_KeepsClassBlockLinesWholeAndSplitsTheRest()
        {
            Assert.Equal(7, GlobalVars.prfLines);
            // The blank line is dropped, which leaves 7 lines. Non key=value lines get false, are
            // stored whole in line, and get empty property and value.
            Assert.Equal(new[] { true, true, false, false, true, false, true }, Profile.goodType.Take(7));
            Assert.Equal(new[] { "", "", "class DifficultyPresets", "{", "", "};", "" }, Profile.line.Take(7));
            // The tab before defaultPreset is kept in the property name.
            Assert.Equal(new[] { "viewDistance", "preferredObjectViewDistance", "", "", "\tdefaultPreset", "", "playerName" }, Profile.property.Take(7));
            Assert.Equal("\tdefaultpreset", Profile.propertyTL[4]);
            Assert.Equal(new[] { "1600", "1400", "", "", "\"Regular\"", "", "\"Survivor\"" }, Profile.value.Take(7));
        }
    }
}
