/*
 * Tests for the common library: LogManagement's logging, filtered by the level an INI file names,
 * and its file writing; UtilEncryption's key-bound encryption and hex hashes; naming of SharePoint
 * lists by kind; and prefix trimming of paths. The logging tests work through LogManagement's
 * static m_Path and INI name, which one test repoints to a path where nothing can be made. The
 * list test opens the farm's demo site through the object model.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.SharePoint;
using Tibco.SharePointBW.Common;
using Xunit;

namespace Tibco.SharePointBW.Tests
{
    public class CommonTests : FarmTest
    {
        /// <summary>
        /// The INI sits in the log folder, joined with a backslash.
        /// </summary>
        private string IniFile { get { return LogManagement.m_Path + "\\" + LogManagement.m_debug_level_ini; } }

        [Fact]
        public void WriteLine_makes_the_ini_with_INFO_and_writes_lines_at_or_above_its_level()
        {
            Assert.True(LogManagement.WriteLine("configuration stored", LogLevel.INFO, TibcoAppName.WCF));
            // Substring(9) skips "LogLevel=", which is nine characters; the parse below ignores
            // case.
            string level = File.ReadAllLines(IniFile).Single(l => l.StartsWith("LogLevel=")).Substring(9);
            Assert.Equal(LogLevel.INFO, (LogLevel)Enum.Parse(typeof(LogLevel), level, true));

            // DEBUG falls below the INI's INFO, so WriteLine gives false and the line must not
            // reach the log.
            Assert.False(LogManagement.WriteLine("entering a method", LogLevel.DEBUG, TibcoAppName.WCF));
            Assert.True(LogManagement.WriteLine("connection refused", LogLevel.ERROR, TibcoAppName.EVENT_HANDLER));

            // Single() requires exactly one .log file, so lines from both application names land
            // in the same file.
            string log = File.ReadAllText(Directory.GetFiles(LogManagement.m_Path, "*.log").Single());
            // Each line holds "[LEVEL] ", the application's display name, a colon and the message.
            Assert.Contains("[" + LogLevel.INFO + "] TIBCO Custom WCF: configuration stored", log);
            Assert.Contains("[" + LogLevel.ERROR + "] Event Handler for notification: connection refused", log);
            Assert.DoesNotContain("entering a method", log);
        }

        [Fact]
        public void WriteLine_follows_the_level_the_ini_names()
        {
            Directory.CreateDirectory(LogManagement.m_Path);
            // The INI is written before any WriteLine, so ERROR is the level that governs.
            File.WriteAllText(IniFile, "[Tibco.SharePoint2010.Log.Config]\nLogLevel=ERROR\n");

            Assert.False(LogManagement.WriteLine("a warning", LogLevel.WARNING, TibcoAppName.WCF));
            Assert.True(LogManagement.WriteLine("an error", LogLevel.ERROR, TibcoAppName.WCF));

            // an INI that can't be made gives no level: the line is lost, without an exception
            File.WriteAllText(Path.Combine(Folder, "file"), "");
            // "file" is now an ordinary file, so no folder can be created beneath it.
            LogManagement.m_Path = Path.Combine(Folder, "file", "log");
            Assert.False(LogManagement.WriteLine("an error", LogLevel.ERROR, TibcoAppName.WCF));
        }

        [Fact]
        public void WriteFile_replaces_a_longer_content()
        {
            string file = Path.Combine(Folder, "written.txt");
            LogManagement.WriteFile(file, System.Text.Encoding.UTF8.GetBytes("a longer first content"));
            // The second content is shorter, so any tail of the first left in the file would fail
            // the check.
            LogManagement.WriteFile(file, System.Text.Encoding.UTF8.GetBytes("short"));
            Assert.Equal("short", File.ReadAllText(file));
        }

        [Fact]
        public void Encryption_round_trips_with_its_key_only()
        {
            string secret = UtilEncryption.Encrypt("p@ssw0rd", "first-key-of-the-farm-0001");
            Assert.NotEqual("p@ssw0rd", secret);
            Assert.Equal("p@ssw0rd", UtilEncryption.Decrypt(secret, "first-key-of-the-farm-0001"));

            string other;
            // A wrong key may either throw or give other text; a throw is counted as null.
            try { other = UtilEncryption.Decrypt(secret, "other-key-of-the-farm-0002"); }
            catch (System.Security.Cryptography.CryptographicException) { other = null; }
            Assert.NotEqual("p@ssw0rd", other);
        }

        [Fact]
        public void Hashes_give_the_known_hex_and_empty_for_empty()
        {
            // Each expected value is uppercase hex with no separators: 40 digits for SHA-1, 32 for
            // MD5.
            Assert.Equal("A9993E364706816ABA3E25717850C26C9CD0D89D", UtilEncryption.EncryptSHA1("abc"));
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", UtilEncryption.EncryptMD5("abc"));
            // Empty and null input both give an empty string rather than a digest.
            Assert.Equal("", UtilEncryption.EncryptSHA1(""));
            Assert.Equal("", UtilEncryption.EncryptMD5(null));
        }

        [Fact]
        public void GetListNameByCatalog_names_each_kind_of_list()
        {
            using (SPSite site = new SPSite(DemoSite))
            {
                SPListCollection lists = site.RootWeb.Lists;
                // Each title names a list of a different kind in the demo site's root web.
                Assert.Equal(SharePointCommonHelper.Lists, SharePointCommonHelper.GetListNameByCatalog(lists["Products"]));
                Assert.Equal(SharePointCommonHelper.Discussion_Boards, SharePointCommonHelper.GetListNameByCatalog(lists["Team Discussion"]));
                Assert.Equal(SharePointCommonHelper.Document_Libraries, SharePointCommonHelper.GetListNameByCatalog(lists["Shared Documents"]));
                Assert.Equal(SharePointCommonHelper.Picture_Libraries, SharePointCommonHelper.GetListNameByCatalog(lists["Pictures"]));
                Assert.Equal(SharePointCommonHelper.Surveys, SharePointCommonHelper.GetListNameByCatalog(lists["Customer Survey"]));
            }
        }

        [Fact]
        public void TrimPrefixWithSpecifiedStr_trims_a_prefix_and_gives_null_otherwise()
        {
            // The prefix is cut off and the rest keeps its leading slash.
            Assert.Equal("/team", UtilstringHelper.TrimPrefixWithSpecifiedStr("/sites/demo/team", "/sites/demo"));
            // A path without the prefix, and a null path, both give null rather than the input.
            Assert.Null(UtilstringHelper.TrimPrefixWithSpecifiedStr("/sites/other", "/sites/demo"));
            Assert.Null(UtilstringHelper.TrimPrefixWithSpecifiedStr(null, "/sites/demo"));
        }
    }
}
