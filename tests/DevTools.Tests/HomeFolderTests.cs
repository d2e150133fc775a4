/*
 * Points the static CmmHelper.HomeFolderPrm at a fresh temp path and checks that
 * GetAppSettingsFolder returns and creates its appsettings subfolder. CheckToggler must report a
 * toggler file only once that file exists there.
 */
using lanvedor.dev.winbase;

namespace DevTools.Tests;

public class HomeFolderTests
{
    [Fact]
    public void AppSettingsFolder_IsCreatedUnderHomeFolder_AndTogglerIsSeen()
    {
        var home = Path.Combine(Path.GetTempPath(), "devtools_home_" + Guid.NewGuid().ToString("N"));
        var old = CmmHelper.HomeFolderPrm;
        try
        {
            CmmHelper.HomeFolderPrm = home;
            var folder = CmmHelper.GetAppSettingsFolder();
            Assert.Equal(Path.Combine(home, "appsettings"), folder);
            Assert.True(Directory.Exists(folder));
            Assert.False(CmmHelper.CheckToggler("debug_devtools_developer.toggler"));
            File.WriteAllText(Path.Combine(folder, "debug_devtools_developer.toggler"), "");
            Assert.True(CmmHelper.CheckToggler("debug_devtools_developer.toggler"));
        }
        finally
        {
            // HomeFolderPrm is static, so it is restored even when an assertion fails.
            CmmHelper.HomeFolderPrm = old;
        }
    }
}
