/*
 * Tests editor file helpers on scratch directories. The helpers cover AndroidManifest rewrites,
 * directory copies with and without overwriting, deleting folder contents while keeping .svn
 * folders, removing nested .svn folders, finding a file by name, and clearing chains of empty
 * folders. Root makes a new directory per test, Put writes a file after creating its parents, and
 * Tree lists everything under a root. The tests compare Tree output or reread files, so each
 * assert shows the exact final layout.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using VELMENEX.DevKit;
using Xunit;

public class EditorFileTests
{
    static string Root()
    {
        TestHost.Fresh();
        // A fresh GUID per call keeps tests from sharing files. These directories are never
        // removed.
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", "files-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    static string Put(string root, string rel, string text = "x")
    {
        string path = Path.Combine(root, rel);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        return path;
    }

    static string[] Tree(string root)
    {
        // Paths are relative with forward slashes and sorted ordinally, so expected arrays hold on
        // any OS. Directories are listed alongside files.
        return Directory.GetFileSystemEntries(root, "*", SearchOption.AllDirectories)
            .Select(p => Path.GetRelativePath(root, p).Replace('\\', '/')).OrderBy(p => p, StringComparer.Ordinal).ToArray();
    }

    /// <summary>
    /// ${PACKAGE_NAME} appears in many kinds of attribute, CHANNEL appears twice, and several data
    /// schemes or hosts end in a 0 that the id updates replace.
    /// </summary>
    const string Manifest = @"<?xml version=""1.0"" encoding=""utf-8""?>
<manifest xmlns:android=""http://schemas.android.com/apk/res/android"" package=""com.x"">
  <uses-permission android:name=""${PACKAGE_NAME}.permission.MIPUSH"" />
  <permission android:name=""${PACKAGE_NAME}.permission.C2D"" />
  <application>
    <meta-data android:name=""CHANNEL"" android:value=""old"" />
    <meta-data android:name=""OTHER"" android:value=""keep"" />
    <meta-data android:name=""CHANNEL"" android:value=""old2"" />
    <provider android:authorities=""${PACKAGE_NAME}.files"" android:process="":p"" android:writePermission=""${PACKAGE_NAME}.W"" />
    <service android:process=""${PACKAGE_NAME}:push"" />
    <activity android:name=""${PACKAGE_NAME}.wxapi.WXEntryActivity"" android:taskAffinity=""${PACKAGE_NAME}.task"">
      <intent-filter>
        <action android:name=""${PACKAGE_NAME}.OPEN"" />
        <data android:scheme=""app${PACKAGE_NAME}"" android:host=""${PACKAGE_NAME}"" />
      </intent-filter>
    </activity>
    <activity android:name=""com.umeng.qq.tencent.AuthActivity""><intent-filter><data android:scheme=""tencent0"" /></intent-filter></activity>
    <activity android:name=""com.lion.ccpay.app.user.QQPayActivity""><intent-filter><data android:scheme=""qqPay0"" /></intent-filter></activity>
    <activity android:name=""com.tencent.tauth.AuthActivity""><intent-filter><data android:scheme=""tencent0"" /></intent-filter></activity>
    <activity android:name=""com.x.wxapi.YYBWXEntryActivity""><intent-filter><data android:scheme=""wx0"" /></intent-filter></activity>
    <activity android:name=""com.qihoo.gamecenter.sdk.activity.QhDeepLinkActivity""><intent-filter><data android:scheme=""qihoosdkgame"" android:host=""0"" /></intent-filter></activity>
    <activity android:name=""com.downjoy.activity.SdkActivity""><intent-filter><data android:scheme=""dcnspsdk0"" /></intent-filter></activity>
  </application>
</manifest>";

    static string Attr(XmlDocument doc, string xpath, string attr)
    {
        // The android prefix must be registered, or the XPath and the attribute names cannot
        // resolve.
        XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
        ns.AddNamespace("android", "http://schemas.android.com/apk/res/android");
        // Values from every matching element are joined with "|". An element without the attribute
        // contributes an empty string, which gives runs like "|||||".
        return string.Join("|", doc.SelectNodes(xpath, ns).Cast<XmlElement>().Select(e => e.GetAttribute(attr)));
    }

    [Fact]
    public void ManifestEditsChangeOnlyTheirTargets()
    {
        string xml = Put(Root(), "AndroidManifest.xml", Manifest);
        Function.UpdateXMLMetaData(xml, "CHANNEL", "tap");
        Function.UpdateXMLPackageName(xml, "com.a.b");
        Function.UpdateUmengShareQQKey(xml, "11");
        Function.UpdateCcpayGameId(xml, "22");
        Function.UpdateYYBQQPayId(xml, "33");
        Function.UpdateYYBWeixinPayId(xml, "wx44");
        Function.UpdateQihooAppKey(xml, "55");
        Function.UpdateDownjoyAppId(xml, "66");
        XmlDocument doc = new XmlDocument();
        doc.Load(xml);
        // Both CHANNEL entries are rewritten and OTHER is untouched.
        Assert.Equal("tap|keep|tap", Attr(doc, "//meta-data", "android:value"));
        Assert.Equal("com.a.b.permission.MIPUSH", Attr(doc, "//uses-permission", "android:name"));
        Assert.Equal("com.a.b.permission.C2D", Attr(doc, "//permission", "android:name"));
        // ":p" has no placeholder, so it stays as written.
        Assert.Equal("com.a.b.files|:p|com.a.b.W", Attr(doc, "//provider", "android:authorities") + "|" +
            Attr(doc, "//provider", "android:process") + "|" + Attr(doc, "//provider", "android:writePermission"));
        Assert.Equal("com.a.b:push", Attr(doc, "//service", "android:process"));
        Assert.Equal("com.a.b.wxapi.WXEntryActivity", Attr(doc, "//activity[1]", "android:name"));
        Assert.Equal("com.a.b.task", Attr(doc, "//activity[1]", "android:taskAffinity"));
        Assert.Equal("com.a.b.OPEN", Attr(doc, "//action", "android:name"));
        // Each id replaces a scheme's trailing 0: tencent0 with "11" gives tencent11, and the
        // second tencent0 gets "33". The value "wx44" replaces wx0 as a whole rather than giving
        // wxwx44. The qihoo scheme is left alone.
        Assert.Equal("appcom.a.b|tencent11|qqPay22|tencent33|wx44|qihoosdkgame|dcnspsdk66", Attr(doc, "//data", "android:scheme"));
        // Only the first data element and the qihoo one have a host. The qihoo host's 0 becomes
        // 55.
        Assert.Equal("com.a.b|||||55|", Attr(doc, "//data", "android:host"));
    }

    [Fact]
    public void ManifestEditsOfAMissingFileCreateNothing()
    {
        string xml = Path.Combine(Root(), "AndroidManifest.xml");
        Function.UpdateXMLMetaData(xml, "CHANNEL", "tap");
        Function.UpdateXMLPackageName(xml, "com.a.b");
        Function.UpdateUmengShareQQKey(xml, "11");
        // Editing a missing manifest neither throws nor creates the file.
        Assert.False(File.Exists(xml));
    }

    [Fact]
    public void CopyDirectoryCopiesTheTreeAndRefusesToOverwrite()
    {
        string root = Root();
        Put(root, "src/a.txt", "A");
        Put(root, "src/sub/deep/b.txt", "B");
        Directory.CreateDirectory(Path.Combine(root, "src/empty"));
        Function.CopyDirectory(Path.Combine(root, "src"), Path.Combine(root, "dst"));
        // The copied tree matches the source, including the empty folder.
        Assert.Equal(Tree(Path.Combine(root, "src")), Tree(Path.Combine(root, "dst")));
        Assert.Equal("B", File.ReadAllText(Path.Combine(root, "dst/sub/deep/b.txt")));
        // A second copy onto existing files throws instead of overwriting.
        Assert.Throws<IOException>(() => Function.CopyDirectory(Path.Combine(root, "src"), Path.Combine(root, "dst")));
    }

    [Fact]
    public void DirectoryExCopyKeepsOrOverwritesExistingFiles()
    {
        string root = Root();
        Put(root, "src/a.txt", "new");
        Put(root, "src/sub/b.txt", "new");
        Put(root, "dst/sub/b.txt", "old");
        DirectoryEX.Copy(Path.Combine(root, "src"), Path.Combine(root, "dst"));
        Assert.Equal("new", File.ReadAllText(Path.Combine(root, "dst/a.txt")));
        // DirectoryEX.Copy adds missing files but keeps the existing b.txt unchanged.
        Assert.Equal("old", File.ReadAllText(Path.Combine(root, "dst/sub/b.txt")));
        // CopyTo with true overwrites, so b.txt now holds the source text.
        new DirectoryInfo(Path.Combine(root, "src")).CopyTo(Path.Combine(root, "dst"), true);
        Assert.Equal("new", File.ReadAllText(Path.Combine(root, "dst/sub/b.txt")));
    }

    [Fact]
    public void DeleteFolderEmptiesTheTreeButLeavesSvn()
    {
        // A folder whose own path holds "svn" is emptied all the same.
        string root = Path.Combine(Root(), "svn-work");
        string ro = Put(root, "a.txt");
        // A read-only file is removed as well.
        File.SetAttributes(ro, FileAttributes.ReadOnly);
        Put(root, "b.txt");
        Put(root, "sub/c.txt");
        Put(root, "only-folders/inner/d.txt");
        Directory.CreateDirectory(Path.Combine(root, "empty"));
        Put(root, ".svn/entries");
        Put(root, "kept/.svn/entries");
        Put(root, "kept/x.txt");
        Function.DeleteFolder(root);
        // Files go everywhere, even kept/x.txt. Folders go too unless they are named .svn or hold
        // one somewhere below.
        Assert.Equal(new[] { ".svn", ".svn/entries", "kept", "kept/.svn", "kept/.svn/entries" }, Tree(root));
    }

    [Fact]
    public void FindAllSvnFolderRemovesEveryNestedSvnFolder()
    {
        string root = Root();
        Put(root, ".svn/entries");
        Put(root, "a/.svn/pristine/x");
        // A read-only file inside a .svn folder is removed along with it.
        File.SetAttributes(Put(root, "a/b/.svn/ro"), FileAttributes.ReadOnly);
        Put(root, "a/b/keep.txt");
        Put(root, "a/svnkeep/k.txt");
        Function.FindAllSVNFolder(root);
        // Only folders named exactly .svn are removed, at every depth including the root. svnkeep
        // and all ordinary files stay.
        Assert.Equal(new[] { "a", "a/b", "a/b/keep.txt", "a/svnkeep", "a/svnkeep/k.txt" }, Tree(root));
    }

    [Fact]
    public void FolderFindsFilesAndClearsEmptyFolders()
    {
        string root = Root();
        Put(root, "x/y/name.txt", "deep");
        Put(root, "z/name.txt", "z");
        Put(root, "name.txt", "top");
        // From the root, the top-level name.txt is found rather than a deeper one.
        Assert.Equal("top", File.ReadAllText(Folder.FindFile(new DirectoryInfo(root), "name.txt").FullName));
        Assert.Equal("deep", File.ReadAllText(Folder.FindFile(new DirectoryInfo(Path.Combine(root, "x")), "name.txt").FullName));
        // The test expects no match when only the letter case differs.
        Assert.Null(Folder.FindFile(new DirectoryInfo(root), "NAME.txt"));

        Put(root, "keep/k.txt");
        Put(root, "keep/chain/last/a.meta");
        Put(root, "keep/chain/b.meta");
        Put(root, "held/real.txt");
        // chain holds only .meta files, so clearing goes up from last and removes last and then
        // chain. It stops at keep, which holds k.txt.
        Folder.ClearEmpty(new DirectoryInfo(Path.Combine(root, "keep/chain/last")));
        Folder.ClearEmpty(new DirectoryInfo(Path.Combine(root, "held")));
        // A folder that does not exist is accepted without an error.
        Folder.ClearEmpty(new DirectoryInfo(Path.Combine(root, "gone")));
        Assert.Equal(new[] { "held", "held/real.txt", "keep", "keep/k.txt" },
            Tree(root).Where(p => p.StartsWith("keep") || p.StartsWith("held")));
    }
}
