/*
 * Static helpers that delete, copy and move folders and files, and rewrite attributes in an
 * Android manifest-style XML file. Each XML helper loads the file only if it exists, changes
 * android:-prefixed attributes in place and saves back to the same path, so a missing file is
 * passed over without error. Most of the activity-based helpers share one pattern: find the
 * activities directly under manifest/application whose android:name contains a class name, then
 * rewrite an attribute on the children of the first intent-filter. LoadFile reads a file's lines,
 * and CreateFile appends a line to a file.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections;

public class Function
{
    /// <summary>
    /// Empties dir recursively but leaves dir itself in place. Read-only files are set to Normal
    /// first, because File.Delete refuses them.
    /// </summary>
    public static void DeleteFolder(string dir)
    {
        // An entry whose name contains "svn" is skipped.
        foreach (string d in Directory.GetFileSystemEntries(dir))
        {
            // Anything that is not an existing file is handled as a folder.
            if (File.Exists(d))
            {
                if (Path.GetFileName(d).Contains("svn"))
                    continue;
                FileInfo fi = new FileInfo(d);
                if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                    fi.Attributes = FileAttributes.Normal;
                File.Delete(d);
            }
            else
            {
                if (Path.GetFileName(d).Contains("svn"))
                    continue;
                DirectoryInfo d1 = new DirectoryInfo(d);
                // The non-recursive Delete below needs the folder empty; one that keeps an svn
                // entry stays.
                if (d1.GetFileSystemInfos().Length != 0)
                {
                    DeleteFolder(d1.FullName);
                }
                if (d1.GetFileSystemInfos().Length == 0)
                    Directory.Delete(d);
            }
        }
       
    }

    /// <summary>
    /// Deletes one file if it is present, clearing a ReadOnly flag first so the delete is allowed.
    /// The path is logged in every case, and "DeleteFile" only when the file exists.
    /// </summary>
    public static void DeleteFile(string fileNameDir)
    {
		Debug.Log(fileNameDir);
        if (File.Exists(fileNameDir))
        {
			Debug.Log("DeleteFile");
            FileInfo fi = new FileInfo(fileNameDir);
            // Attributes.ToString gives a flag list such as "ReadOnly, Archive", so the text
            // search finds ReadOnly among other flags. Setting Normal clears them all.
            if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                fi.Attributes = FileAttributes.Normal;
            File.Delete(fileNameDir);
        }
    }

    /// <summary>
    /// Walks the tree depth-first and removes every folder below path whose path ends in .svn. Only
    /// subfolders are checked, so path itself is never removed.
    /// </summary>
    public static void FindAllSVNFolder(string path)
    {
        foreach (string d in Directory.GetDirectories(path))
        {
            // Recursion comes before the check, so folders inside a .svn folder are visited before
            // that folder is deleted.
            FindAllSVNFolder(d);
            if (d.EndsWith(".svn"))
            {
                DirectoryInfo dir = new DirectoryInfo(d);
                // The recursive Delete refuses read-only entries, so the attributes of the folder
                // and of everything inside it are reset first.
                dir.Attributes = FileAttributes.Normal;
                foreach (FileSystemInfo fi in dir.GetFileSystemInfos("*", SearchOption.AllDirectories))
                    fi.Attributes = FileAttributes.Normal;
                Directory.Delete(d, true);
				Debug.Log(d);
            }
        }
    }

    /// <summary>
    /// Copies the whole tree under sourcePath into destinationPath, creating folders as needed.
    /// File.Copy does not overwrite, so a file already present at the destination makes the copy
    /// throw.
    /// </summary>
    public static void CopyDirectory(string sourcePath, string destinationPath)
    {
        DirectoryInfo info = new DirectoryInfo(sourcePath);
        Directory.CreateDirectory(destinationPath);
        foreach (System.IO.FileSystemInfo fsi in info.GetFileSystemInfos())
        {
            string destName = Path.Combine(destinationPath, fsi.Name);
            if (fsi is System.IO.FileInfo) 
                File.Copy(fsi.FullName, destName);
            else
            {
                Directory.CreateDirectory(destName);
                CopyDirectory(fsi.FullName, destName);
            }
        }
    }

    public static void RenameDirectory(string sourcePath, string newPath)
    {
        // A failure is logged and thrown on, so the caller does not go on as if it had moved.
        try{
            // Directory.Move throws if newPath already exists.
            Directory.Move(sourcePath, newPath);
        }catch(System.Exception e)
        {
			Debug.Log(e.Message);
			throw;
        }
    }

    /// <summary>
    /// Copies only when the source exists and otherwise does nothing. File.Copy does not overwrite
    /// an existing destination.
    /// </summary>
    public static void CopyFile(string sourcePath, string destinationPath)
    {
        if (File.Exists(sourcePath))
            File.Copy(sourcePath, destinationPath);
    }

    /// <summary>
    /// Sets android:value on every meta-data element, at any depth, whose android:name equals
    /// searchName exactly, then writes the file back.
    /// </summary>
    public static void UpdateXMLMetaData(string xmlPath, string searchName, string changeValue)
    {
        if(File.Exists(xmlPath))
        {
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, external DTDs and entities the file refers to are not fetched
			// while loading.
			xmlDoc.XmlResolver = null;
	
			xmlDoc.Load(xmlPath);

			XmlNodeList timesNodeList = xmlDoc.GetElementsByTagName("meta-data");

			foreach (XmlElement timesNode in timesNodeList)
			{
                if (timesNode.GetAttribute("android:name") == searchName)
					timesNode.SetAttribute("android:value",changeValue);
            }

			xmlDoc.Save(xmlPath);
        }
    }

    /// <summary>
    /// Replaces the ${PACKAGE_NAME} placeholder in chosen attributes of data, provider, service,
    /// action, activity, uses-permission and permission elements at any depth. For example,
    /// authorities ${PACKAGE_NAME}.fileprovider with packageName com.example.game becomes
    /// com.example.game.fileprovider.
    /// </summary>
    public static void UpdateXMLPackageName(string xmlPath, string packageName)
    {
        string s_Pcaname = "${PACKAGE_NAME}";

		if(File.Exists(xmlPath))
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			
			xmlDoc.Load(xmlPath);
			
			XmlNodeList timesNodeList = xmlDoc.GetElementsByTagName("data");
			
			foreach (XmlElement timesNode in timesNodeList)
			{
				string s_scheme = timesNode.GetAttribute("android:scheme");
				// GetAttribute yields an empty string for a missing attribute, so Contains fails
				// and no new attribute is added. Replace swaps every occurrence within the value.
				if(s_scheme.Contains(s_Pcaname))
					timesNode.SetAttribute("android:scheme",s_scheme.Replace(s_Pcaname,packageName));

				string s_host = timesNode.GetAttribute("android:host");
				if(s_host.Contains(s_Pcaname))
					timesNode.SetAttribute("android:host",s_host.Replace(s_Pcaname,packageName));
			}

			XmlNodeList timesNodeList_p = xmlDoc.GetElementsByTagName("provider");

			foreach (XmlElement timesNode in timesNodeList_p)
			{
				string s_scheme = timesNode.GetAttribute("android:authorities");
				if(s_scheme.Contains(s_Pcaname))
					timesNode.SetAttribute("android:authorities",s_scheme.Replace(s_Pcaname,packageName));

				string s_process = timesNode.GetAttribute("android:process");
				if(s_process.Contains(s_Pcaname))
					timesNode.SetAttribute("android:process",s_process.Replace(s_Pcaname,packageName));

				string s_writePermission = timesNode.GetAttribute("android:writePermission");
				if(s_writePermission.Contains(s_Pcaname))
					timesNode.SetAttribute("android:writePermission",s_writePermission.Replace(s_Pcaname,packageName));
			}

			XmlNodeList timesNodeList_s = xmlDoc.GetElementsByTagName("service");
			
			foreach (XmlElement timesNode in timesNodeList_s)
			{
				string s_scheme = timesNode.GetAttribute("android:process");
				if(s_scheme.Contains(s_Pcaname))
					timesNode.SetAttribute("android:process",s_scheme.Replace(s_Pcaname,packageName));
			}

			XmlNodeList timesNodeList_a = xmlDoc.GetElementsByTagName("action");
			
			foreach (XmlElement timesNode in timesNodeList_a)
			{
				string s_scheme = timesNode.GetAttribute("android:name");
				if(s_scheme.Contains(s_Pcaname))
					timesNode.SetAttribute("android:name",s_scheme.Replace(s_Pcaname,packageName));
			}

			XmlNodeList timesNodeList_ac = xmlDoc.GetElementsByTagName("activity");
			
			foreach (XmlElement timesNode in timesNodeList_ac)
			{
				string s_scheme = timesNode.GetAttribute("android:taskAffinity");
				if(s_scheme.Contains(s_Pcaname))
					timesNode.SetAttribute("android:taskAffinity",s_scheme.Replace(s_Pcaname,packageName));

				string s_name = timesNode.GetAttribute("android:name");
				if(s_name.Contains(s_Pcaname))
					timesNode.SetAttribute("android:name",s_name.Replace(s_Pcaname,packageName));
			}

			XmlNodeList timesNodeList_up = xmlDoc.GetElementsByTagName("uses-permission");
			
			foreach (XmlElement timesNode in timesNodeList_up)
			{
				string s_scheme = timesNode.GetAttribute("android:name");
				if(s_scheme.Contains(s_Pcaname))
					timesNode.SetAttribute("android:name",s_scheme.Replace(s_Pcaname,packageName));
			}

			XmlNodeList timesNodeList_pp = xmlDoc.GetElementsByTagName("permission");
			
			foreach (XmlElement timesNode in timesNodeList_pp)
			{
				string s_scheme = timesNode.GetAttribute("android:name");
				if(s_scheme.Contains(s_Pcaname))
					timesNode.SetAttribute("android:name",s_scheme.Replace(s_Pcaname,packageName));
			}

			// Saved once, after every element kind has been processed.
			xmlDoc.Save(xmlPath);
		}
    }

    /// <summary>
    /// Every child of the matched activity's first intent-filter whose scheme contains tencent gets
    /// the scheme tencent plus qqKey. For example, tencent123 with qqKey 456 becomes tencent456.
    /// </summary>
    public static void UpdateUmengShareQQKey(string xmlPath, string qqKey)
    {
		if(File.Exists(xmlPath))
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(xmlPath);
			string s_check = "com.umeng.qq.tencent.AuthActivity";
			// The path is relative to the document, so only activity elements directly under
			// manifest/application are searched, unlike the tag-name searches above.
			XmlNodeList timesNodeList_ac = xmlDoc.SelectNodes("manifest/application/activity");
			foreach (XmlElement timesNode in timesNodeList_ac)
			{
				string s_name = timesNode.GetAttribute("android:name");
				if(s_name.Contains(s_check))
				{
					// The matched activity needs an intent-filter child whose child nodes are all
					// elements, since each is cast to XmlElement. Only the first intent-filter is
					// handled.
					XmlNode node = timesNode.SelectSingleNode("intent-filter");
					foreach(XmlElement child in node.ChildNodes)
					{
						string s_scheme = child.GetAttribute("android:scheme");
						if(s_scheme.Contains("tencent"))
							child.SetAttribute("android:scheme","tencent"+ qqKey);
					}
				}
			}
			xmlDoc.Save(xmlPath);
		}
    }

    /// <summary>
    /// Same pattern: schemes containing qqPay become qqPay plus gameId, so gameId 42 gives qqPay42.
    /// </summary>
    public static void UpdateCcpayGameId(string xmlPath, string gameId)
    {
		if(File.Exists(xmlPath))
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(xmlPath);

			string s_check = "com.lion.ccpay.app.user.QQPayActivity";
			XmlNodeList timesNodeList_ac = xmlDoc.SelectNodes("manifest/application/activity");
			foreach (XmlElement timesNode in timesNodeList_ac)
			{
				string s_name = timesNode.GetAttribute("android:name");
				if(s_name.Contains(s_check))
				{
					XmlNode node = timesNode.SelectSingleNode("intent-filter");
					foreach(XmlElement child in node.ChildNodes)
					{
						string s_scheme = child.GetAttribute("android:scheme");
						if(s_scheme.Contains("qqPay"))
							child.SetAttribute("android:scheme","qqPay"+ gameId);
					}
				}
			}
			xmlDoc.Save(xmlPath);
		}

    }

	/// <summary>
	/// Same pattern: schemes containing tencent become tencent plus qqId.
	/// </summary>
	public static void UpdateYYBQQPayId(string xmlPath, string qqId)
	{
		if(File.Exists(xmlPath))
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(xmlPath);
			
			string s_check = "com.tencent.tauth.AuthActivity";
			XmlNodeList timesNodeList_ac = xmlDoc.SelectNodes("manifest/application/activity");
			foreach (XmlElement timesNode in timesNodeList_ac)
			{
				string s_name = timesNode.GetAttribute("android:name");
				if(s_name.Contains(s_check))
				{
					XmlNode node = timesNode.SelectSingleNode("intent-filter");
					foreach(XmlElement child in node.ChildNodes)
					{
						string s_scheme = child.GetAttribute("android:scheme");
						if(s_scheme.Contains("tencent"))
							child.SetAttribute("android:scheme","tencent"+ qqId);
					}
				}
			}
			xmlDoc.Save(xmlPath);
		}
	}

	/// <summary>
	/// Unlike the others, the scheme is replaced by weixinId alone, with no prefix, for any child
	/// whose scheme contains wx. The Contains test on the name matches both the short .wxapi form
	/// and a fully qualified one.
	/// </summary>
	public static void UpdateYYBWeixinPayId(string xmlPath, string weixinId)
	{
		if(File.Exists(xmlPath))
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(xmlPath);
			
			string s_check = ".wxapi.YYBWXEntryActivity";
			XmlNodeList timesNodeList_ac = xmlDoc.SelectNodes("manifest/application/activity");
			foreach (XmlElement timesNode in timesNodeList_ac)
			{
				string s_name = timesNode.GetAttribute("android:name");
				if(s_name.Contains(s_check))
				{
					XmlNode node = timesNode.SelectSingleNode("intent-filter");
					foreach(XmlElement child in node.ChildNodes)
					{
						string s_scheme = child.GetAttribute("android:scheme");
						if(s_scheme.Contains("wx"))
							child.SetAttribute("android:scheme", weixinId);
					}
				}
			}
			xmlDoc.Save(xmlPath);
		}
	}

	/// <summary>
	/// The scheme only selects the child. A child whose scheme contains qihoosdkgame gets its
	/// android:host set to appKey, and its scheme stays as it is.
	/// </summary>
	public static void UpdateQihooAppKey(string xmlPath, string appKey)
	{
		if(File.Exists(xmlPath))
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(xmlPath);
			
			string s_check = "com.qihoo.gamecenter.sdk.activity.QhDeepLinkActivity";
			XmlNodeList timesNodeList_ac = xmlDoc.SelectNodes("manifest/application/activity");
			foreach (XmlElement timesNode in timesNodeList_ac)
			{
				string s_name = timesNode.GetAttribute("android:name");
				if(s_name.Contains(s_check))
				{
					XmlNode node = timesNode.SelectSingleNode("intent-filter");
					foreach(XmlElement child in node.ChildNodes)
					{
						string s_scheme = child.GetAttribute("android:scheme");
						if(s_scheme.Contains("qihoosdkgame"))
							child.SetAttribute("android:host", appKey);
					}
				}
			}
			xmlDoc.Save(xmlPath);
		}
	}

	/// <summary>
	/// Schemes containing dcnspsdk become dcnspsdk plus appId, so appId 7 gives dcnspsdk7.
	/// </summary>
	public static void UpdateDownjoyAppId(string xmlPath, string appId)
	{
		if(File.Exists(xmlPath))
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(xmlPath);
			
			string s_check = "com.downjoy.activity.SdkActivity";
			XmlNodeList timesNodeList_ac = xmlDoc.SelectNodes("manifest/application/activity");
			foreach (XmlElement timesNode in timesNodeList_ac)
			{
				string s_name = timesNode.GetAttribute("android:name");
				if(s_name.Contains(s_check))
				{
					XmlNode node = timesNode.SelectSingleNode("intent-filter");
					foreach(XmlElement child in node.ChildNodes)
					{
						string s_scheme = child.GetAttribute("android:scheme");
						if(s_scheme.Contains("dcnspsdk"))
							child.SetAttribute("android:scheme", "dcnspsdk"+appId);
					}
				}
			}
			xmlDoc.Save(xmlPath);
		}
	}
	
	/// <summary>
	/// Returns each line of the file as a string in an ArrayList, without line endings. An empty
	/// file gives an empty list. A file that cannot be opened is logged as an error and gives null.
	/// </summary>
	public static ArrayList LoadFile(string path,string name)
	{
		StreamReader sr = null;
		try
		{
			sr = File.OpenText(path+"//"+name);
		}
		catch(System.Exception e)
		{
			Debug.LogError(e.Message);
			return null;
		}
		string input;
		ArrayList ret = new ArrayList();
		// ReadLine returns null at the end of the file, which ends the loop.
		while ((input = sr.ReadLine()) != null)
		{
			ret.Add(input);
		}
		sr.Close();
		sr.Dispose();
        return ret;
	}

	/// <summary>
	/// Appends info plus a line break to the file, creating the file when it is absent. The folder
	/// must already exist.
	/// </summary>
	public static void CreateFile(string path,string name,string info)
	{
		StreamWriter sw;
		FileInfo t = new FileInfo(path+"//"+ name); 
		if(!t.Exists)
		{
			sw = t.CreateText();
		}else{
			sw = t.AppendText();
		}
		sw.WriteLine(info);
		sw.Close();
		sw.Dispose();
	}
}
